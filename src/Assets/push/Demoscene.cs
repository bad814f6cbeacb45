/*
 * Loads the opening scene on the frame the Submit button is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Demoscene : MonoBehaviour
{
    void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            SceneManager.LoadScene("opening");
        }

    }
}
