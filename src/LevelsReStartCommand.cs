/*
 * Starts play on the scene under UIRoot. TaskControl starts first, then the grid on GridPanle
 * either reloads or starts fresh, and touch input starts last.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PureMVC.Core;
/// <summary>
/// 首次点击游戏开始本体逻辑
/// </summary>
public class LevelsReStartCommand : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        GameObject.Find("UIRoot").GetComponent<TaskControl>().StartGame();
        // An isReload of 0 takes the reloadGame path, and PlayerPrefs.GetInt also returns 0 for a
        // key never saved; any other value starts a fresh grid.
        if (PlayerPrefs.GetInt("isReload") == 0)
            UnityHelper.FindTheChildNode(GameObject.Find("UIRoot"), "GridPanle").GetComponent<Grid>().reloadGame();
        else
        {
            UnityHelper.FindTheChildNode(GameObject.Find("UIRoot"), "GridPanle").GetComponent<Grid>().StartGame();
        }
        UnityHelper.FindTheChildNode(GameObject.Find("UIRoot"), "GridPanle").GetComponent<touchControl>().StartGame();
    }
}
