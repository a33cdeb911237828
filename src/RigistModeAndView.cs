/*
 * Registers LevelsMediator and LevelDataProxy with the facade; it runs first inside
 * LevelsStartCommand.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
/// <summary>
/// 注册视图
/// </summary>
public class RigistModeAndView : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        //注册事件
     Facade.RegisterMediator(new LevelsMediator());
     Facade.RegisterProxy(new LevelDataProxy());
    }
}
