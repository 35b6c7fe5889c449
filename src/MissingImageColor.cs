/*
 * In Awake, tints the sibling Image with color when it has no sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissingImageColor : MonoBehaviour
{
    public Color color = Color.black;

	void Awake()
    {
        Image image = GetComponent<Image>();

        if (image && !image.sprite)
        {
            image.color = color;
        }
    }
}
