/*
 * Counts colliders overlapping this object's collider. BlockCountCheck is called by
 * BlockInstantiate when a piece is done; once the count reaches SettingManager.BlockCount, it sets
 * CountClear and loads the win scene. The 300-slot buffer caps the count at 300.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class blockcounter : MonoBehaviour
{
    // Start is called before the first frame update

    private Collider2D col2D;
    private Collider2D[] result;
    private void Awake()
    {
        col2D = GetComponent<Collider2D>();
        result = new Collider2D[300];
    }

    /// <summary>
    /// Awake runs before OnEnable, so col2D is ready here; the count is discarded.
    /// </summary>
    private void OnEnable()
    {
        OverlapCount();
    }
    void Start()
    {        

    }

    private void OverlapCount()
    {
        col2D.OverlapCollider( new ContactFilter2D(), result );
    }
    // Update is called once per frame
    void Update()
    {        
    }

    public void BlockCountCheck()
    {
        var count = col2D.OverlapCollider(new ContactFilter2D(), result);
        if(count >= SettingManager.BlockCount) {
            ClearChecker.CountClear = true;
            SceneManager.LoadScene("WinScene");
        }
    }
}
