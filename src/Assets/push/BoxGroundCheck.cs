/*
 * Latches IsGrounded once vertical speed has stayed near zero for over a second, counting only
 * after a minimum time of enabled updates. Any faster frame resets the timer, and IsGrounded never
 * resets. With the defaults, a block that stops at 0.5 seconds is grounded just after 2 seconds.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class BoxGroundCheck : MonoBehaviour
{
    [SerializeField]
    private float MinElapsedTimeFromSpawn = 1f;
    [SerializeField]
    private float MaxSpeedTreatAsStopped = 0.001f;
    [SerializeField]
    private float YLimit = 9f;

    private Rigidbody2D rb2D;
    private float ElapsedTimeFromSpawn = 0f;
    private float GroundingTime = 0f;

    public bool IsGrounded { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        IsGrounded = false;
    }

    // Update is called once per frame
    void Update()
    {
        ElapsedTimeFromSpawn += Time.deltaTime;
        if (ElapsedTimeFromSpawn > MinElapsedTimeFromSpawn && Mathf.Abs(rb2D.velocity.y) < MaxSpeedTreatAsStopped)
        {
            GroundingTime += Time.deltaTime;
        }
        else
        {
            GroundingTime = 0f;
        }
        if (GroundingTime > 1f)
        {
            IsGrounded = true;
        }
    }
}
