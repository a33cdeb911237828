/*
 * A Facade subclass whose construction registers LevelsStartCommand under the notification name
 * Reg_LevelsStartCommand.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 游戏的 Facade：注册开始游戏的指令
/// </summary>
public class ApplicationFacde : Facade
{
    public ApplicationFacde(GameObject root)
    {
        RegisterCommand("Reg_LevelsStartCommand", typeof(LevelsStartCommand));
    }
}
