// Stand-in for the Game Center leaderboard kit; scores are printed, not sent.
using System;

public class GameCenterManager
{
    static GameCenterManager instance;

    public static GameCenterManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameCenterManager();
        }
        return instance;
    }

    public void Start()
    {
        Console.WriteLine("[gamecenter] start");
    }

    public void ReportScore(string board, int score)
    {
        Console.WriteLine("[gamecenter] " + board + " " + score);
    }
}
