/*
 * Turns mouse or touch drags into swipe events, but only while the menu is in the SelectTasks
 * state. A press records a start point. While held, the offset from that point is compared with
 * Sens, and the first direction over it raises its event. The fields are then zeroed, so at most
 * one swipe fires per press.
 */
using UnityEngine;
using UnityEngine.Events;

public class SwipeControl : MonoBehaviour
{	
	/// <summary>
	/// Set in Awake and holds the most recently woken instance.
	/// </summary>
	public static SwipeControl Inst;
	
	public delegate void OnSwipe(Vector2 Direction_);
    
    public event OnSwipe OnLeft;
    public event OnSwipe OnRight;
    public event OnSwipe OnUp;
    public event OnSwipe OnDown;
	
	/// <summary>
	/// Threshold in screen pixels that a drag has to pass on one axis.
	/// </summary>
	private float Sens = 90;
	
	private float startX = 0f;
	private float nowX = 0f;
	private float startY = 0f;
	private float nowY = 0f;
	private float difX = 0f;
	private float difY = 0f;
	/// <summary>
	/// True only between a press and the first swipe or release. This stops a held button from
	/// firing again.
	/// </summary>
	private bool  calculate = false;
	private bool  mobR = false;
	private bool  mobL = false;
	private bool  mobU = false;
	private bool  mobD = false;
	
	void Awake()
	{
		Inst = this;
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if(MenuSelectControl.Inst.StateMenu == MenuSelectControl.enSelectMenuState.SelectTasks)
		{
			MainMethodSwipe();
		}
	}
	
	private void MainMethodSwipe()
	{
		if (Input.GetMouseButtonDown(0))
        {
            startX = Input.mousePosition.x;
            startY = Input.mousePosition.y;
            calculate = true;
        }

        if (Input.GetMouseButton(0) && calculate)
        {
            nowX = Input.mousePosition.x;
            nowY = Input.mousePosition.y;
            difX = nowX - startX;
            difY = nowY - startY;


            // Checks run right, up, left, down. Because of the reset below, a diagonal drag such
            // as (100, 120) raises only OnRight.
            if (difX > Sens)
            {
            	// Each event is raised before the fields are reset, so it gets the real offset.
            	// Every event needs a subscriber, because invoking a null event throws.
            	OnRight(new Vector2(difX, difY));            
                nowX = 0;
                nowY = 0;
                difX = 0;
                difY = 0;
                startX = 0;
                startY = 0;
                calculate = false;
                mobR = true;
            }

            if (difY > Sens)
            {                            	
				OnUp(new Vector2(difX, difY));
                nowX = 0;
                nowY = 0;
                difX = 0;
                difY = 0;
                startX = 0;
                startY = 0;
                calculate = false;                
                mobU = true;
            }

            if (difX < -Sens)
            {                                        
				OnLeft(new Vector2(difX, difY));
                nowX = 0;
                nowY = 0;
                difX = 0;
                difY = 0;
                startX = 0;
                startY = 0;
                calculate = false;                
                mobL = true;
            }

            if (difY < -Sens)
            {                                      	
				OnDown(new Vector2(difX, difY));
                nowX = 0;
                nowY = 0;
                difX = 0;
                difY = 0;
                startX = 0;
                startY = 0;
                calculate = false;                
                mobD = true;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            calculate = false;
        }
	}
}
