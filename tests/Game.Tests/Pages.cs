/*
 * Drives the shop, record and start pages: each test calls Later to seed a post-tutorial save and
 * a fixed board, then Start loads the scene. Pages are opened with page commands and pressed with
 * click commands on paths under UIRoot. Results are read back through Text, show output and the
 * PlayerPrefs the game writes, and one test counts a PureMVC notification with a Listener
 * mediator.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PagesTests : Play
    {
        const string Shop = Pop + "Shopping(Clone)/scrollView/content/";
        const string Normal = "UIRoot/NormalRoot/";

        [Fact]
        public void The_Shop_Opens_From_The_Low_Game_Over_Page_And_Pays_Within_Its_Limits()
        {
            Later();
            // NowTime is today's date as year times 1000 plus day of year. It is stored next to
            // counters each set one use below where the test later sees a limit notice: SeeCMCount
            // 9 reaches 10, and PLCount 2 reaches 3.
            Pref("NowTime", DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear);
            Pref("SeeCMCount", 9);
            Pref("PLCount", 2);
            Pref("ThunderstoneNum", 5);
            Start();
            Do("wait 4", "page GameOverLowForm", "click " + Pop + "GameOverLow(Clone)/Image/cloaseButton");
            Do("click " + Shop + "item1", "wait 1");
            // Each paying item adds to the 5 seeded thunderstones: item1 gives 10 (5 to 15), item2
            // gives 20 (to 35) and item3 gives 30 (to 65).
            Assert.Equal(15, PlayerPrefs.GetInt("ThunderstoneNum"));
            Assert.Equal(10, PlayerPrefs.GetInt("SeeCMCount"));
            // The shop closes itself after item1 pays, so it has to be opened again by name before
            // the next press.
            Assert.DoesNotContain("Shopping(Clone)", Do("show " + Pop));
            Do("page ShoppingForm", "click " + Shop + "item1", "wait 1");
            Assert.Equal("您本日查看次数已达上限,请次日再来观看。", Text(Notice));
            Do("click " + Shop + "item2", "wait 1");
            Assert.Equal(35, PlayerPrefs.GetInt("ThunderstoneNum"));
            Assert.Equal(1, PlayerPrefs.GetInt("FXCount"));
            Assert.Equal("天罚+20", Text(Notice));
            Do("click " + Shop + "item2");
            Assert.Equal("您本日分享次数已达上限，请次日再来分享。", Text(Notice));
            Do("click " + Shop + "item3");
            // item3 opens the GameScore popup, and closing that popup prints an OpenURL line
            // before the stones are checked.
            Assert.Contains("OpenURL", Do("click " + Pop + "GameScore(Clone)/Image/cloaseButton", "wait 1"));
            Assert.Equal(65, PlayerPrefs.GetInt("ThunderstoneNum"));
            Do("click " + Shop + "item3");
            Assert.Equal("您本日评论次数已达上限,请次日再来评论。", Text(Notice));
            Assert.Equal(3, PlayerPrefs.GetInt("PLCount"));
            Do("click " + Pop + "Shopping(Clone)/header/closeButton");
            Assert.DoesNotContain("Shopping(Clone)", Do("show " + Pop));
        }

        [Fact]
        public void The_Record_Pages_Fill_From_The_Saved_Records()
        {
            Later();
            Pref("HightScreors", 1300);
            Pref("AllScreors", 12000);
            Pref("MaxRound", 760);
            Start();
            PlayerPrefs.SetString("achievementStr", "0|4|13");
            // achievementStr is written straight to PlayerPrefs after Start, not through the
            // seeded prefs file, and the pages opened below depend on it.
            Do("wait 4", "page RankingListFrom");
            const string Rank = Pop + "RankingList(Clone)/scrollowView/Content/";
            // The ranking rows echo the seeded prefs: HightScreors 1300 in item1 with grade B
            // beside it, AllScreors 12000 in item2, and MaxRound 760 in item4.
            Assert.Equal("1300", Text(Rank + "item1/content1"));
            Assert.Equal("B", Text(Rank + "item1/content3"));
            Assert.Equal("12000", Text(Rank + "item2/content"));
            Assert.Equal("760", Text(Rank + "item4/content"));
            Do("click " + Pop + "RankingList(Clone)/header/closeButton", "page achievementFrom");
            // Reached tiers print their HGImage with a color, the next tier prints a bare item
            // line, and tiers beyond that are not listed at all.
            string won = Do("show " + Pop + "achievement(Clone)");
            foreach (string item in new[] { "cg750", "ZG1250", "ZF10000" })
                Assert.Contains("Content/item" + item + "/ImageIcon/HGImage color=", won);
            foreach (string next in new[] { "cg1000", "ZG1500", "ZF30000" })
                Assert.Contains("Content/item" + next + "\n", won.Replace("\r", ""));
            Assert.DoesNotContain("itemZF50000", won);
            Do("click " + Pop + "achievement(Clone)/header/closeButton", "page dealRedFrom");
            const string Red = Pop + "dealRed(Clone)/scrollowView/Content/";
            // Entries 0, 4 and 13, the values in achievementStr, are joined into one string so
            // their three titles are checked together.
            Assert.Equal("级别1 级别2 级别4", Text(Red + "item0/title") + " " + Text(Red + "item4/title") + " " + Text(Red + "item13/title"));
            Assert.Contains(Red + "item13/ImageIcon sprite=red13", Do("show " + Red + "item13"));
            Do("click " + Pop + "dealRed(Clone)/header/closeButton");
            Assert.Equal("= UIRoot/PopupRoot", Do("show UIRoot/PopupRoot").Trim());
        }

        [Fact]
        public void The_Start_Pages_Lead_To_Play_And_The_Notices_Close()
        {
            Later();
            Start();
            // Counts how often Reg_CommandStartBird is sent while the start page hands over to
            // play.
            var bird = new Listener("Reg_CommandStartBird");
            Facade.Instance.RegisterMediator(bird);
            Do("wait 4", "page StartUIForm");
            Assert.Null(Text(Main + "/header/zhenZi/Text"));
            Do("click " + Normal + "StartUIForm(Clone)/startGame", "click " + Normal + "GameGuideFrom(Clone)/Button");
            string shown = Do("show UIRoot/NormalRoot");
            Assert.Contains(Normal + "GamePlayingForm(Clone)", shown);
            Assert.DoesNotContain("GameGuideFrom(Clone)", shown);
            Assert.Equal(1, bird.Heard);
            Do("page startPromptFrom");
            Assert.Contains(Normal + "GamePlayingForm(Clone)", Do("show UIRoot/NormalRoot"));
            Do("click " + Pop + "startPrompt(Clone)/start/closeButton");
            Assert.DoesNotContain("startPrompt(Clone)", Do("show " + Pop));
            shown = Do("page uitest", "show UIRoot/NormalRoot");
            Assert.Contains(Normal + "testUI(Clone)", shown);
            Assert.DoesNotContain("GamePlayingForm(Clone)", shown);
        }

        void Later()
        {
            AfterTutorial();
            Board("Y1 Y2 B2 R1 Y3", "B1 R2 Y2 B2 R1", "Y1 B1 R1 Y2 B3", "R1 Y1 B1 R2 Y1", "B2 R1 Y1 B1 R4");
        }

        /// <summary>Counts the notifications of one name.</summary>
        class Listener : Mediator
        {
            readonly string name;
            /// <summary>
            /// Raised once per notification; the interest list names only one notification, so
            /// HandleNotification needs no name check.
            /// </summary>
            public int Heard;
            public Listener(string name) : base("Listener", null) { this.name = name; }
            public override IList<string> ListNotificationInterests() { return new List<string> { name }; }
            public override void HandleNotification(INotification notification) { Heard++; }
        }
    }
}
