/*
 * Keeps one persistent object alive only in a macOS player and destroys it on every other
 * platform. Each frame it draws a label whose text colour has zero alpha. A later copy, for
 * example from reloading the scene, destroys itself.
 */
using UnityEngine;

public class OSXHandler : MonoBehaviour {

	public static OSXHandler Instance;

	GUIStyle style;
	
	string text = "OS X Build";
	Rect rect = new Rect(0, 0, 100, 100);
	Color color = new Color(0, 0, 0, 0);

	void Awake()
	{
        if (Application.platform != RuntimePlatform.OSXPlayer)
        {
            Destroy(this.gameObject);
        }
        else
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                // DontDestroyOnLoad works on root objects, and the object is made a root here.
                transform.parent = null;

                style = new GUIStyle();
                style.normal.textColor = color;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }
	}

	void OnGUI()
	{
		GUI.Label(rect, text, style);
	}
}
