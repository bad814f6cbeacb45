using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneControllertogame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Submit goes on to difficulty selection; Cancel returns to TextScene1.
        if (Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene("DifficultySettingScene");
        }
        if (Input.GetButtonDown("Cancel"))
        {
            SceneManager.LoadScene("TextScene1");
        }
    }
}
