/*
 * Drives a kart-setup menu through three screens, SelectKart, ModifKart and SelectTasks, and then
 * loads the game scene. Start reads the player's level, score and saved slide, track and task from
 * PlayerPrefs, and rebuilds the lock state, stat upgrades and colour of every entry in the shared
 * DataAboutKarts.Karts list. Update then redraws labels, widgets and buttons every frame from
 * StateMenu. Swipe events slide the current track widget away, and OffTweenSwipe moves IndexSwipe
 * cyclically to the next slide. Purchases and upgrades take score from the in-memory ScorePlayer
 * and save the kart change at once, but the score is only saved when ClickNextStep or
 * BackToMenuMethod leaves the scene.
 */
using System;
using UnityEngine;

public class MenuSelectControl : MonoBehaviour
{

	#region Custom struct
	/// <summary>
	/// Menu screens in forward order; ClickNextStep moves one step forward and BackToMenuMethod
	/// moves one step back.
	/// </summary>
	public enum enSelectMenuState
	{
		SelectKart = 0,
	    ModifKart = 1,
		SelectTasks = 2,
		StartGame = 3
	}
	#endregion
    #region Constants
    /// <summary>
    /// Amount one upgrade click adds to (or, for mass, subtracts from) a kart stat. For example, an
    /// engine click adds 12 to MaxSpeed.
    /// </summary>
    private const int COEF_MODIF_ENGINE = 12;
    private const int COEF_MODIF_BOOST  = 75;
    private const int COEF_MODIF_MASS   = 13;
    /// <summary>
    /// Score price of one upgrade click. For example, an engine click needs at least 250 score and
    /// leaves ScorePlayer 250 lower.
    /// </summary>
    private const int COST_MODIF_ENGINE = 250;
    private const int COST_MODIF_BOOST = 190;
    private const int COST_MODIF_MASS = 300;
    #endregion

    #region Variabels
    #region Variabels SwipeTrack
    public static bool ClickModifKart;
    [Space(10)][Header("\t\t SwipeTrack")]
	public GameObject[] ActiveThumbl;
	public GameObject[] WidgetSlide;
	public Transform StartPosition;

	/// <summary>
	/// Saved track and task index for each slide, looked up by IndexSwipe in OffTweenSwipe; the
	/// first loop in Start bounds both arrays by ArrNumberTracks.Length, so ArrNumberTasks must be
	/// at least as long.
	/// </summary>
	public int[] ArrNumberTracks = new int[3];
	public int[] ArrNumberTasks = new int[3];
    #endregion

    #region GUI button
    [Space(10)][Header("\t\t GUI button")]
	public GameObject BtnSelectKart_MAC, BtnBuyKart_MAC;
	public GameObject BtnSelectKart_iOS, BtnBuyKart_iOS;
	/// <summary>
	/// Picked in Start from the Mac or iOS pair according to DetectGUIPlatform; ShowStatKart uses
	/// them every frame.
	/// </summary>
	private GameObject BtnSelectKart, BtnBuyKart;

    public GameObject _ArrowLeft;
    public GameObject _ArrowRight;
    #endregion

    #region BTN modif kart
    [Header("\t\t Button modification kart")]
    [Space(10)]
    public UISprite StatKartEngineModif;
    public UISprite StatKartBoostModif;
    public UISprite StatKartMassModif;
    public UISprite[] StatKartColor;
    #endregion

    #region GUI label
    [Header("\t\t GUI label")]
	[Space(10)]
	public UILabel LblMaxSpeed;
	public UILabel LblFullTorqWheels;
	public UILabel LblDownforce;
	public UILabel LblMaxSpeedModif;
	public UILabel LblFullTorqWheelsModif;
	public UILabel LblDownforceModif;
	public UILabel LblMyLebel;
	public UILabel LblCostModifEngine, LblCostModifBoost, LblCostModifMass;
	public UILabel LblModifEngine, LblModifBoost, LblModifMass;
	public UILabel LblSpentScore;
    #endregion

    #region Widgets
    [Header("\t\t Widgets")]
	[Space(10)]
	public GameObject WidgetModifCharact;
	public GameObject WidgetModifColor;
	public GameObject WidgetStatModif;
	public GameObject WidgetStat;
	public GameObject UIBlockKart, UICostKart;
	public GameObject WidgetTasks;
	public GameObject[] UIListBlockTasks;

    #endregion

    #region GUI Score
    [Header("\t\t Score")]
	[Space(10)]
	public UILabel LblScore;
	public UISprite SprtScore;
	/// <summary>
	/// Set when a purchase or upgrade lacks score; while true, ShowLowScore keeps the score
	/// sprite's scale tween running until OffShowLowScore clears it.
	/// </summary>
	private bool isLowScore;
    #endregion

    #region Stat karts
    [Space(10)][Header("\t\t Show stat karts")]
	public UISprite SprtProgressLevel;

	public UISprite StatKartEngine;
	public UISprite StatKartBoost;
	public UISprite StatKartMass;
	public UISprite[] BlockModif;
	public UISprite[] IconsModif;
	private bool isOpenTasks;

