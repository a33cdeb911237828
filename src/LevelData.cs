/*
 * Groups a Title string and many int values into one [Serializable] object. Every value is a
 * private field reached through a get/set property that neither validates nor links values. Any
 * int is accepted, including negatives, and pairs such as NowYellowLevel and MaxYellowLevel can
 * disagree, so keeping them consistent is up to the code that sets them.
 */
using System;

/// <summary>
/// Which members are saved depends on the serializer: .NET binary serialization writes all private
/// fields, while Unity's serializer and JsonUtility skip private fields lacking [SerializeField]
/// and never write properties.
/// </summary>
[Serializable]
public class LevelData
{
    /// <summary>
    /// These backing fields are what field-based serializers store, so renaming one changes the
    /// saved form, whereas renaming only its property does not.
    /// </summary>
    private int screors;
    private int hightScreors;
    private string title;

    private int maxYellowLevel;
    private int nowYellowLevel;
    private int maxRedLevel;
    private int deakRedMaxLeve;
    private int deakRedNowLeve;


    private int maxGreenLevel;

    private int dealYellowMaxLevel;
    private int dealYellowNowLevel;
    private int dealYellowNowMaxLevel;

    private int findRedMaxLeve;
    private int nowGreenLevel;

    private int nowRound;
    private int maxRound;
    private int nowMaxRedLeve;
    private int nowRedLeve;
    private int taskLevel;

    private int thunderstoneNum;
    private int resurrectionNum;

    private int allScreors;
    private int minScreors;

    /// <summary>
    /// Stored as an int, not a bool; nothing here restricts it to 0 or 1.
    /// </summary>
    private int isPlayCM;
    private int doNowMaxYellowLevel;
    private int doNowMaxGreenLevel;

    /// <summary>
    /// Each property reads or writes the field of the same name with a lower-case first letter,
    /// with no side effects, so getters and setters can be called in any order.
    /// </summary>
    public int Screors
    {
        get { return screors; }
        set { screors = value; }
    }

    public int HightScreors
    {
        get { return hightScreors; }
        set { hightScreors = value; }
    }

    public string Title
    {
        get { return title; }
        set { title = value; }
    }

    public int MaxYellowLevel
    {
        get { return maxYellowLevel; }
        set { maxYellowLevel = value; }
    }

    public int NowYellowLevel
    {
        get { return nowYellowLevel; }
        set { nowYellowLevel = value; }
    }

    public int MaxRedLevel
    {
        get { return maxRedLevel; }
        set { maxRedLevel = value; }
    }

    public int DeakRedMaxLeve
    {
        get { return deakRedMaxLeve; }
        set { deakRedMaxLeve = value; }
    }

    public int DeakRedNowLeve
    {
        get { return deakRedNowLeve; }
        set { deakRedNowLeve = value; }
    }

    public int MaxGreenLevel
    {
        get { return maxGreenLevel; }
        set { maxGreenLevel = value; }
    }

    public int DealYellowMaxLevel
    {
        get { return dealYellowMaxLevel; }
        set { dealYellowMaxLevel = value; }
    }

    public int DealYellowNowLevel
    {
        get { return dealYellowNowLevel; }
        set { dealYellowNowLevel = value; }
    }

    public int FindRedMaxLeve
    {
        get { return findRedMaxLeve; }
        set { findRedMaxLeve = value; }
    }

    public int NowGreenLevel
    {
        get { return nowGreenLevel; }
        set { nowGreenLevel = value; }
    }

    public int NowRound
    {
        get { return nowRound; }
        set { nowRound = value; }
    }

    public int MaxRound
    {
        get { return maxRound; }
        set { maxRound = value; }
    }

    public int NowMaxRedLeve
    {
        get { return nowMaxRedLeve; }
        set { nowMaxRedLeve = value; }
    }

    public int TaskLevel
    {
        get { return taskLevel; }
        set { taskLevel = value; }
    }

    public int ThunderstoneNum
    {
        get { return thunderstoneNum; }
        set { thunderstoneNum = value; }
    }

    public int ResurrectionNum
    {
        get { return resurrectionNum; }
        set { resurrectionNum = value; }
    }

    public int IsPlayCM
    {
        get { return isPlayCM; }
        set { isPlayCM = value; }
    }

    public int AllScreors
    {
        get { return allScreors; }
        set { allScreors = value; }
    }

    /// <summary>
    /// No relation between AllScreors, MinScreors, Screors and HightScreors is enforced here
    /// either.
    /// </summary>
    public int MinScreors
    {
        get { return minScreors; }
        set { minScreors = value; }
    }

    public int DoNowMaxYellowLevel
    {
        get { return doNowMaxYellowLevel; }
        set { doNowMaxYellowLevel = value; }
    }

    public int DoNowMaxGreenLevel
    {
        get { return doNowMaxGreenLevel; }
        set { doNowMaxGreenLevel = value; }
    }

    public int NowRedLeve
    {
        get { return nowRedLeve; }
        set { nowRedLeve = value; }
    }

    public int DealYellowNowMaxLevel
    {
        get { return dealYellowNowMaxLevel; }
        set { dealYellowNowMaxLevel = value; }
    }
}
