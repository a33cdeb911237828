/*
 * Holds the project's shared constants: PureMVC notification names, prefab paths under UIPrefab
 * for the UI pages, and tuning values for scale and timing. Each notification constant's value
 * equals its own name, so code sending a literal such as "Msg_UpdateInfo" reaches the same
 * observers as code using the constant.
 */
using UnityEngine;
using UnityEngine.UI;
public class ProjectConsts
{
    //接收启动Bird消息
    public const string Reg_CommandStartBird = "Reg_CommandStartBird";
    //接收结束Bird消息
    
    public const string Reg_CommandEndBird = "Reg_CommandEndBird";

    //改变UI（分数、标题、目标……等播报）
    public const string Msg_ShowUIValue = "Msg_ShowUIValue";

    //修改分数
    public const string Msg_UpdateScreors = "Msg_UpdateScreors";

    /// <summary>
    /// These tuning values are static fields rather than constants, so they can be changed at run
    /// time and every reader sees the new value.
    /// </summary>
    public static float scaleBase = 1.4f;
    public static float scaleAdd = 0.4f;
    public static float scaleBigTime = 0.2f;
    public static float scaleSmallTime = 0.2f;
    public static float stopTime = 0.05f;
    public static float eatRedSmallTime = 0.06f;
    public static float eatRedBigTime = 0.14f;

    //修改标题
    public const string Msg_UpdateTitle = "Msg_UpdateTitle";

    //修改 标题 关卡 剩余
    public const string Msg_UpdateInfo = "Msg_UpdateInfo";

    //修改目标
    public const string Msg_UpdateTask = "Msg_UpdateTask";

    /// <summary>
    /// Sent first by LevelDataProxy.reload, before the run values are cleared.
    /// </summary>
    public const string Msg_newReLoad = "Msg_newReLoad";

    //没有目标时 隐藏标题
    public const string Msg_HideTaskOrInfo = "Msg_HideTaskOrInfo";

    //不隐藏目标 标题 
    public const string Msg_updateTaskOrInfo = "Msg_updateTaskOrInfo";

    /// <summary>
    /// LevelDataProxy sends this name as a string literal, so changing the value here alone would
    /// leave observers listening for a name that is never sent.
    /// </summary>
    public const string Msg_UpdateNowMaxRedLevel = "Msg_UpdateNowMaxRedLevel";

    public const string Msg_UpdateNowYellowLevel = "Msg_UpdateNowYellowLevel";

    public const string Msg_UpdateNowGreenLevel = "Msg_UpdateNowGreenLevel";

    public const string Msg_UpdateDeakRedNowLeve = "Msg_UpdateDeakRedNowLeve";

    /// <summary>
    /// Sent by SetDealNowYellowLevel on every call, whether or not a level rose.
    /// </summary>
    public const string Msg_DealYellowNowMaxLevel = "Msg_DealYellowNowMaxLevel";

    //主UI界面
    public const string uiPathMainForm = "UIPrefab/Main";

    //开始界面
    public const string startPromptFrom = "UIPrefab/startPrompt";

    public const string QuitComitForm = "UIPrefab/QuitComit";

    public const string PaneInfoForm = "UIPrefab/PaneInfo";

    public const string PaneTaskFrom = "UIPrefab/PaneTask";

    public const string dakangForm = "UIPrefab/dakang";

    public const string toolsFrom = "UIPrefab/toolV2";

    public const string ShoppingForm = "UIPrefab/Shopping";

    public const string GameOverHightFrom = "UIPrefab/GameOverHight";

    public const string GameOverLowForm = "UIPrefab/GameOverLow";

    public const string GameOverSettlementForm = "UIPrefab/GameOverSettlement";

    public const string ReStartGameFrom = "UIPrefab/ReStartGame";

    public const string RankingListFrom = "UIPrefab/RankingList";

    public const string achievementFrom = "UIPrefab/achievement";

    public const string GameScoreForm = "UIPrefab/GameScore";

    public const string GameNewFinishFrom = "UIPrefab/GameNewFinish";

    public const string dealRedFrom = "UIPrefab/dealRed";

    public const string ShoppingIOSForm = "UIPrefab/ShoppingIOS";

    public const string GameTSFrom = "UIPrefab/GameTS";

    public const string timeControlForm = "UIPrefab/timeControl";

    public const string FirstJCForm = "";

    public const string BeginnerGuideForm = "UIPrefab/BeginnerGuide";


    public const string uiPathStartUIForm = "UIPrefab/StartUIForm";
}
