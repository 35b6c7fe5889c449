/*
 * Kart selection screen. ArowLeft and ArowRight step the static NumberKart through 0 to 4 and wrap
 * at both ends. Update shows only the kart at that index and hides it while the menu is in the
 * SelectTasks state. Other scripts read NumberKart later to pick the kart model.
 */
using UnityEngine;

public class ScenaVibora : MonoBehaviour
{				
	private const int BEGIN_INDEX = 0;	
	private const int END_INDEX   = 5;
	
	public GameObject[] MasKarts;			
	public GameObject TeamplateWidget;

	/// <summary>
	/// Static, so the chosen index survives loading the race scene.
	/// </summary>
	public static int  NumberKart = 0;	

	public AudioClip _AudioClick;
	
	
	void Start () 
	{		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs every frame, so the visible kart follows NumberKart and the menu state without any
		// extra calls.
		for (int i = 0; i < MasKarts.Length; i++)
        {        
            if (i == NumberKart)
            {       
                if (MenuSelectControl.Inst.GetStatus() == MenuSelectControl.enSelectMenuState.SelectTasks)
                {
                    MasKarts[NumberKart].SetActive(false);
                }
                else
                {
                    MasKarts[NumberKart].SetActive(true);
                }                
            }
            else
            {
                MasKarts[i].SetActive(false);
            }            
        }  			
	}

	
	public void ArowLeft()
	{		                       
		SoundPlayer.Instance.Play(_AudioClick, 1f);	
	        	
		NumberKart--;
		if (NumberKart < BEGIN_INDEX)
		{
			// Wraps downward: from 0 the index becomes -1 and is then set to 4.
			NumberKart = END_INDEX-1;
		}
	}

	public void ArowRight()
	{		                        
		SoundPlayer.Instance.Play(_AudioClick, 1f);	        		
		
		NumberKart++;
		if (NumberKart >= END_INDEX)
		{
			// Wraps upward: from 4 the index becomes 5 and is then reset to 0.
			NumberKart = BEGIN_INDEX;
		}
	}	
	
	public void BackToMenuMethod()
	{		
		CustomLevelLoader.LoadLevel("menu");		
	}
}