	#endregion

	#region Audio config
	[Space(10)]
	[Header("\t\t Audio")]
	public AudioClip _AudioModifKart;
	public AudioClip _AudioBuyKart;
	public AudioClip _AudioNotAccess;
	public AudioClip _AudioClick;
	#endregion

	#region Modif variabels  
	/// <summary>
	/// Working copies loaded in Start; ScorePlayer is the balance that purchases reduce and that is
	/// written back to PlayerPrefs only when the scene is left.
	/// </summary>
	private int LevelPlayer;
	private int ScorePlayer;
	private float ProgressLevel;
	#endregion
	#region Configs SWIPE
	/// <summary>
	/// Direction of the last swipe, read by OffTweenSwipe. SwipeRight sets FLSwipeLeft, which steps
	/// the index down, and SwipeLeft sets FLSwipeRight, which steps it up.
	/// </summary>
	private bool FLSwipeLeft;
	private bool FLSwipeRight;
    #endregion
    /// <summary>
    /// Serialized, but Start always overwrites it with SelectTasks or SelectKart.
    /// </summary>
    public enSelectMenuState StateMenu;
	/// <summary>
	/// Set in Awake, so it is already assigned before any Start method runs in the scene.
	/// </summary>
	public static MenuSelectControl Inst;
	/// <summary>
	/// Current selection shared through statics; OffTweenSwipe updates all three together, and
	/// Start seeds them from PlayerPrefs.
	/// </summary>
	public static int NumberSelectTask;
	public static int NumberSelectTrack;
	public static int IndexSwipe;

    #endregion
    #region Func's inherit Monobeh

    /// <summary>
    /// Set true on a successful purchase and never reset in this class.
    /// </summary>
    public static bool isBuyKart = false; 

	private void Awake()
	{
		Inst = this;
    }
    public enSelectMenuState GetStatus()
    {
        return this.StateMenu;
    }
	// Use this for initialization
	private void Start()
	{
		// Subscribing in Start relies on SwipeControl.Inst having been assigned, which Awake-time
		// singletons are by now; up and down swipes get empty handlers.
		SwipeControl.Inst.OnRight += this.SwipeRight;
		SwipeControl.Inst.OnLeft += this.SwipeLeft;
		SwipeControl.Inst.OnDown += delegate (Vector2 value_)
		{
		};
		SwipeControl.Inst.OnUp += delegate (Vector2 value_)
		{
		};
		// Clears the per-slide arrays first, so slides keep 0 when no selection has been saved
		// yet.
		for (int i = 0; i < ArrNumberTracks.Length; i++)
		{
			ArrNumberTracks[i] = 0;
			ArrNumberTasks[i] = 0;
		}
		// Screenshot builds fix the level at 10 and zero progress. The score comes from
		// PlayerPrefs only once the first-launch key exists; otherwise it is 9999.
		if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
		{
			LevelPlayer = 10;
			if (PlayerPrefs.HasKey(PlayerPrefsController.KeyPrefsFirstLaunch))
			{
				ScorePlayer = PlayerPrefsController.LoadIntValue(PlayerPrefsController.KeyPrefsScore);
			}
			else
			{
				ScorePlayer = 9999;
			}
			ProgressLevel = 0;
		}
		else
		{
			LevelPlayer = PlayerPrefsController.GetMyLevel(PlayerPrefsController.KeyPrefsMyLevel);
			ScorePlayer = PlayerPrefsController.LoadIntValue(PlayerPrefsController.KeyPrefsScore);
			ProgressLevel = PlayerPrefsController.LoadFloatValue(PlayerPrefsController.KeyPrefsProgressToLevel);
		}
		// The saved slide index is used to index KeyPrefsSelectTrackTask, so it must lie within
		// that array.
		IndexSwipe = PlayerPrefsController.LoadIntValue(PlayerPrefsController.KeyPrefsSelectSlide);
		NumberSelectTrack = PlayerPrefsController.GetIdxTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[IndexSwipe]);
		NumberSelectTask = PlayerPrefsController.GetIdxTask(PlayerPrefsController.KeyPrefsSelectTrackTask[IndexSwipe]);
		TouchOnTrack.isClick = true;
		TouchOnObject.isClick = true;

		// Shows only the current slide and its thumbnail, so exactly one slide is visible at
		// start.
		for (int i = 0; i < WidgetSlide.Length; i++)
		{
			if (i == IndexSwipe)
			{
				ActiveThumbl[IndexSwipe].SetActive(true);
				WidgetSlide[IndexSwipe].SetActive(true);
			}
			else
			{
				WidgetSlide[i].SetActive(false);
				ActiveThumbl[i].SetActive(false);
			}
		}

