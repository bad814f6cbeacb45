/*
 * Blinks an Image twenty times. It starts fully transparent and keeps the color, then fades alpha
 * up and down in 0.1 steps every 0.02 seconds. One blink takes about 0.4 seconds or longer,
 * depending on frame rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageBlinker : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BlinkImage());
    }

    IEnumerator BlinkImage()
    {
        Image image = this.GetComponent<Image>();
        Color initialColor = image.color;
        initialColor.a = 0;
        image.color = initialColor;
        for (int i = 0; i < 20; i++)
        {
            while (image.color.a < 1f)
            {
                image.color += new Color(0, 0, 0, 0.1f);
                yield return new WaitForSeconds(0.02f);
            }

            while (image.color.a > 0f)
            {
                image.color -= new Color(0, 0, 0, 0.1f);
                yield return new WaitForSeconds(0.02f);
            }
        }

    }
}
