using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonScript : MonoBehaviour
{
    public int ButtonVariant; // 0 = Play, 1 = Quit
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Variant 0 reloads build index 0. Values other than 0 or 1 do nothing.
    /// </summary>
    public void OnButtonClicked()
    {
        if (ButtonVariant == 0)
        {
            SceneManager.LoadScene(0);
        }

        if (ButtonVariant == 1)
        {
            Application.Quit();
        }
    }
}
