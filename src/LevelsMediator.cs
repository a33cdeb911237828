/*
 * Drives the in-game info panel through PureMVC notifications. The constructor finds the score and
 * title-banner widgets under UIRoot, and HandleNotification sends each message to an updater. The
 * saved TaskLevel setting decides which page is open. At 9 the stats page (PaneInfoForm) is shown
 * and its record widgets are looked up; otherwise the task page (PaneTaskForm) is shown with its
 * title and text widgets. Title banners cycle between a free list and an in-use list and are
 * animated with DOTween. The stats updaters only ever raise the best value shown.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using DG.Tweening;
using TinyTeam.UI;
using Language;

/// <summary>
/// 公告栏
/// </summary>
public class LevelsMediator : Mediator
{
    /// <summary>
    /// Passed to the base constructor as this mediator's name; `new` hides the base class constant
    /// of the same name.
    /// </summary>
    public new const string NAME = "LevelsMediator";
    //消费GDP数额
  
    Text ScreorTxt;
    /// <summary>
    /// Its y position is the slot height that title banners are moved to when two are on screen at
    /// once.
    /// </summary>
    Image  positionFixed;

    Text lsNum;
    /// <summary>
    /// The stats-page widgets from here on are assigned only when TaskLevel is 9, so they stay null
    /// otherwise. Every method that writes them checks TaskLevel first.
    /// </summary>
    Text Roundnum;
    Text maxScreorsnum;
    Text redMaxnum;
    Image redIcon;
    Text greenMaxnum;
    Image greenIcon;
    Text yellowMaxnum;
    Image yellowIcon;
    //处理公众
    Text dealMaxRedNum;
    Image dealMaxRedIcon;
    Text dealMaxYellowNum;
    Image dealMaxYellowIcon;
    // 任务
    Text taskTitle;
    Text contentDetail;
    Text lsNumShowInfo;
    Transform PaneInfo; 
    Transform PaneTask; 
    /// <summary>
    /// TtileTxt is created by its field initializer, which runs before this body, so both title
    /// images land in the free pool. HideTaskOrInfo runs last so the page matching the saved
    /// TaskLevel is open, and its widgets are assigned, before any notification arrives.
    /// </summary>
    public LevelsMediator()
            : base(NAME, null)
        {
            GameObject UIroot = GameObject.Find("UIRoot");
            ScreorTxt = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "scrores");
            positionFixed = UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "TtileTxt2");
            TtileTxt.Add(UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "TtileTxt"));
            TtileTxt.Add(UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "TtileTxt1"));
            PaneInfo = UnityHelper.GetTheChildNodeComponetScripts<Transform>(UIroot, "PaneInfo");
            PaneTask = UnityHelper.GetTheChildNodeComponetScripts<Transform>(UIroot, "PaneTask");
            lsNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "lsNum");
            HideTaskOrInfo();
        }
    /// <summary>
    /// PureMVC passes this mediator only the notification names returned here. A name that is not
    /// listed never reaches HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
        {
            IList<string> list = new List<string>();
            // 通知栏Notification
            list.Add("Msg_UpdateInfo");
            list.Add("Msg_UpdateTitle");
            list.Add("Msg_UpdateTask");
            list.Add("Msg_newReLoad");
            list.Add("Msg_HideTaskOrInfo");
            list.Add("Msg_updateTaskOrInfo");
            list.Add("Msg_UpdateNowMaxRedLevel");
            list.Add("Msg_UpdateNowYellowLevel");
            list.Add("Msg_UpdateNowGreenLevel");
            list.Add("Msg_UpdateDeakRedNowLeve");
            list.Add("Msg_DealYellowNowMaxLevel");
            return list;
        }
    public override void HandleNotification(INotification notification)
        {
            // Bodies are LevelData for every case except Msg_UpdateTask, which carries a taskList.
            switch (notification.Name)
            {
                // 通知栏
                case "Msg_UpdateTitle":
                    // When both banner images are already in use, the new title is dropped.
                    if (TtileTxt.Count > 0)
                    {
                        Image temp = TtileTxt[0];
                        // Takes the first free banner out of the pool. It comes back only through
                        // removeUseList, after its slide-back finishes.
                        TtileTxt.Remove(temp);
                        // If this was the last free image while another banner is still showing,
                        // the showing one rises to positionFixed's height and the new one sits 0.8
                        // units lower, so the two stack instead of overlapping.
                        if (TtileTxt.Count == 0 && TtileTxtUse.Count > 0)
                        {
                            TtileTxtUse[0].transform.DOMoveY(positionFixed.transform.position.y, 0.2f);
                            Vector3 position = temp.transform.position;
                            position.y -= 0.8f;
                            temp.transform.position = position;
                        }
                        // Slides the banner 3 units left over 1 second, for example from x 10 to
                        // 7. OnComplete then holds it and slides it back.
                        temp.transform.DOMoveX(temp.transform.position.x - 3, 1).OnComplete(() =>
                        {
                            OnComplete(temp);
                        });
                        temp.transform.Find("str").GetComponent<Text>().text = (notification.Body as LevelData).Title.ToString();
                        TtileTxtUse.Add(temp);
                    }
                    break;
                case "Msg_UpdateInfo":
                //初始分数
                    UpdateInfo(notification.Body as LevelData);
                    break;
                // 更新GDP数额
                case "Msg_UpdateNowMaxRedLevel":
                    UpdateNowMaxRedLevel(notification.Body as LevelData);
                    break;
                // 更新积攒灵石
                case "Msg_UpdateNowYellowLevel":
                    UpdateNowYellowLevel(notification.Body as LevelData);
                    break;
                // 更新完成任务
                case "Msg_UpdateNowGreenLevel":
                    UpdateNowGreenLevel(notification.Body as LevelData);
                    break;
                // 更新处理公众质量
                case "Msg_UpdateDeakRedNowLeve":
                    UpdateDeakRedNowLeve(notification.Body as LevelData);
                    break;
                case "Msg_DealYellowNowMaxLevel":
                    DealYellowNowMaxLevel(notification.Body as LevelData);
                    break;
                // 更新任务
                case "Msg_UpdateTask":
                     // Titles are comma-separated and contents are separated by '!'. The indexes
                     // below read them in the order Chinese, TraditionalChinese, English, Arabic.
                     // For example, the title "A,B,C,D" shows "C" in English.
                     taskList data=(taskList)notification.Body;
                     string title = string.Empty;
                     string content = string.Empty;
                     string[] titles = data.title.Split(',');
                     string[] contents = data.content.Split('!');
                    // With three or more parts the entry is treated as translated and picked by UI
                    // language; a language other than these four leaves title and content empty.
                    // With fewer parts the raw strings are shown unchanged.
                    if (titles.Length > 2)
                    {
                        if (LanguageService.Instance.Language.Name == "Arabic")
                        {
                            title = titles[3];
                            content = contents[3];
                        }
                        else if (LanguageService.Instance.Language.Name == "Chinese")
                        {
                            title = titles[0];
                            content = contents[0];
                        }
                        else if (LanguageService.Instance.Language.Name == "English")
                        {
                            title = titles[2];
                            content = contents[2];
                        }
                        else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
                        {
                            title = titles[1];
                            content = contents[1];
                        }
                    }
                    else
                    {
                         title = data.title;
                         content = data.content;
                    }

                    taskTitle.text = title;
                    contentDetail.text=content;
                     // HideTaskOrInfo and every stats updater read this saved level. A value of 9
                     // switches the panel to the stats page on the next HideTaskOrInfo.
                     PlayerPrefs.SetInt("TaskLevel",data.level);
                  break;
                 case "Msg_newReLoad":
                     newReLoad();
                     break;
                 case "Msg_HideTaskOrInfo":
                     // Switches pages first so the stats widgets are assigned before UpdateInfo
                     // writes to them.
                     HideTaskOrInfo();
                     UpdateInfo(notification.Body as LevelData);
                     break;
                 case "Msg_updateTaskOrInfo":
                     HideTaskOrInfo();
                     break;
               
            }

        }
        /// <summary>
        /// 隐藏当前界面
        /// </summary>
    void HideTaskOrInfo()
    {
        GameObject UIroot = GameObject.Find("UIRoot");
        // PlayerPrefs returns 0 for a key that was never saved, so a fresh install starts on the
        // task page.
        if (PlayerPrefs.GetInt("TaskLevel") == 9)
        {
            // Opens the stats page before searching UIRoot, because the lookups below need its
            // objects in the scene. The task page is closed only if it is registered in allPages.
            TTUIPage.ShowPage<PaneInfoForm>();
            if (TTUIPage.allPages.ContainsKey("PaneTaskForm"))
            {
                TTUIPage.ClosePage<PaneTaskForm>();
            }
            Roundnum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "Roundnum");
            maxScreorsnum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "maxScreorsnum");
            redMaxnum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "redMaxnum");
            greenMaxnum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "greenMaxnum");
            yellowMaxnum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "yellowMaxnum");
            dealMaxRedNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "dealMaxRedNum");
            dealMaxYellowNum = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "dealMaxYellowNum");
            redIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "redIcon");
            greenIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "greenIcon");
            yellowIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "yellowIcon");
            dealMaxRedIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "dealMaxRedIcon");
            dealMaxYellowIcon = UnityHelper.GetTheChildNodeComponetScripts<Image>(UIroot, "dealMaxYellowIcon");
            lsNumShowInfo = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "lsNumShowInfo");
          
        }
        else
        {

            TTUIPage.ShowPage<PaneTaskForm>();
            if (TTUIPage.allPages.ContainsKey("PaneInfoForm"))
            {
                TTUIPage.ClosePage<PaneInfoForm>();
            }
            taskTitle = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "taskTitle");
            contentDetail = UnityHelper.GetTheChildNodeComponetScripts<Text>(UIroot, "contentDetail");

        }
    }

    /// <summary>
    /// A banner image moves from this free list to TtileTxtUse when shown, and back when its
    /// animation ends.
    /// </summary>
    List<Image> TtileTxt = new List<Image>();
    List<Image> TtileTxtUse = new List<Image>();
    /// <summary>
    /// Second half of the banner animation: after a 1.5 second pause the banner slides 3 units
    /// right, back to its start, and then returns to the free pool. If it was placed 0.8 below the
    /// slot, it also rises to positionFixed's height after a 1 second delay.
    /// </summary>
    void OnComplete(Image img)
        {
            img.transform.DOMoveX(img.transform.position.x + 3, 1).SetDelay(1.5f).OnComplete(() =>
                {
                    removeUseList(img);
                });
            if (img.transform.position.y != positionFixed.transform.position.y)
            {
                img.transform.DOMoveY(positionFixed.transform.position.y, 0.2f).SetDelay(1);
            }
        }
    /// <summary>
    /// Appends to the end of the free pool, so this image is picked after any image already
    /// waiting.
    /// </summary>
    public void removeUseList(Image img)
        {
            TtileTxtUse.Remove(img);
            TtileTxt.Add(img);
        }
       /// <summary>
        ///新的一局的刷新
       /// </summary>
    public void  newReLoad()
    {
       
            // Stats counters exist only on the stats page, so they reset only there; the score
            // resets on either page. Writing "0" keeps the record checks able to parse the labels,
            // and any positive value then counts as a new best.
            if(PlayerPrefs.GetInt("TaskLevel")==9)
            {
                redMaxnum.text = "0";
                lsNumShowInfo.text = "0";
                greenMaxnum.text = "0";
                yellowMaxnum.text = "0";
                dealMaxRedNum.text = "0";
                dealMaxYellowNum.text = "0";
            }
            ScreorTxt.text = "0";
    }

    /// <summary>
    /// 分数初始化
    /// </summary>
    /// <param name="data"></param>
    public void UpdateInfo(LevelData data)
    {
        // The thunderstone count label is looked up in the constructor, so it updates on either
        // page.
        lsNum.text = data.ThunderstoneNum.ToString() ;

        // The score is shown with a unit word for the UI language; for example, Screors 12 in
        // Chinese shows "12亿". For any other language the previous text stays.
        if (LanguageService.Instance.Language.Name == "Arabic")
        {
            ScreorTxt.text = data.Screors.ToString() + "تريليون";
        }
        else if (LanguageService.Instance.Language.Name == "Chinese")
        {
            ScreorTxt.text = data.Screors.ToString() + "亿";
        }
        else if (LanguageService.Instance.Language.Name == "English")
        {
            ScreorTxt.text = data.Screors.ToString() + "Billion";
        }
        else if (LanguageService.Instance.Language.Name == "TraditionalChinese")
        {
            ScreorTxt.text = data.Screors.ToString() + "億";
        }
    
        // On the stats page only, this fills the round, high score and record labels and also
        // saves Screors and NowRound to PlayerPrefs.
        if(PlayerPrefs.GetInt("TaskLevel")==9)
        {
            lsNumShowInfo.text = PlayerPrefs.GetInt("ThunderstoneNum").ToString();
            maxScreorsnum.text = data.HightScreors.ToString();
            PlayerPrefs.SetInt("Screors",data.Screors);
            Roundnum.text = data.NowRound.ToString();
            PlayerPrefs.SetInt("NowRound",data.NowRound);
            yellowMaxnum.text = data.NowYellowLevel.ToString();
            CommandSerch._CommandSerch.ChangeIconSimple(yellowIcon, AIType.Gold, data.NowYellowLevel);
            dealMaxRedNum.text = data.DeakRedNowLeve.ToString();
            dealMaxYellowNum.text = data.DealYellowNowMaxLevel.ToString();
        }
    }

    /// <summary>
    /// 更新最高灵石
    /// </summary>
    /// <param name="data"></param>
    //Msg_UpdateNowMaxRedLevel
    public void UpdateNowMaxRedLevel(LevelData data)
    {
        // The displayed label is parsed back as the current best, so it only ever rises. For
        // example, with "4" shown, NowMaxRedLeve 6 sets the label and icon to 6, while 3 leaves
        // both unchanged.
        if (PlayerPrefs.GetInt("TaskLevel") == 9 && data.NowMaxRedLeve > int.Parse(redMaxnum.text))
        {
            redMaxnum.text = data.NowMaxRedLeve.ToString();
            CommandSerch._CommandSerch.ChangeIconSimple(redIcon, AIType.monster, data.NowMaxRedLeve);
        }
    }
    //更新积攒灵石
    public void UpdateNowYellowLevel(LevelData data)
    {
        if (PlayerPrefs.GetInt("TaskLevel") == 9 && data.NowYellowLevel > int.Parse(yellowMaxnum.text))
        {
            yellowMaxnum.text = data.NowYellowLevel.ToString();
            CommandSerch._CommandSerch.ChangeIconSimple(yellowIcon, AIType.Gold, data.NowYellowLevel);
        }
    }
    //更新完成任务
    public void UpdateNowGreenLevel(LevelData data)
    {
        if (PlayerPrefs.GetInt("TaskLevel") == 9 && data.NowGreenLevel > int.Parse(greenMaxnum.text))
        {
            greenMaxnum.text = data.NowGreenLevel.ToString();
            // Unlike the other records, the green best is also saved to PlayerPrefs.
            PlayerPrefs.SetInt("NowGreenLevel", data.NowGreenLevel);
            CommandSerch._CommandSerch.ChangeIconSimple(greenIcon, AIType.player, data.NowGreenLevel);
        }
    }
    //更新处理公众质量
    public void UpdateDeakRedNowLeve(LevelData data)
    {
        // Same record rule as the others, but no icon is updated.
        if (PlayerPrefs.GetInt("TaskLevel") == 9 && data.DeakRedNowLeve > int.Parse(dealMaxRedNum.text))
        {
            dealMaxRedNum.text = data.DeakRedNowLeve.ToString();
        }
    }
    public void DealYellowNowMaxLevel(LevelData data)
    {
        // Compares two LevelData fields instead of the label, and writes the new best back into
        // that object, so the shared data keeps the record too. For example, now 7 with max 5 sets
        // max to 7 and the label to 7.
        if (PlayerPrefs.GetInt("TaskLevel") == 9 &&  data.DealYellowNowLevel > data.DealYellowNowMaxLevel)
        {
            data.DealYellowNowMaxLevel = data.DealYellowNowLevel;
            dealMaxYellowNum.text = data.DealYellowNowMaxLevel.ToString();
        }
    }
}
