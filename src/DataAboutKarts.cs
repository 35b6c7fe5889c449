/*
 * Builds the static Karts list in Awake. It has five entries, each pairing driving stats with a
 * model, price, colour, lock flag, required level and bought flag. Other scripts index Karts by
 * the selected kart number, for example BackDrive in its Start.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// задаем и учимся лупить данные из Утилит
/// Данные имеют стуктуру ListKarts 
/// и генерируются для манипуляции в Awake
/// </summary>
public class DataAboutKarts : MonoBehaviour
{
    public static float MAX_ENGINE = 210;
    public static float MAX_BOOST = 4500;
    public static float MIN_MASS = 80;
    public List<GameObject> ModelKarts;//колекция всех карт
    /// <summary>
    /// The third constructor argument is named mass but is stored as Downforce.
    /// </summary>
    public struct CharacteristicsKart
    {
        public float MaxSpeed;
        public float FullTorqWheels;
        public float Downforce;

        public CharacteristicsKart(float maxSpeed, float fullTorqWheels, float mass)
        {
            this.MaxSpeed = maxSpeed;
            this.FullTorqWheels = fullTorqWheels;
            this.Downforce = mass;
        }
    }
    //Параметры каждой карты, что указываем  
    public struct ListKarts
    {
        public CharacteristicsKart CharacterKar;
        public GameObject ModelKart;
        public int CostKart;
        public Color ColorKart;
        public bool isBlock;
        public int KartLevel;
        public bool isBuy;

        public ListKarts(CharacteristicsKart charKart,
                        GameObject modelKart,
                        int costKart,
                        Color colorKart_, bool isBlock_,
                        int kartLevel_,
                        bool isBuy_)
        {
            this.CharacterKar = charKart;
            this.ModelKart = modelKart;
            this.CostKart = costKart;
            this.ColorKart = colorKart_;
            this.isBlock = isBlock_;
            this.KartLevel = kartLevel_;
            this.isBuy = isBuy_;
        }
    }

    /// <summary>
    /// Null until an instance runs Awake; each later Awake replaces the whole list.
    /// </summary>
    public static List<ListKarts> Karts;//данные каждой карты собираçm в 1 список

	void Awake ()
    {
        InitListKarts();
	}
	
	void Start()
    {

	}

    void Update()
    {
    }

    void InitListKarts()
    {
        List<ListKarts> ListKarts = new List<ListKarts>();

        // ModelKarts needs at least three entries; entries 3 and 4 reuse models 1 and 2 with new
        // stats. Only kart 0 starts bought and at level 0.
        ListKarts.Add(new ListKarts(new CharacteristicsKart (95, 1050, 201), ModelKarts[0], 300, Color.white, true, 0, true));
        ListKarts.Add(new ListKarts(new CharacteristicsKart (105, 1200, 280), ModelKarts[1], 2250,Color.red,     true, 3,false));
        ListKarts.Add(new ListKarts(new CharacteristicsKart (120, 2000, 210), ModelKarts[2], 5800,Color.blue,    true, 6,false));
        ListKarts.Add(new ListKarts(new CharacteristicsKart (140, 2300,240), ModelKarts[1], 7450,Color.red,      true, 8,false));
        ListKarts.Add(new ListKarts(new CharacteristicsKart (180, 3400,100), ModelKarts[2], 9500,Color.blue,     true, 10,false));

        Karts = ListKarts;
    }
}
