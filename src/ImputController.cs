/*
 * Turns on-screen button presses into steering and throttle for the chosen kart. Start takes that
 * kart's CarController from the array GUIController shares and disables CarUserControl here. Each
 * frame, Update shows the pedal set for the control type and, during Game, feeds the stored h and
 * v to Move.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class ImputController : MonoBehaviour {

	public GameObject[] Pedali;
	public GameObject Teamplate;
	public GameObject UserWidget;
	public GameObject Tytor;


	public GameObject[]	NewControl_LR;

	private int TypeControlOnKart = 1;

	private CarController m_Car;
	private float h ;
	private float v ;
	private bool ResetSettings ;


	void  Awake () 
	{
		
		
		
	}

	void  Start () 
	{
	
		m_Car = GUIController.GetMassModelOfKarts()[ScenaVibora.NumberKart].GetComponent<CarController>();
		GetComponent<UnityStandardAssets.Vehicles.Car.CarUserControl>().enabled = false;
		
	}
	
	void  Update () 
	{
		TypeControlOnKart = SelectControl.NumberControl;
	
		// In type 2 the kart accelerates on its own unless the brake is held. Once TormozRe sets v
		// to 0, gas comes back on the next frame.
		if (TypeControlOnKart == 2) 
		{
			
						Pedali [0].SetActive (false);
						Pedali [1].SetActive (false);
						Pedali [2].SetActive (false);
						Pedali [3].SetActive (false);
						Pedali [4].SetActive (true);

						NewControl_LR [0].SetActive (true);
						NewControl_LR [1].SetActive (true);
						
						if (v !=-1f)Gaz() ;
				}

		if (TypeControlOnKart == 1) {
						NewControl_LR [0].SetActive (false);
						NewControl_LR [1].SetActive (false);


						Pedali [0].SetActive (true);
						Pedali [1].SetActive (true);
						Pedali [2].SetActive (true);
						Pedali [3].SetActive (true);
						Pedali [4].SetActive (false);
		}


		if(NGameMenu.Instance.State==NGameMenu.NGameMenuState.Game)
		m_Car.Move(h, v, v, 0f);
	}
	
	public void Left()
	{
		h = -1f;
	}
	
	public void Right()
	{
		h = 1f;
	}
	
	public void Gaz()
	{
		v = 1f;
	}
	
	public void Tormoz()
	{
		// The gas is released first, but v ends at -1 either way.
		if(TypeControlOnKart ==2 )GazRe() ;
		v = -1f;
	}
	
	public void LeftRe()
	{
		h = 0f;
	}
	
	public void RightRe()
	{
		h = 0f;
	}
	
	public void GazRe()
	{
		v = 0f;
	}
	
	public void TormozRe()
	{
		v = 0f;
	}
	
	
}
