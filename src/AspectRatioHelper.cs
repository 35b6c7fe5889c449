/*
 * Keeps the sibling AspectRatioFitter's ratio equal to the Image sprite's width divided by its
 * height; a 200×100 sprite gives 2. In the editor it recomputes every frame; in builds it runs
 * only in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

//фит аспект рейшио с учетом бесшовности
[ExecuteInEditMode]
public class AspectRatioHelper : MonoBehaviour
{
    AspectRatioFitter fitter;
    Image img;

    void Awake()
    {
        Do();
    }

    void Do()
    {
        fitter = GetComponent<AspectRatioFitter>();
        img = GetComponent<Image>();

        // With no sprite, the fitter keeps whatever ratio it already had.
        if (img.sprite != null)
        {
            fitter.aspectRatio = img.sprite.rect.width / img.sprite.rect.height;
        }
    }

    void Update()
    {
        if (Application.isEditor)
        {
            Do();
        }
    }
}
