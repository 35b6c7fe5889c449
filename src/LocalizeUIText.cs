/*
 * Hides a sibling Text in Awake, then replaces its content with Localizator.Localize of that
 * content and shows it again. It does this once localization is ready, or at once in the editor
 * after forcing initialization, and then removes itself. Update retries every frame until that
 * happens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeUIText : MonoBehaviour
{
    Text text;

    void Awake()
    {
        if (!text)
        {
            text = GetComponent<Text>();
            // Hidden so the untranslated text is never shown.
            if (text) text.enabled = false;
        }

        if (!text)
        {
            Destroy(this);
        }
    }

    void Start()
    {
        if(Localizator.isInited)
        {
            MakeLocalized();
        }
    }

    public void ForceUpdate()
    {
        MakeLocalized();
    }

    void Update()
    {
        if (text)
        {
            MakeLocalized();
        }
    }

    void MakeLocalized()
    {
        if (Application.isPlaying)
        {
            if (Localizator.isInited)
            {
                if (!text)
                {
                    text = GetComponent<Text>();
                }

                text.text = Localizator.Localize(text.text);
                text.enabled = true;

                // Removing the component makes the translation happen once; running again would
                // feed the already translated string back into Localize.
                Destroy(this);
            }
            else if(Application.isEditor)
            {
                if (!text)
                {
                    text = GetComponent<Text>();
                }

                // In the editor, localization is initialized here instead of waiting for it.
                Localizator.ForceInit();

                text.text = Localizator.Localize(text.text);
                text.enabled = true;

                Destroy(this);
            }
        }
    }
}
