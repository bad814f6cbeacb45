/*
 * Turns raw axes and a rotate button into five virtual buttons, counting how many consecutive
 * frames each has been held. Update refreshes the counts, and the Get methods read them to give
 * press, hold and auto-repeat behaviour to movers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// プレイヤーの入力を受け取って、BlockMover スクリプト等へ通知するスクリプト。
/// </summary>
public class BlockMoverController : MonoBehaviour
{
    public enum Buttons
    {
        Left,
        Right,
        Up,
        Down,
        Rotate,
    }

    [SerializeField]
    protected string HorizontalAxis;
    [SerializeField]
    protected string VerticalAxis;
    [SerializeField]
    protected string RotateButton;
    /// <summary>
    /// This is cos 45 degrees: a unit-length input counts for a direction only within 45 degrees of
    /// it. Raw diagonals like (1,1) have dot 1 with both Right and Up, so both count.
    /// </summary>
    private const float DeadZone = 0.7071f;

    private Dictionary<Buttons, uint> ButtonPressedFrames = new Dictionary<Buttons, uint>();

    protected virtual Vector2 InputVector
    {
        get
        {
            var inputVector = new Vector2
            {
                x = Input.GetAxisRaw(HorizontalAxis),
                y = Input.GetAxisRaw(VerticalAxis)
            };
            return inputVector;
        }
    }

    private void UpdateInputAxis(Vector2 inputVector, Vector2 direction, Buttons button)
    {
        UpdateInputButton(Vector2.Dot(inputVector, direction) > DeadZone, button);
    }

    private void UpdateInputButton(bool isPressed, Buttons button)
    {
        if (isPressed)
        {
            uint frames;
            // A missing entry leaves frames at 0, so the first held frame stores 1.
            ButtonPressedFrames.TryGetValue(button, out frames);
            ButtonPressedFrames[button] = frames + 1;
        }
        else ButtonPressedFrames[button] = 0;
    }

    // Update is called once per frame
    void Update()
    {
        var input = InputVector;
        UpdateInputAxis(input, Vector2.left, Buttons.Left);
        UpdateInputAxis(input, Vector2.right, Buttons.Right);
        UpdateInputAxis(input, Vector2.up, Buttons.Up);
        UpdateInputAxis(input, Vector2.down, Buttons.Down);
        UpdateInputButton(Input.GetButton(RotateButton), Buttons.Rotate);
    }

    /// <summary>
    /// Reading before this component's first Update throws KeyNotFoundException, because the
    /// entries are created there.
    /// </summary>
    public virtual bool GetButtonDown(Buttons button)
    {
        return ButtonPressedFrames[button] == 1;
    }

    public virtual bool GetButtonPressed(Buttons button)
    {
        var frame = ButtonPressedFrames[button];
        // Auto-repeat: true on frame 1, then on frames 9, 12, 15 and every third frame after that.
        return frame == 1 || (frame > 8 && frame % 3 == 0);
    }

    public virtual bool GetButton(Buttons button)
    {
        return ButtonPressedFrames[button] != 0;
    }
}
