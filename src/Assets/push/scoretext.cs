using UnityEngine;
using UnityEngine.UI;

public class scoretext : MonoBehaviour
{
    public Collider2D col2D;
    Collider2D[] result;
    Text scoreText;
    [SerializeField]
    private string[] tagList;

    // Start is called before the first frame update
    void Start()
    {
        scoreText = GetComponent<Text>();
        result = new Collider2D[300];
    }

    // Update is called once per frame
    void Update()
    {
        var count = col2D.OverlapCollider(new ContactFilter2D(), result);
        // Blocks still needed, floored at zero, e.g. target 50 with 53 inside shows 0.
        var num = Mathf.Max(SettingManager.BlockCount - count, 0);

        scoreText.text = num.ToString();
    }
}
