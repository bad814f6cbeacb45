/*
 * Loads the opening scene on Submit, ignoring presses during the first two seconds after the scene
 * starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class scenetoopening : MonoBehaviour
{

    private float AcceptTimeOfSceneChange;

    void Start()
    {
        AcceptTimeOfSceneChange = Time.time + 2.0f;
    }
    void Update()
    {
        if (Input.GetButtonDown("Submit")&&(Time.time>AcceptTimeOfSceneChange))
        {
            SceneManager.LoadScene("opening");
        }
    }
}