		// Load save task and Track
		if (PlayerPrefs.HasKey(PlayerPrefsController.KeyPrefsSelectSlide))
		{
			for (int i = 0; i < ArrNumberTasks.Length; i++)
			{
				ArrNumberTracks[i] = PlayerPrefsController.GetIdxTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[i]);
				ArrNumberTasks[i] = PlayerPrefsController.GetIdxTask(PlayerPrefsController.KeyPrefsSelectTrackTask[i]);
			}
		}
		// The next-level key is a one-shot flag: when it is present, the menu opens on task
		// selection and the key is deleted, so the next visit starts at kart selection.
		if (PlayerPrefs.HasKey(PlayerPrefsController.KeyPrefsNextLevel))
		{
			StateMenu = enSelectMenuState.SelectTasks;
			PlayerPrefs.DeleteKey(PlayerPrefsController.KeyPrefsNextLevel);
		}
		else
		{
			StateMenu = enSelectMenuState.SelectKart;
		}
		SprtProgressLevel.fillAmount = PlayerPrefsController.LoadFloatValue(PlayerPrefsController.KeyPrefsProgressToLevel);
		// load config karts
		DetectBlockKart();
		LoadModifKarts_PlayerPrefs();

		if (DetectGUIPlatform._Standalone)
		{
			BtnBuyKart = BtnBuyKart_MAC;
			BtnSelectKart = BtnSelectKart_MAC;
		}
		else if(DetectGUIPlatform._iOS)
		{
			BtnBuyKart = BtnBuyKart_iOS;
			BtnSelectKart = BtnSelectKart_iOS;
		}
	}
	// Update is called once per frame
	void Update()
	{
		// Redraws everything every frame from current state. ShowStatKart runs after ShowTasks and
		// sets the same modification widgets, so in SelectKart its choice wins.
		LblScore.text = this.ScorePlayer.ToString();
		LblMyLebel.text = LevelPlayer.ToString();
		ShowTasks();
		ShowStatKart();
        ShowLowScore();
		DetectBuyOfPlayerKart();

        // In ModifKart the arrows are hidden and the upgrade step labels are shown; SelectTasks
        // leaves the arrows as they were.
        if(StateMenu == enSelectMenuState.ModifKart)
        {
            _ArrowLeft.SetActive(false);
            _ArrowRight.SetActive(false);

            LblModifEngine.text = "+" + COEF_MODIF_ENGINE.ToString();
            LblModifBoost.text = "+" + COEF_MODIF_BOOST.ToString();
            LblModifMass.text = "-" + COEF_MODIF_MASS.ToString();
        }

        else if(this.StateMenu == enSelectMenuState.SelectKart)
        {
            _ArrowLeft.SetActive(true);
            _ArrowRight.SetActive(true);
        }

        
	}
    #endregion
    #region Control Swipe
    /// <summary>
    /// Tweens the visible slide off to x = 1300, keeping its y, and sets FLSwipeLeft so that
    /// OffTweenSwipe steps IndexSwipe down afterwards.
    /// </summary>
    private void SwipeRight(Vector2 value_)
	{
		FLSwipeLeft = true;
		FLSwipeRight = false;
		WidgetSlide[IndexSwipe].GetComponent<TweenPosition>().to = new Vector3(1300f, WidgetSlide[IndexSwipe].transform.localPosition.y, 0f);
		WidgetSlide[IndexSwipe].GetComponent<TweenPosition>().PlayForward();
	}

	/// <summary>
	/// Mirror of SwipeRight: moves the slide to x = -1300 and sets FLSwipeRight, so the index steps
	/// up.
	/// </summary>
	private void SwipeLeft(Vector2 value_)
	{
		FLSwipeLeft = false;
		FLSwipeRight = true;
		WidgetSlide[IndexSwipe].GetComponent<TweenPosition>().to = new Vector3(-1300f, WidgetSlide[IndexSwipe].transform.localPosition.y, 0f);
		WidgetSlide[IndexSwipe].GetComponent<TweenPosition>().PlayForward();
	}

	/// <summary>
	/// Completes a swipe. It moves IndexSwipe with wrap-around, resets and hides the old slide,
	/// shows the new one, and loads the new slide's track and task. With 3 slides, index 0 after a
	/// right swipe becomes 2, and index 2 after a left swipe becomes 0. If neither flag is set, the
	/// same slide is shown again.
	/// </summary>
	public void OffTweenSwipe()
	{
		int IndexAccept = IndexSwipe;
		if (FLSwipeLeft)
		{
			if (IndexSwipe - 1 < 0)
			{
				IndexSwipe = WidgetSlide.Length - 1;
			}
			else
			{
				IndexSwipe -= 1;
			}
		}
		if (FLSwipeRight)
		{
			if (IndexSwipe + 1 >= WidgetSlide.Length)
			{
				IndexSwipe = 0;
			}
			else
			{
				IndexSwipe += 1;
			}
		}
		// The old slide's tween is reset before it is hidden, so it starts from its start position
		// when it is shown again.
		WidgetSlide[IndexAccept].GetComponent<TweenPosition>().ResetToBeginning();
		ActiveThumbl[IndexAccept].SetActive(false);
		WidgetSlide[IndexAccept].SetActive(false);
		ActiveThumbl[IndexSwipe].SetActive(true);
		WidgetSlide[IndexSwipe].SetActive(true);

		NumberSelectTrack = ArrNumberTracks[IndexSwipe];
		NumberSelectTask = ArrNumberTasks[IndexSwipe];



		// Only the slide index is saved here; the score and the per-slide choices are not.
		PlayerPrefsController.SaveIndexSlide(PlayerPrefsController.KeyPrefsSelectSlide, IndexSwipe);
		TouchOnTrack.NumberSelect = NumberSelectTrack;

		// A Task4 selection is moved down by one before IndexSwipe * 3 is added, so each slide
		// owns three consecutive object numbers. For example, on slide 1 a non-Task4 task value n
		// maps to n + 3.
		int TaskOffset = NumberSelectTask == DataTasksType.Task4 ? NumberSelectTask - 1 : NumberSelectTask;
		TouchOnObject.NumberSelect = TaskOffset + IndexSwipe * 3;

		TouchOnTrack.isClick = true;
		TouchOnObject.isClick = true;

	}

	#endregion

	/// <summary>
	/// Runs every frame and marks kart i as bought only when the saved purchase lookup for i
	/// returns i itself; -1 means no purchase. The flag is only ever set here, never cleared.
	/// </summary>
	private void DetectBuyOfPlayerKart()
	{
		for (int i = 0; i < DataAboutKarts.Karts.Count; i++)
		{
			int number = PlayerPrefsController.GetNumberBuyKart(PlayerPrefsController.KeyPrefsBuyKart, i);
			if (number != -1)
			{
				if (number == i)
				{
					var listKart = DataAboutKarts.Karts[i];
					listKart.isBuy = true;
					DataAboutKarts.Karts[i] = listKart;
				}
			}
		}
	}
	//ShowGUITask
	private void ShowTasks()
	{
		// On the task screen, blocks 0, 2 and 4 lock tasks by Task2's level and blocks 1, 3 and 5
		// by Task4's level, so UIListBlockTasks needs at least six entries. For example, if Task2
		// needs level 5 and the player is level 3, blocks 0, 2 and 4 are shown with the label "5".
		if (StateMenu == enSelectMenuState.SelectTasks)
		{
			WidgetModifCharact.SetActive(false);
			WidgetModifColor.SetActive(false);
			WidgetTasks.SetActive(true);
			var CountTasks = DataTasksForRace.ListTasks.Count;
			var LevelTask_1 = DataTasksForRace.ListTasks[DataTasksType.Task2].LevelTask;
			var LevelTask_2 = DataTasksForRace.ListTasks[DataTasksType.Task4].LevelTask;

			if (LevelTask_1 <= LevelPlayer)
			{
				UIListBlockTasks[0].SetActive(false);
				UIListBlockTasks[2].SetActive(false);
				UIListBlockTasks[4].SetActive(false);
			}
			else
			{
				UIListBlockTasks[0].SetActive(true);
				UIListBlockTasks[2].SetActive(true);
				UIListBlockTasks[4].SetActive(true);
				UIListBlockTasks[0].GetComponentInChildren<UILabel>().text = DataTasksForRace.ListTasks[DataTasksType.Task2].LevelTask.ToString();
				UIListBlockTasks[2].GetComponentInChildren<UILabel>().text = DataTasksForRace.ListTasks[DataTasksType.Task2].LevelTask.ToString();
				UIListBlockTasks[4].GetComponentInChildren<UILabel>().text = DataTasksForRace.ListTasks[DataTasksType.Task2].LevelTask.ToString();
			}

			if (LevelTask_2 <= LevelPlayer)
			{
				UIListBlockTasks[1].SetActive(false);
				UIListBlockTasks[3].SetActive(false);
				UIListBlockTasks[5].SetActive(false);
			}
			else
			{
				UIListBlockTasks[1].SetActive(true);
				UIListBlockTasks[3].SetActive(true);
				UIListBlockTasks[5].SetActive(true);
				UIListBlockTasks[1].GetComponentInChildren<UILabel>().text = DataTasksForRace.ListTasks[DataTasksType.Task4].LevelTask.ToString();
				UIListBlockTasks[3].GetComponentInChildren<UILabel>().text = DataTasksForRace.ListTasks[DataTasksType.Task4].LevelTask.ToString();
				UIListBlockTasks[5].GetComponentInChildren<UILabel>().text = DataTasksForRace.ListTasks[DataTasksType.Task4].LevelTask.ToString();
			}
		}
		else
		{
			// Outside the task screen, the task widget is hidden, and the modification widgets are
			// shown only in ModifKart.
			WidgetTasks.SetActive(false);
            if (StateMenu == enSelectMenuState.ModifKart)
            {
                WidgetModifCharact.SetActive(true);
                WidgetModifColor.SetActive(true);
            }

		}
	}

    /// <summary>
    /// Parses text of the form "RGBA(r, g, b, a)", as written by Color.ToString in the colour
    /// buttons, back into a Color. An empty string gives opaque white.
    /// </summary>
    public Color StringRGBAtoCOLOR(string color_)
    {
        float colorR;
        float colorG;
        float colorB;
        float colorA;
        if (color_ != string.Empty)
        {
            // Parse string color RGB(r,g,b,a)
            int start = color_.IndexOf("(");
            // Takes the text between the first "(" and the first ")".
            int len = color_.IndexOf(")") - start - 1;
            string colorCropped = color_.Substring(start + 1, len);

            string[] colorArray = colorCropped.Split(',');

            // When all four parts contain a dot, they are used as they are. Otherwise the numbers
            // are taken to use a decimal comma, so the split gave eight pieces, and adjacent pairs
            // are rejoined. For example, "1,000, 0,500, …" gives pieces "1", "000", " 0", "500",
            // and the first two become "1,000".
            if (colorArray[0].Contains(".") && colorArray[1].Contains(".") && colorArray[2].Contains(".") && colorArray[3].Contains("."))
            {
                // no change
            }
            else
            {
                // concat RGBA array right
                colorArray[0] += "," + colorArray[1];
                colorArray[1] = colorArray[2] + "," + colorArray[3];
                colorArray[2] = colorArray[4] + "," + colorArray[5];
                colorArray[3] = colorArray[6] + "," + colorArray[7];
            }
            // TryParse uses the current culture, and any part that fails to parse becomes 0.
            float.TryParse(colorArray[0], out colorR);
            float.TryParse(colorArray[1], out colorG);
            float.TryParse(colorArray[2], out colorB);
            float.TryParse(colorArray[3], out colorA);
        }
        else
        {
            colorR = 1f;
            colorG = 1f;
            colorB = 1f;
            colorA = 1f;
        }
        return new Color(colorR, colorG, colorB, colorA);
    }

    /// <summary>
    /// Load modification (modif boost, engine, mass) karts 
    /// in PlayerPrefs which config user.
    /// </summary>
    private void LoadModifKarts_PlayerPrefs()
	{
		for (int i = 0; i < DataAboutKarts.Karts.Count; i++)
		{
			var listKart = DataAboutKarts.Karts[i];
			var ModifEngine = PlayerPrefsController.GetModifEngine(PlayerPrefsController.KeyPrefsModifKart[i]);
			var ModifBoost = PlayerPrefsController.GetModifBoost(PlayerPrefsController.KeyPrefsModifKart[i]);
			var ModifMass = PlayerPrefsController.GetModifMass(PlayerPrefsController.KeyPrefsModifKart[i]);

			if (ModifEngine == -1)
			{
				ModifEngine = DataAboutKarts.Karts[i].CharacterKar.MaxSpeed;
			}
			if (ModifBoost == -1)
			{
				ModifBoost = DataAboutKarts.Karts[i].CharacterKar.FullTorqWheels;
			}
			if (ModifMass == -1)
			{
				ModifMass = DataAboutKarts.Karts[i].CharacterKar.Downforce;
			}
			listKart.CharacterKar.MaxSpeed = ModifEngine;
			listKart.CharacterKar.FullTorqWheels = ModifBoost;
			listKart.CharacterKar.Downforce = ModifMass;
		

            listKart.ColorKart = StringRGBAtoCOLOR(PlayerPrefsController._GetColorKart(PlayerPrefsController.KeyPrefsModifKart[i]));

            // Each edit reads the entry, changes it and stores it back into the list; this pattern
            // is used for every kart change in the class.
            DataAboutKarts.Karts[i] = listKart;
		}
	}

	/// <summary>
	/// Shows the GUI stat kart, with stat: engine, boost, mass 
	/// modification  
	/// </summary>
	private void ShowGUIStatKart(UISprite engineKart_, UISprite boostKart_,
	UISprite massKart_, UILabel lblMaxSpeed_, UILabel lblFullTorqWheels_,
	UILabel lblDownforce_, int indexKart)
	{
		engineKart_.fillAmount = DataAboutKarts.Karts[indexKart].CharacterKar.MaxSpeed / DataAboutKarts.MAX_ENGINE;
		boostKart_.fillAmount = DataAboutKarts.Karts[indexKart].CharacterKar.FullTorqWheels / DataAboutKarts.MAX_BOOST;
		massKart_.fillAmount = DataAboutKarts.MIN_MASS / DataAboutKarts.Karts[indexKart].CharacterKar.Downforce;
		lblMaxSpeed_.text = DataAboutKarts.Karts[indexKart].CharacterKar.MaxSpeed.ToString() + " Mp/h";
		lblFullTorqWheels_.text = DataAboutKarts.Karts[indexKart].CharacterKar.FullTorqWheels.ToString() + " N/m";
		lblDownforce_.text = DataAboutKarts.Karts[indexKart].CharacterKar.Downforce.ToString() + " Kg";
        LblCostModifEngine.text = COST_MODIF_ENGINE.ToString();
        LblCostModifBoost.text = COST_MODIF_BOOST.ToString();
        LblCostModifMass.text = COST_MODIF_MASS.ToString();
    }

	/// <summary>
	/// Detect of level game, and level users kart.
	/// If level users kart is equal or low of level game
	/// kart must be unblock. 
	/// </summary>
	private void DetectBlockKart()
	{
		for (int i = 0; i < DataAboutKarts.Karts.Count; i++)
		{
			if (DataAboutKarts.Karts[i].KartLevel <= LevelPlayer)
			{
				var listKart = DataAboutKarts.Karts[i];
				listKart.isBlock = false;
				DataAboutKarts.Karts[i] = listKart;
			}
			else
			{
				var listKart = DataAboutKarts.Karts[i];
				listKart.isBlock = true;
				DataAboutKarts.Karts[i] = listKart;
			}
		}
	}

	/// <summary>
	/// Picks the plain stat view in SelectKart and the modification view in ModifKart for the kart
	/// at ScenaVibora.NumberKart. In SelectTasks, only the branch at 537 runs.
	/// </summary>
	private void ShowStatKart()
	{
		if (this.StateMenu == enSelectMenuState.SelectKart)
		{
			ShowGUIStatKart(StatKartEngine, StatKartBoost, StatKartMass, LblMaxSpeed, LblFullTorqWheels, LblDownforce, ScenaVibora.NumberKart);
			WidgetStat.SetActive(true);
			WidgetModifCharact.SetActive(false);
			WidgetModifColor.SetActive(false);
		}
		if (this.StateMenu == enSelectMenuState.ModifKart)
		{
			ShowGUIStatKart(StatKartEngineModif, StatKartBoostModif, StatKartMassModif, LblMaxSpeedModif, LblFullTorqWheelsModif, LblDownforceModif, ScenaVibora.NumberKart);
			WidgetStat.SetActive(false);
			WidgetModifCharact.SetActive(true);
			WidgetModifColor.SetActive(true);
			UICostKart.SetActive(false);
		}
		if (this.StateMenu == enSelectMenuState.ModifKart)
		{
			BtnSelectKart.SetActive(true);
		}


		if (this.StateMenu == enSelectMenuState.SelectKart)
		{
			// The tagged kart part, when one exists, is tinted with the kart's stored colour.
			var colourKart = GameObject.FindWithTag("PartKartForColor");
			if (colourKart != null)
			{
				colourKart.GetComponent<Renderer>().material.color = DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart;
			}
			// A locked kart shows the lock overlay with the required level and hides both buttons;
			// their scales are reset to one so they reappear at normal size.
			if (DataAboutKarts.Karts[ScenaVibora.NumberKart].isBlock)
			{
				for (var i = 0; i < this.BlockModif.Length; i++)
				{
					this.BlockModif[i].enabled = true;
				}
				this.BtnSelectKart.SetActive(false);
				this.BtnSelectKart.GetComponent<UISprite>().transform.localScale = Vector3.one;
				this.BtnBuyKart.GetComponent<UISprite>().transform.localScale = Vector3.one;
				this.BtnBuyKart.SetActive(false);
				this.UIBlockKart.SetActive(true);
				UIBlockKart.GetComponentInChildren<UILabel>().text = DataAboutKarts.Karts[ScenaVibora.NumberKart].KartLevel.ToString();
				UICostKart.SetActive(false);
			}
			else
			{
				for (var i = 0; i < this.BlockModif.Length; i++)
				{
					if (this.StateMenu == enSelectMenuState.SelectKart)
					{
						this.BlockModif[i].enabled = false;
					}
				}
				
				// An unlocked kart shows the select button if it is bought; otherwise it shows its
				// price and the buy button.
				if (DataAboutKarts.Karts[ScenaVibora.NumberKart].isBuy == true)
				{
					if (this.StateMenu == enSelectMenuState.SelectKart)
					{
						UICostKart.SetActive(false);
					}
					this.BtnSelectKart.SetActive(true);
					this.BtnBuyKart.SetActive(false);
				}
				else
				{
					if (this.StateMenu == enSelectMenuState.SelectKart)
					{
						UICostKart.SetActive(true);
						UICostKart.GetComponentInChildren<UILabel>().text = DataAboutKarts.Karts[ScenaVibora.NumberKart].CostKart.ToString();
					}
					this.BtnSelectKart.SetActive(false);
					this.BtnBuyKart.SetActive(true);
				}
				UIBlockKart.SetActive(false);
			}
		}

	}
    #region Controls
    /// <summary>
    /// The checks run in this order so that one click moves exactly one step. ModifKart is tested
    /// before SelectKart, so a kart-screen click stops at ModifKart. On the task screen, the game
    /// loads only when a task is chosen (not -1), and the score is saved first.
    /// </summary>
    public void ClickNextStep()
    {
        SoundPlayer.Instance.Play(_AudioClick, 1f);
        if (this.StateMenu == enSelectMenuState.SelectTasks && NumberSelectTask != -1)
        {
            PlayerPrefsController.SaveScoreBeforeBuy(PlayerPrefsController.KeyPrefsScore, ScorePlayer);
            CustomLevelLoader.LoadLevel("game");
        }
        if (this.StateMenu == enSelectMenuState.ModifKart)
        {
            this.StateMenu = enSelectMenuState.SelectTasks;
        }
        if (this.StateMenu == enSelectMenuState.SelectKart)
        {
            this.StateMenu = enSelectMenuState.ModifKart;
        }
    }
    #endregion
    #region GUI Method
    #region Buy, Modif karts
    /// <summary>
    /// Buys the selected kart for score, if the player has enough.
    /// </summary>
    public void ClickBuyKart()
	{
		if (ScorePlayer >= DataAboutKarts.Karts[ScenaVibora.NumberKart].CostKart)
		{
			isBuyKart = true;
			PlayerPrefsController.SaveBuyKart(PlayerPrefsController.KeyPrefsBuyKart, ScenaVibora.NumberKart.ToString());
			var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
			objectKart.isBuy = true;
			DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
			this.StateMenu = enSelectMenuState.ModifKart;
            SoundPlayer.Instance.Play(_AudioBuyKart, 1f);
            ShowSpentScore(DataAboutKarts.Karts[ScenaVibora.NumberKart].CostKart);
            ScorePlayer -= DataAboutKarts.Karts[ScenaVibora.NumberKart].CostKart;
		}
		else
		{
			isLowScore = true;
			SoundPlayer.Instance.Play(_AudioNotAccess, 1f);
		}
	}


	/// <summary>
	/// Modifs kart.
	/// </summary>
	public void ClickModifEngine()
	{
		if (!DataAboutKarts.Karts[ScenaVibora.NumberKart].isBlock)
		{
			// The cap is checked before adding, so a MaxSpeed equal to MAX_ENGINE still takes one
			// more +12 step. A kart at the cap with enough score gets no change and no sound; a
			// locked kart ignores the click.
			if (DataAboutKarts.MAX_ENGINE >= DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.MaxSpeed && ScorePlayer - COST_MODIF_ENGINE >= 0)
			{
				var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
				objectKart.CharacterKar.MaxSpeed += COEF_MODIF_ENGINE;
				DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
				ScorePlayer -= COST_MODIF_ENGINE;
				SoundPlayer.Instance.Play(_AudioModifKart, 1f);
                ShowSpentScore(COST_MODIF_ENGINE);
				// The new stat is saved at once under the kart's own key, and
				// LoadModifKarts_PlayerPrefs reads it back on the next Start.
				PlayerPrefsController.SaveModificationKart_engine(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.MaxSpeed.ToString());
			}
			else
			{
				if (ScorePlayer - COST_MODIF_ENGINE < 0)
				{
					isLowScore = true;
					SoundPlayer.Instance.Play(_AudioNotAccess, 1f);
				}
			}
		}
	}

	public void ClickModifBoost()
	{
		if (!DataAboutKarts.Karts[ScenaVibora.NumberKart].isBlock)
		{
			// Same rules as the engine upgrade, using MAX_BOOST, +75 and a cost of 190.
			if (DataAboutKarts.MAX_BOOST >= DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.FullTorqWheels && ScorePlayer - COST_MODIF_BOOST >= 0)
			{
				var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
				objectKart.CharacterKar.FullTorqWheels += COEF_MODIF_BOOST;
				DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
				ScorePlayer -= COST_MODIF_BOOST;
				SoundPlayer.Instance.Play(_AudioModifKart, 1f);
                ShowSpentScore(COST_MODIF_BOOST);
				PlayerPrefsController.SaveModificationKart_boost(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.FullTorqWheels.ToString());
			}
			else
			{
				if (ScorePlayer - COST_MODIF_BOOST < 0)
				{
					isLowScore = true;
					SoundPlayer.Instance.Play(_AudioNotAccess, 1f);
				}
			}
		}
	}

	public void ClickModifMass()
	{
		if (!DataAboutKarts.Karts[ScenaVibora.NumberKart].isBlock)
		{
			// Mass goes down by 13 per click while Downforce is at or above MIN_MASS, checked
			// before subtracting, and each click costs 300.
			if (DataAboutKarts.MIN_MASS <= DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.Downforce && ScorePlayer - COST_MODIF_MASS >= 0)
			{
				var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
				objectKart.CharacterKar.Downforce = objectKart.CharacterKar.Downforce - COEF_MODIF_MASS;
				DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
				ScorePlayer -= COST_MODIF_MASS;
				SoundPlayer.Instance.Play(_AudioModifKart, 1f);
                ShowSpentScore(COST_MODIF_MASS);
				PlayerPrefsController.SaveModificationKart_mass(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.Downforce.ToString());
			}
			else
			{
				if (ScorePlayer - COST_MODIF_MASS < 0)
				{
					isLowScore = true;
					SoundPlayer.Instance.Play(_AudioNotAccess, 1f);
				}
			}
		}
	}
	/// <summary>
	/// Sets the kart colour from swatch 0 for free, tints the tagged part at once, and saves the
	/// colour as Color.ToString text, which StringRGBAtoCOLOR parses back.
	/// </summary>
	public void ClickModifColor1()
	{
		var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
		objectKart.ColorKart = StatKartColor[0].color;
		DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
		SoundPlayer.Instance.Play(_AudioClick, 1f);
		var kartColour = GameObject.FindWithTag("PartKartForColor");
		kartColour.GetComponent<Renderer>().material.color = DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart;
		PlayerPrefsController.SaveColorKart(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart.ToString());
	}

	/// <summary>
	/// Same as ClickModifColor1, using swatch 1.
	/// </summary>
	public void ClickModifColor2()
	{
		var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
		objectKart.ColorKart = StatKartColor[1].color;
		DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
		SoundPlayer.Instance.Play(_AudioClick, 1f);
		var kartColour = GameObject.FindWithTag("PartKartForColor");
		kartColour.GetComponent<Renderer>().material.color = DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart;
		PlayerPrefsController.SaveColorKart(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart.ToString());
	}

	/// <summary>
	/// Same as ClickModifColor1, using swatch 2.
	/// </summary>
	public void ClickModifColor3()
	{
		var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
		objectKart.ColorKart = StatKartColor[2].color;
		DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
		SoundPlayer.Instance.Play(_AudioClick, 1f);
		var kartColour = GameObject.FindWithTag("PartKartForColor");
		kartColour.GetComponent<Renderer>().material.color = DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart;
		PlayerPrefsController.SaveColorKart(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart.ToString());
	}

	/// <summary>
	/// Same as ClickModifColor1, using swatch 3.
	/// </summary>
	public void ClickModifColor4()
	{
		var objectKart = DataAboutKarts.Karts[ScenaVibora.NumberKart];
		objectKart.ColorKart = StatKartColor[3].color;
		DataAboutKarts.Karts[ScenaVibora.NumberKart] = objectKart;
		SoundPlayer.Instance.Play(_AudioClick, 1f);
		var kartColour = GameObject.FindWithTag("PartKartForColor");
		kartColour.GetComponent<Renderer>().material.color = DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart;
		PlayerPrefsController.SaveColorKart(PlayerPrefsController.KeyPrefsModifKart[ScenaVibora.NumberKart], DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart.ToString());
	}
	#endregion

	/// <summary>
	/// Runs every frame. When the flag is off, the tween is disabled and the scale is set back to
	/// one, so the sprite does not freeze mid-pulse.
	/// </summary>
	private void ShowLowScore()
	{
        if (isLowScore)
        {
            SprtScore.GetComponent<TweenScale>().enabled = true;
        }
        else
        {
            SprtScore.GetComponent<TweenScale>().enabled = false;
            SprtScore.transform.localScale = Vector3.one;
        }
	}

    /// <summary>
    /// Clearing the flag stops the score pulse on the next Update.
    /// </summary>
    public void OffShowLowScore()
    {
        isLowScore = false;
    }
    #endregion
    #region Show how much score spent the player
    /// <summary>
    /// Shows the spent amount, such as "-250", and starts its movement tween; ShowAlphaSPSCORE and
    /// OffShowSpentScore fade it and then reset it.
    /// </summary>
    private void ShowSpentScore(int score_)
    {
        LblSpentScore.enabled = true;
        LblSpentScore.text = "-" + score_.ToString();
        LblSpentScore.GetComponent<TweenPosition>().PlayForward();
    }

    public void ShowAlphaSPSCORE()
    {
        LblSpentScore.GetComponent<TweenAlpha>().PlayForward();
    }

    /// <summary>
    /// Both tweens are reset and the label is hidden, so the next purchase plays the effect from
    /// the start.
    /// </summary>
    public void OffShowSpentScore()
    {
        LblSpentScore.GetComponent<TweenPosition>().ResetToBeginning();
        LblSpentScore.GetComponent<TweenAlpha>().ResetToBeginning();
        LblSpentScore.enabled = false;
    }
    #endregion

    /// <summary>
    /// Moves one step back. ModifKart is tested before SelectTasks, so a task-screen click stops at
    /// ModifKart. From SelectKart, the score is saved and the menu scene loads.
    /// </summary>
    public void BackToMenuMethod()
	{
		SoundPlayer.Instance.Play(_AudioClick, 1f);
		if (this.StateMenu == enSelectMenuState.SelectKart)
		{
			PlayerPrefsController.SaveScoreBeforeBuy(PlayerPrefsController.KeyPrefsScore, ScorePlayer);
			CustomLevelLoader.LoadLevel("menu");
		}
		if (this.StateMenu == enSelectMenuState.ModifKart)
		{
			this.StateMenu = enSelectMenuState.SelectKart;
		}
		if (this.StateMenu == enSelectMenuState.SelectTasks)
		{
			this.StateMenu = enSelectMenuState.ModifKart;
		}
	}
}
