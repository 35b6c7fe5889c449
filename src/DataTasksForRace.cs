using System.Collections.Generic;
using UnityEngine;

public class DataTasksForRace : MonoBehaviour 
{
	/// <summary>
	/// Данные о задании
	/// </summary>
	public static List<DataForTasks> ListTasks;

	public struct DataForTasks
	{
		/// <summary>
		/// Добавляется очков в победе
		/// </summary>
		public int BonusScore;
		/// <summary>
		/// Сколько % добавляется опыта за прохождение задания
		/// </summary>
		public float BonusMyLevel;
		/// <summary>
		/// Уровень задания
		/// </summary>
		public int LevelTask;
		/// <summary>
		/// Цена для покупки задания (в ед валюты)
		/// </summary>
		public int CostTaks;
		/// <summary>
		/// Текст задания для отображения
		/// </summary>
		public string DescriptionTask;
		/// <summary>
		/// Сколько подзаданий в суммарном счеване(времени)
		/// </summary>
		public float CountSubtasks;

		/// <summary>
		/// countSubtasks arrives as an int but is stored in a float field.
		/// </summary>
		public DataForTasks (int bonusScore_, float bonusMyLevel_, int level_, int cost_, string description_, int countSubtasks_)
		{
			BonusScore = bonusScore_;
			BonusMyLevel = bonusMyLevel_;
			LevelTask = level_;
			CostTaks = cost_;
			DescriptionTask = description_;
			CountSubtasks = countSubtasks_;
		}
	} 

	void Awake()
	{
		InitTasks ();
	}

	void Start () 
	{	
	
	}
	
	void Update () 
	{	
	
	}

	void InitTasks()
	{
		List<DataForTasks> _ListData = new List<DataForTasks> ();
		//-------------------------------------------
		_ListData.Add(new DataForTasks(50, 0.55f, 1, 0, "пройти трассу за секунд", 830));
		_ListData.Add(new DataForTasks(44, 0.28f, 2, 100, "собрать предметов", 15));
		_ListData.Add(new DataForTasks(61, 0.34f, 4, 300, "больше раз не задевать стенки", 3));
		_ListData.Add(new DataForTasks(69, 0.33f, 6, 500, "сбить ящиков", 12));
		_ListData.Add(new DataForTasks(77, 0.4f, 8, 1100, "нельзя использовать кнопку возврата больше раз", 2));
		_ListData.Add(new DataForTasks(90, 0.45f, 9, 1800, "не выезжать на обочину больше раз", 3));
		//---------------------------------------------
		ListTasks = _ListData;
	}
}
