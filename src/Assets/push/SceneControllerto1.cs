using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneControllerto1 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Submit continues the story; Left Shift goes straight to difficulty selection.
        if (Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene("TextScene1");
        }
        else if (Input.GetKeyDown(KeyCode.LeftShift))
        {   
            SceneManager.LoadScene("DifficultySettingScene");  
        }
    }
}
