using UnityEngine;
using UnityEngine.SceneManagement;

public class ClearChecker : MonoBehaviour
{
    // Start is called before the first frame update
    public static bool CountClear = false;
    public static bool BlockOutOfField = false;
    public static bool TimeUp = false;
    /// <summary>
    /// Statics outlive scene loads, so each new game clears them here.
    /// </summary>
    void Start()
    {
        TimeUp = false;
        CountClear = false;
        BlockOutOfField = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Loss is checked every frame.
        if (BlockOutOfField)
        {
            SceneManager.LoadScene("LoseScene");
        }
    
}
}
