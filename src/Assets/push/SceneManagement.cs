/*
 * Loads scenes on request: ChangeScene uses the serialized name or a given one. Holding E, S and C
 * together returns to the opening scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagement : MonoBehaviour
{
    [SerializeField]
    string SceneName;

    public void ChangeScene()
    {
        SceneManager.LoadScene(SceneName);
    }

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    private void Update()
    {
        if(Input.GetKey(KeyCode.E) &&
            Input.GetKey(KeyCode.S) &&
            Input.GetKey(KeyCode.C)){
            SceneManager.LoadScene("opening");
        }
    }
}
