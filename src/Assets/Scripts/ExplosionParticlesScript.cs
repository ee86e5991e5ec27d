using UnityEngine;

/// <summary>
/// Removes its own object after DestroyTimer seconds, counted in frame time.
/// </summary>
public class ExplosionParticlesScript : MonoBehaviour
{
    public float DestroyTimer = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        DestroyTimer -= Time.deltaTime;

        if (DestroyTimer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
