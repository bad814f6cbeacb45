/*
 * Holds a block's serialized element type and direction flags, exposing both read-only.
 */
using UnityEngine;

public class BlockData : MonoBehaviour
{
    /// <summary>
    /// Each value is its own bit, so several combine in one field: Up | Right is 9.
    /// </summary>
    [System.Flags]
    public enum Directions
    {
        Up = 1 << 0,
        Down = 1 << 1,
        Left = 1 << 2,
        Right = 1 << 3,
    }

    public enum BlockTypes
    {
        Fire,
        Wind,
        Water,
        Ground,
    }
    [SerializeField]
    BlockTypes blockType;
    [SerializeField]
    Directions direction;

    public BlockTypes BlockType { get { return blockType; } }
    public Directions Direction { get { return direction; } }
}
