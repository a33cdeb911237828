/*
 * Runs RigistModeAndView before LevelsReStartCommand, so the LevelDataProxy it registers exists
 * when touchControl.StartGame retrieves it.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PureMVC.Core;
/// <summary>
/// 游戏开始宏指令
/// </summary>
public class LevelsStartCommand : MacroCommand
{
    protected override void InitializeMacroCommand()
    {
        //添加子指令
        AddSubCommand(typeof(RigistModeAndView));
        AddSubCommand(typeof(LevelsReStartCommand));
    }
}
