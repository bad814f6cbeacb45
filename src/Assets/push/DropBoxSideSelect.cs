/*
 * Lets Left and Right navigation step a Dropdown's selection by one, clamped to its first and last
 * options. Those events are marked used even at the ends, while Up and Down pass through
 * untouched.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Dropdown))]
public class DropBoxSideSelect : MonoBehaviour, IMoveHandler
{
    Dropdown dropdown;
    // Start is called before the first frame update
    void Start()
    {
        dropdown = GetComponent<Dropdown>();
    }

    public void OnMove(AxisEventData e)
    {
        if (e.moveDir == MoveDirection.Left)
        {
            if (dropdown.value > 0)
            {
                dropdown.value--;
            }
            e.Use();
        }
        if (e.moveDir == MoveDirection.Right)
        {
            if (dropdown.value < dropdown.options.Count - 1)
            {
                dropdown.value++;
            }
            e.Use();
        }
    }
}
