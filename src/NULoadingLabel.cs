/*
 * Appends an animated row of dots to a Text's content while the Text is enabled, adding one dot
 * per Interval up to MaxDots, then showing the bare text and starting over.
 */
using UnityEngine;
using UnityEngine.UI;

public class NULoadingLabel : MonoBehaviour
{
    public float MaxDots = 3;
    public float Interval = 0.33f;

    private Text text;
    private int dots = 0;
    private string original_value;
    private float timer = 0;

    void Start ()
    {
        text = GetComponent<Text>();
        timer = Interval;
    }

    void Update ()
    {
        if (text.enabled)
        {
            if (timer > Interval)
            {
                timer = 0;

                // The base text is captured only at the start of each cycle, so the dots never
                // pile into it.
                if (dots == 0)
                {
                    original_value = text.text;
                }

                // With MaxDots 3, successive ticks show "Loading.", "Loading..", "Loading...",
                // then "Loading"; the next tick captures the base text again.
                if (dots == MaxDots)
                {
                    dots = 0;
                    text.text = original_value;
                }
                else
                {
                    dots++;
                }

                text.text = original_value;

                for (int i = 0; i < dots; i++)
                {
                    text.text += ".";
                }
            }
            else
            {
                timer += Time.deltaTime;
            }
        }
    }
}
