/*
 * Drives the falling block that the player controls. Each frame it caps the fall speed with a
 * cubic drag force and reads one input from the BlockMoverController. It then moves, rotates or
 * hard-drops the block's child cells after physics overlap checks through IsBlockExist, which
 * ignores the block's own cells. When BoxGroundCheck reports grounding or a hard drop happened, it
 * flags a loss if the block rests too high, plays its sound and disables itself.
 */
using UnityEngine;

public class BlockMover : MonoBehaviour
{
    private const float Epsilon = 0.001f;
    [SerializeField]
    float MoveDistance = 1f;
    [SerializeField]
    BlockMoverController controller;
    [SerializeField]
    bool hardDropped = false;

    public bool HardDropped { get { return hardDropped; } }

    /// <summary>
    /// Returns true if a non-trigger collider outside this block overlaps a 0.95-unit box at point;
    /// the box is just under one cell, so neighbours that only touch edges don't count. At most
    /// five colliders are examined.
    /// </summary>
    private bool IsBlockExist(Vector3 point)
    {
        var result = new Collider2D[5];
        ContactFilter2D contactFilter2D = new ContactFilter2D();
        contactFilter2D.useTriggers = false;
        var count = Physics2D.OverlapBox(point, new Vector2(0.95f, 0.95f), 0f, contactFilter2D, result);

        for (int i = 0; i < count; ++i)
        {
            var trans = result[i].transform;
            var isChild = trans.IsChildOf(transform);
            if (!isChild) return true;
        }
        return false;
    }

    /// <summary>
    /// Finds how far the block can fall. For each cell it casts a ray down from just under the
    /// cell's bottom edge and keeps the smallest distance to a collider outside this block,
    /// starting from a 100-unit cap. If any ray hits nothing, the result is 0. Example: a cell at y
    /// 3 over ground whose top is at y 0 gives about 2.499, leaving a 0.001 gap.
    /// </summary>
    private float GetDistanceFromGround()
    {
        float dist = 100f;

        for (int i = 0; i < transform.childCount; ++i)
        {
            var child = transform.GetChild(i);
            var pos = child.position;

            var hitInfo = new RaycastHit2D[10];
            ContactFilter2D contactFilter2D = new ContactFilter2D();
            contactFilter2D.useTriggers = false;
            var size = Physics2D.Raycast(
                pos - new Vector3(0f, 0.5f + Epsilon),
                Vector2.down,
                contactFilter2D,
                hitInfo);

            if (size == 0)
            {
                dist = 0f;
                break;
            }

            for (int j = 0; j < size; ++j)
            {
                var info = hitInfo[j];
                if (info.collider != null && !info.transform.IsChildOf(transform) && dist > info.distance)
                {
                    dist = info.distance;
                    break;
                }
            }
        }

        return dist;
    }

