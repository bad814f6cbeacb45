using UnityEngine;

public class ScoreGauge : MonoBehaviour
{
    Collider2D col2D;
    Collider2D[] result;
    [SerializeField]
    private SizePercentageControl percentageControl;

    // Start is called before the first frame update
    void Start()
    {
        col2D = GetComponent<Collider2D>();
        result = new Collider2D[300];
    }

    // Update is called once per frame
    void Update()
    {
        var count = col2D.OverlapCollider(new ContactFilter2D(), result);
        // Fraction of the target inside this collider, e.g. 30 of 60 gives 0.5. Can exceed 1;
        // counts cap at 300.
        percentageControl.Percentage = count / (float)SettingManager.BlockCount;
    }
}
