/*
 * Persists game state through Unity PlayerPrefs and calls PlayerPrefs.Save after each write. Plain
 * ints and floats are stored under their own keys. Kart modifications, colour and the selected
 * track and task are stored differently: they are sections of one string per key, each value
 * wrapped in an opening and closing tag. The Save* methods for those sections replace the text
 * between the first opening tag and the first closing tag, or prepend a new section if the tag is
 * absent. The matching Get* methods cut the same span back out and parse it. Loaders return a
 * fixed default when the key is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerPrefsController : MonoBehaviour
{
	/// <summary>
	/// Upper bound for the running total kept by SaveScore.
	/// </summary>
	private const int MAX_SCORE = 9999;
	/// <summary>
	/// Upper bound applied by SaveMyLevel.
	/// </summary>
	private const int MAX_LEVEL = 10;
		
	/// <summary>
	/// Key names are public so other scripts can pass them in. Every method below works on whatever
	/// key it is given.
	/// </summary>
	public static string[] KeyPrefsModifKart = { "modifkart1", "modifkart2", "modifkart3", "modifkart4", "modifkart5" };
	public static string KeyPrefsScore = "score";
	public static string KeyPrefsMissions = "mission";
	public static string KeyPrefsBuyKart = "buykart";
	public static string KeyPrefsBuyMission = "buymission";	
	public static string KeyPrefsSelectMissions = "menuSelectLevels";	
	public static string KeyPrefsSelectMissions_free = "menuSelectLevels_free";
	public static string KeyPrefsMainMenu = "menu";
	public static string KeyPrefsNextLevel = "next_level_";
	public static string KeyPrefsSelectTask = "selecttask";
	public static string KeyPrefsSelectSlide = "indexSlide";
	public static string KeyPrefsSelectTrack = "selectTrack";	
	public static string KeyPrefsComplTasks = "compltasks";	
	public static string KeyPrefsMyLevel = "mylevel";
	public static string KeyPrefsProgressToLevel = "progresstolevel";
	public static string[] KeyPrefsSelectTrackTask = { "slide1","slide2","slide3" } ;	
	public static string KeyPrefsBuyEngineKart = "enginekart";	
	public static string KeyPrefsBuyBoost = "boostkart";
	public static string KeyPrefsBuyMass = "masskart";
	public static string KeyPrefsDailyBonus = "dailybonus";
	public static string KeyPrefsFirstLaunch = "firstrun";
	public static string KeyPrefsSettingControl = "setcontrolgame";
	
	
	/// <summary>
	/// Appended after each purchased kart by SaveBuyKart, and required to be present by
	/// GetNumberBuyKart.
	/// </summary>
	private const string PARSE_SYMBOLE = "=";
	/// <summary>
	/// Tag pairs delimit sections of one stored string. For example, saving engine "1.5" to an
	/// empty key gives "&lt;engine&gt;1.5&lt;/engine&gt;". Saving boost "2" next gives
	/// "&lt;boost&gt;2&lt;/boost&gt;&lt;engine&gt;1.5&lt;/engine&gt;", because new sections are
	/// prepended.
	/// </summary>
	private const string PARSE_MODIF_ENGINE_TAG  = "<engine>";
	private const string PARSE_MODIF_BOOST_TAG   = "<boost>";
	private const string PARSE_MODIF_MASS_TAG    = "<mass>";
	private const string PARSE_MODIF_COLOR_TAG    = "<color>";
		
	private const string PARSE_MODIF_ENGINE_TAG_ = "</engine>";
	private const string PARSE_MODIF_BOOST_TAG_  = "</boost>";
	private const string PARSE_MODIF_MASS_TAG_   = "</mass>";
	private const string PARSE_MODIF_COLOR_TAG_   = "</color>";
		
	private const string PARSE_TRACK             = "<track>";
	private const string PARSE_TASK              = "<task>";
	private const string PARSE_TRACK_            = "</track>";
	private const string PARSE_TASK_             = "</task>";

	private const string PARSE_MODIF_ENGINE      = "#";		 
	private const string PARSE_MODIF_BOOST       = "@";		 
	private const string PARSE_MODIF_MASS        = "$";
	private const string PARSE_MODIF_COLOR        = "%";
		
		
	/// <summary>
	/// Set to true by every SaveScore call; nothing in this class resets it.
	/// </summary>
	public static bool isSaveScore = false;

	public static void SaveState(string key_, int value_)
	{					
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}
	public static void SaveTypeControl(string key_, int value_)
	{					
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns 1 when nothing is stored, so SelectControl starts on control type 1.
	/// </summary>
	public static int GetTypeControl(string key_)
	{
		if (PlayerPrefs.HasKey(key_))
		{
			return PlayerPrefs.GetInt(key_);
		}
		return 1;
	}
	
	public static void SaveIndexSlide(string key_, int value_)
	{							
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}

	public static void SaveFirstLaunch(string key_,int value_)
	{				
		
		
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Only the presence of the key matters, so SaveFirstLaunch with any value makes this return
	/// false from then on.
	/// </summary>
	public static bool isFirstLaunch(string key_)
	{		
		if (PlayerPrefs.HasKey(key_))
		{
			return false ;
		}
		
		return true;                
	}
	
	/// <summary>
	/// Stores the day of the year on which the bonus was paid. It pays 150 when no day is stored or
	/// the stored day differs from today, then stores today. For example, stored 40 and today 41
	/// returns 150 and stores 41; a second call on day 41 returns 0.
	/// </summary>
	public static int GetDailyBonus_day(string key_)
	{
		int money = 0;
		if (PlayerPrefs.HasKey(key_))
		{                        
            if (DateTime.Now.DayOfYear != LoadIntValue(key_))
			{                
				money += 150;
				PlayerPrefs.SetInt(key_,DateTime.Now.DayOfYear);
				PlayerPrefs.Save();
			}
			else
			{
				money = 0;
			}
							
		}
		else
		{						
			money += 150;
			PlayerPrefs.SetInt(key_,DateTime.Now.DayOfYear);
			PlayerPrefs.Save();						
		}

		return money;
	}
	
	/// <summary>
	/// Adds to the stored total instead of overwriting it, then caps the result. For example,
	/// stored 9900 plus 200 gives 10100, which is saved as 9999.
	/// </summary>
	public static void SaveScore(string key_, int value_)
	{		
		int tempScore = 0;
        if (PlayerPrefs.HasKey(key_))
        {
            tempScore = PlayerPrefs.GetInt(key_) + value_;
        }
        else
        {
            tempScore = value_;
        }

        if (tempScore > MAX_SCORE)
        {
            tempScore = MAX_SCORE;
        }

        PlayerPrefs.SetInt(key_, tempScore);
        PlayerPrefs.Save();
		isSaveScore = true;
	}	
	
	public static void SaveProgressLevel(string key_, float value_)
	{				
		PlayerPrefs.SetFloat(key_, value_);
		PlayerPrefs.Save();		               
	}
	
	/// <summary>
	/// Prepends the new entry, so buying 3 and then 5 stores "3=" and then "5=3=".
	/// </summary>
	public static void SaveBuyKart(string key_, string value_)
	{   
        if (PlayerPrefs.HasKey(key_))
		{
			string src = PlayerPrefs.GetString(key_);
			PlayerPrefs.SetString(key_, value_ + PARSE_SYMBOLE + src);
		}
		else
		{
			PlayerPrefs.SetString(key_, value_ + PARSE_SYMBOLE);
		}				
		PlayerPrefs.Save();
     }
	
	/// <summary>
	/// Returns -1 when the key is missing. It returns mabeNumber when the stored list has a "=" and
	/// contains the number's text, and 0 otherwise. For example, "5=3=" with 3 returns 3.
	/// </summary>
	public static int GetNumberBuyKart(string key_, int mabeNumber)
	{
		int alreadyBuyKart = 0;
		
		if (PlayerPrefs.HasKey(key_))
		{
			string allBuyKarts = PlayerPrefs.GetString(key_);
			
			if (allBuyKarts.Contains(PARSE_SYMBOLE) && allBuyKarts.Contains(mabeNumber.ToString()))
			{
				alreadyBuyKart = mabeNumber;
			}
		}
		else
		{
			alreadyBuyKart = -1;
		}
		
		return alreadyBuyKart;
	}
		
	/// <summary>
	/// Uses the first &lt;track&gt; and the first &lt;/track&gt;, so the record should hold one
	/// track section at most.
	/// </summary>
	public static void SavePositionInSelectTrack(string key_, string value_)
	{			
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_TRACK))
			{
				// a is the index just past the opening tag and b is the index of the closing tag.
				// For "<track>2</track>", a=7 and b=8, so Remove takes out the one character "2"
				// and Insert puts value_ in its place.
				int a = src.IndexOf(PARSE_TRACK) + PARSE_TRACK.Length;
				int b = src.IndexOf(PARSE_TRACK_);
				src = src.Remove(a, b - a);
				src = src.Insert(a, value_);
			}
			else
			{
                // Prepending keeps any other sections already stored under the same key.
                src = PARSE_TRACK + value_ + PARSE_TRACK_ + src;
			}
			
			PlayerPrefs.SetString(key_, src);					
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString(key_, PARSE_TRACK + value_ + PARSE_TRACK_);					
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Same replace-or-prepend scheme as SavePositionInSelectTrack, using the task tags.
	/// </summary>
	public static void SavePositionInSelectTask(string key_, string value_)
	{	
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_TASK))
			{
				int a = src.IndexOf(PARSE_TASK) + PARSE_TASK.Length;
				int b = src.IndexOf(PARSE_TASK_);
				src = src.Remove(a, b - a);
				src = src.Insert(a, value_);
			}
			else
			{
                src = PARSE_TASK + value_ + PARSE_TASK_ + src;
			}
			
			PlayerPrefs.SetString(key_, src);					
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString(key_, PARSE_TASK + value_ + PARSE_TASK_);					
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Same replace-or-prepend scheme, applied to the engine section; other sections in the string
	/// are left untouched.
	/// </summary>
	public static void SaveModificationKart_engine(string key_, string value_)
	{
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_ENGINE_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_ENGINE_TAG) + PARSE_MODIF_ENGINE_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_ENGINE_TAG_);
				src = src.Remove(a, b - a);
				src = src.Insert(a, value_);
			}
			else
			{
				src = PARSE_MODIF_ENGINE_TAG + value_ + PARSE_MODIF_ENGINE_TAG_ + src;			
			}
			
			PlayerPrefs.SetString(key_, src);					
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString(key_, PARSE_MODIF_ENGINE_TAG + value_ + PARSE_MODIF_ENGINE_TAG_);					
			PlayerPrefs.Save();
		}
	}
	
	public static void SaveModificationKart_boost(string key_, string value_)
	{
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_BOOST_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_BOOST_TAG) + PARSE_MODIF_BOOST_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_BOOST_TAG_);
				src = src.Remove(a, b - a);
				src = src.Insert(a, value_);
			}
			else
			{
				src = PARSE_MODIF_BOOST_TAG + value_ + PARSE_MODIF_BOOST_TAG_ + src;
			}
			
			PlayerPrefs.SetString(key_, src);					
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString(key_, PARSE_MODIF_BOOST_TAG + value_ + PARSE_MODIF_BOOST_TAG_);					
			PlayerPrefs.Save();
		}
	}
	
	public static void SaveModificationKart_mass(string key_, string value_)
	{						
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_MASS_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_MASS_TAG) + PARSE_MODIF_MASS_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_MASS_TAG_);
				src = src.Remove(a, b - a);
				src = src.Insert(a, value_);
			}
			else
			{
                src = PARSE_MODIF_MASS_TAG + value_ + PARSE_MODIF_MASS_TAG_ + src;
			}
			
			PlayerPrefs.SetString(key_, src);					
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString(key_, PARSE_MODIF_MASS_TAG + value_ + PARSE_MODIF_MASS_TAG_);					
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Same scheme for the colour section; the colour is stored as raw text and is not parsed.
	/// </summary>
	public static void SaveColorKart(string key_, string color_)
	{						
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_COLOR_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_COLOR_TAG) + PARSE_MODIF_COLOR_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_COLOR_TAG_);
				src = src.Remove(a, b - a);
				src = src.Insert(a, color_);
			}
			else
			{
                src = PARSE_MODIF_COLOR_TAG + color_ + PARSE_MODIF_COLOR_TAG_ + src;
			}
			
			PlayerPrefs.SetString(key_, src);					
			PlayerPrefs.Save();
		}
		else
		{
			PlayerPrefs.SetString(key_, PARSE_MODIF_COLOR_TAG + color_ + PARSE_MODIF_COLOR_TAG_);					
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Returns an empty string when the key or the colour section is missing.
	/// </summary>
	public static string _GetColorKart(string key_)
	{						
		string result = string.Empty;
		
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_COLOR_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_COLOR_TAG) + PARSE_MODIF_COLOR_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_COLOR_TAG_);
				result = src.Substring(a, b - a);
			}			
		}
		
		return result;
	}
						
		
	public static void SaveSelectTrack(string key_, int value_)
	{                		                                            
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}
	
	public static void SaveSelectTask(string key_, int value_)
	{                		                                            
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}
			
	/// <summary>
	/// Clamps only from above, so 12 is saved as 10 while lower values are saved as given.
	/// </summary>
	public static void SaveMyLevel(string key_, int level_)
	{            
		if (level_ >= MAX_LEVEL)
		{
			level_ = MAX_LEVEL;
		}

        PlayerPrefs.SetInt(key_, level_);
        PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Overwrites instead of adding, so the MAX_SCORE cap in SaveScore does not apply here.
	/// </summary>
	public static void SaveScoreBeforeBuy(string key_, int value_)
	{		        
		PlayerPrefs.SetInt(key_, value_);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Returns 0 when the key or the section is missing. int.Parse throws if the section text is
	/// not an integer.
	/// </summary>
	public static int GetIdxTrack(string key_)
	{		
		int result = 0;
		 
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_TRACK))
			{
				int a = src.IndexOf(PARSE_TRACK) + PARSE_TRACK.Length;
				int b = src.IndexOf(PARSE_TRACK_);
				string value = src.Substring(a, b - a);
				result = int.Parse(value);
			}			
		}
		
		return result; 
	}
	
	public static int GetIdxTask(string key_)
	{				
		int result = 0;
		 
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_TASK))
			{
				int a = src.IndexOf(PARSE_TASK) + PARSE_TASK.Length;
				int b = src.IndexOf(PARSE_TASK_);
				string value = src.Substring(a, b - a);
				result = int.Parse(value);
			}			
		}
		
		return result; 
	}
	
	/// <summary>
	/// -1 means no engine section is stored. float.Parse uses the current culture, so the stored
	/// text has to match its number format.
	/// </summary>
	public static float GetModifEngine(string key_)
	{		
		float result = -1;
		 
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_ENGINE_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_ENGINE_TAG) + PARSE_MODIF_ENGINE_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_ENGINE_TAG_);
				string value = src.Substring(a, b - a);
				result = float.Parse(value);
			}			
		}
		
		return result; 
	}
	
	public static float GetModifBoost(string key_)
	{		
		float result = -1;
		 
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_BOOST_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_BOOST_TAG) + PARSE_MODIF_BOOST_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_BOOST_TAG_);
				string value = src.Substring(a, b - a);
				result = float.Parse(value);
			}			
		}
		
		return result; 
	}
	
	public static float GetModifMass(string key_)
	{		
		float result = -1;
		 
		if (PlayerPrefs.HasKey(key_))
		{						
			string src = PlayerPrefs.GetString(key_);
						
			if (src.Contains(PARSE_MODIF_MASS_TAG))
			{
				int a = src.IndexOf(PARSE_MODIF_MASS_TAG) + PARSE_MODIF_MASS_TAG.Length;
				int b = src.IndexOf(PARSE_MODIF_MASS_TAG_);
				string value = src.Substring(a, b - a);
				result = float.Parse(value);
			}			
		}
		
		return result; 
	}
	
	/// <summary>
	/// Defaults to level 1 when nothing is stored.
	/// </summary>
	public static int GetMyLevel(string key_)
	{
		if (PlayerPrefs.HasKey(key_))
		{
			return PlayerPrefs.GetInt(key_);		
		}
		return 1;
	}
	
	/// <summary>
	/// Defaults to 0, which StatisticPlayerMenu shows as an empty progress bar.
	/// </summary>
	public static float LoadFloatValue(string key_)
	{
	    if (PlayerPrefs.HasKey(key_))
	    {
			return PlayerPrefs.GetFloat(key_);
	    }
		return 0;
	}
	
	public static int LoadIntValue(string key_)
	{
	    if (PlayerPrefs.HasKey(key_))
	    {
			return PlayerPrefs.GetInt(key_);
	    }
		return 0;
	}
}