    /// <summary>
    /// Reports whether every cell, rotated by degree about the block's pivot, lands on a free spot.
    /// </summary>
    private bool CanRotate(float degree)
    {
        var offsets = new Vector2[] { new Vector2(0, 0), new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, -1), new Vector2(0, 1) };
        foreach (var offset in offsets)
        {
            bool canRotate = true;
            for (int i = 0; i < transform.childCount; ++i)
            {
                var child = transform.GetChild(i);
                var center = transform.position;
                var rotation = Quaternion.AngleAxis(degree, Vector3.forward);
                var point = rotation * (child.position - center) + center;
                if (IsBlockExist(point))
                {
                    canRotate = false;
                    break;
                }
            }
            if (canRotate) return true;
        }
        return false;
    }

    /// <summary>
    /// Rotates the cells by degree about the pivot, trying shifts in the order none, left, right,
    /// down, up, and takes the first where all rotated cells are free. Only child positions are
    /// rotated; then the whole block moves by that shift. If no shift fits, nothing changes.
    /// Example: a cell at pivot+(1,0) rotated 90 degrees goes to pivot+(0,1).
    /// </summary>
    private void Rotate(float degree)
    {
        var offsets = new Vector3[] { new Vector3(0, 0), new Vector3(-1, 0), new Vector3(1, 0), new Vector3(0, -1), new Vector3(0, 1) };
        foreach (var offset in offsets)
        {
            bool canRotate = true;
            for (int i = 0; i < transform.childCount; ++i)
            {
                var child = transform.GetChild(i);
                var center = transform.position;
                var rotation = Quaternion.AngleAxis(degree, Vector3.forward);
                var point = rotation * (child.position - center) + center;
                if (IsBlockExist(point + offset))
                {
                    canRotate = false;
                    break;
                }
            }

            if (canRotate)
            {
                for (int i = 0; i < transform.childCount; ++i)
                {
                    var child = transform.GetChild(i);
                    var center = transform.position;
                    var rotation = Quaternion.AngleAxis(degree, Vector3.forward);
                    var point = rotation * (child.position - center) + center;
                    child.position = point;
                }
                transform.position += offset;

                return;
            }
        }
        Debug.Log("Cannot Rotate");
    }

    /// <summary>
    /// True only if every cell, shifted by moveVector, lands on a free spot.
    /// </summary>
    private bool CanMove(Vector3 moveVector)
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            var childPosition = transform.GetChild(i).position;
            var newChildPosition = childPosition + moveVector;
            bool exists = IsBlockExist(newChildPosition);
            if (exists) return false;
        }
        return true;
    }

    void Update()
    {
        var rigidbody = GetComponent<Rigidbody2D>();
        var fallSpeed = SettingManager.FallSpeed;
        // 移動速度の計算
        if (controller.GetButton(BlockMoverController.Buttons.Down))
        {
            fallSpeed *= 2;
        }
        // Drag grows with the cube of vertical speed and equals the weight m·g when speed reaches
        // fallSpeed, making that the terminal speed; fallSpeed 2 at speed 2 gives m·g·8/8. Holding
        // Down doubles it.
        var coefficient = rigidbody.mass * -Physics2D.gravity.y / Mathf.Pow(fallSpeed, 3);
        rigidbody.AddForce(Vector2.up * coefficient * Mathf.Pow(Mathf.Abs(rigidbody.velocity.y), 3));

        // 入力検査
        if (controller.GetButtonPressed(BlockMoverController.Buttons.Left))
        {
            // Only one action runs per frame, in priority Left, Right, Rotate, Up. Left and Right
            // auto-repeat while held; Rotate and Up fire once per press.
            Vector3 moveVector = new Vector3(-MoveDistance, 0f);
            if (CanMove(moveVector)) transform.position += moveVector;
        }
        else if (controller.GetButtonPressed(BlockMoverController.Buttons.Right))
        {
            Vector3 moveVector = new Vector3(MoveDistance, 0f);
            if (CanMove(moveVector)) transform.position += moveVector;
        }
        else if (controller.GetButtonDown(BlockMoverController.Buttons.Rotate))
        {
            Rotate(90f);
        }
        else if (controller.GetButtonDown(BlockMoverController.Buttons.Up))
        {
            // Up is the hard drop: the block jumps straight down by the free distance, and
            // hardDropped stays set so BlockInstantiate spawns the next piece.
            float dist = GetDistanceFromGround();
            Vector3 moveVector = new Vector3(0, -dist);
            transform.position += moveVector;
            hardDropped = true;
        }

        if (GetComponent<BoxGroundCheck>().IsGrounded || hardDropped)
        {
            // A block that settles with its pivot at y 7.5 or higher sets the shared loss flag.
            if (transform.position.y >= 7.5f)
            {
                ClearChecker.BlockOutOfField = true;
            }
            GetComponent<AudioSource>().Play();
            // Disabling stops all further input and drag for this block, so landing is handled
            // only once.
            enabled = false;
        }
    }
}
