/*
 * Sets a RectTransform's height to a clamped fraction of the height read in Awake and keeps its
 * width, so Percentage must be set only after Awake.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class SizePercentageControl : MonoBehaviour
{
    RectTransform rectTransform;
    float fullHeight;

    /// <summary> 0 から 1 の割合で、Awake 時の高さに対する高さを決める </summary>
    public float Percentage
    {
        set
        {
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, fullHeight * Mathf.Clamp01(value));
        }
    }

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        fullHeight = rectTransform.sizeDelta.y;
    }
}
