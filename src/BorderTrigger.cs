/*
 * Counts every entry of any collider as a wall touch, but only while the selected race task has
 * one fixed description text.
 */
using UnityEngine;

public class BorderTrigger : MonoBehaviour
{

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "больше раз не задевать стенки" )
        {            
            Player.CountCompl++;
            Player.isBadPovorot = true;
        }
    }
}
