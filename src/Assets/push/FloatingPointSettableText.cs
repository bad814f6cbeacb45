/*
 * Shows a float as an integer truncated toward zero: 3.9 shows 3, and -2.7 shows -2.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FloatingPointSettableText : MonoBehaviour
{
    Text TextComponent;

    private void Awake()
    {
        TextComponent = GetComponent<Text>();
    }

    public void SetFloat(float value)
    {
        TextComponent.text = ((int)value).ToString();
    }
}
