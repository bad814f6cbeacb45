using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneControllerto2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Submit goes on to TextScene2; Cancel returns to the opening.
        if (Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene("TextScene2");
        }
        if (Input.GetButtonDown("Cancel"))
        {
            SceneManager.LoadScene("opening");
        }
    }
}
