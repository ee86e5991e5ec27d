/*
 * Clamps Health between 0 and MaxHealth every frame and shows it as the front bar's horizontal
 * scale plus a "Health / MaxHealth" label. Other scripts can therefore add to or subtract from
 * Health freely.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthbarScript : MonoBehaviour
{
	public GameObject HealthbarBack;
    public GameObject HealthbarFront;
    public Text HealthText;
    public float Health, MaxHealth;
    private void Start()
	{
			
	}
	private void Update()
	{
        if (Health <= 0)
        {
            Health = 0;
        }
        if (Health >= MaxHealth)
        {
            Health = MaxHealth;
        }

        // For example, 30 of 100 gives an x scale of 0.3.
        HealthbarFront.GetComponent<RawImage>().transform.localScale = new Vector3(Health / MaxHealth, 1f, 1f);
        HealthText.text = Health + " / " + MaxHealth;
	}
}
