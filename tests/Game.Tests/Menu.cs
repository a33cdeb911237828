/*
 * Drives the header menu, the keys and the shop through Play commands, then reads results from
 * shown texts, command output and the saved prefs file. Prefs splits PlayerPrefs.txt into lines of
 * type, tab, key, tab, value, which the asserts match whole. OpenShop stores today's NowTime code
 * before Start so the daily counters a test sets survive the start. It then opens the header list
 * and the shop panel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The header's menus, the keys, the daily limits and the resume ad.</summary>
    public class MenuTests : Play
    {
        const string Tools = Pop + "toolV2(Clone)";
        const string Shop = Tools + "/Panel/Panel/Shopping/scrollView/content/";
        const string Timing = "UIRoot/NormalRoot/timeControl(Clone)";
        const string Ad = "[ads] interstitial";

        /// <summary>
        /// TrimEnd drops a trailing carriage return so whole-line matches hold for either line
        /// ending.
        /// </summary>
        string[] Prefs() { return Saved("PlayerPrefs.txt").Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); }

        void OpenShop()
        {
            // Year × 1000 + day of year is the code a start stores for today, as the new-day test
            // asserts; day 45 of year Y gives Y × 1000 + 45. Matching it means Start sees no new
            // day and keeps the counters.
            Pref("NowTime", DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear);
            Start();
            Do("wait 3", "click " + Main + "/header/list", "wait 1", "click " + Tools + "/Panel", "wait 0.5");
        }

        [Fact]
        public void Tools_Menu_Shows_Records_Toggles_Music_And_Closes_By_Swipe()
        {
            AfterTutorial();
            Pref("HightScreors", 2600);
            Pref("MaxRound", 600);
            Start();
            PlayerPrefs.SetString("achievementStr", "5");
            Do("wait 3", "click " + Main + "/header/list", "wait 1", "click " + Tools + "/Panel (1)");
            // HightScreors 2600 is listed with rank A+.
            Assert.Equal("2600 排名 A+", Text(Tools + "/Panel (1)/Panel/RankingList/scrollowView/Content/item1/content1"));
            Do("click " + Tools + "/Panel (3)");
            // Opening Panel (3) removes Panel (1)'s list, so its text reads null.
            Assert.Null(Text(Tools + "/Panel (1)/Panel/RankingList/scrollowView/Content/item1/content1"));
            Assert.Equal("级别2", Text(Tools + "/Panel (3)/Panel/dealRed/scrollowView/Content/item5/title"));
            Do("click " + Tools + "/Panel (2)");
            Assert.Contains("itemcg500/ImageIcon color=1,0.92,0.02,1", Do("show " + Tools + "/Panel (2)"));
            // The toggle pauses the playing clip and saves CheckYY as 1.
            Assert.Contains("[audio] pause clip7", Do("click " + Tools + "/footor/setItem2/Toggle", "wait 0.5"));
            Assert.Contains("int\tCheckYY\t1", Prefs());
            // A 50-unit upward drag on the up handle closes the whole menu.
            Do("drag " + Tools + "/up 0 50", "wait 1");
            Assert.DoesNotContain("toolV2", Do("show UIRoot/PopupRoot"));
        }

        [Fact]
        public void Header_Extras_Banner_And_Timing_Editor_Refusing_A_Non_Number()
        {
            AfterTutorial();
            Start();
            Do("wait 3");
            Assert.Contains("[ads] banner shown", Do("click " + Main + "/header/list2", "wait 1"));
            Assert.Contains("[ads] banner closed", Do("click " + Main + "/header/list3", "wait 1"));
            // ProjectConsts values are static and outlive this test, so the finally block puts
            // back 1.4 and 0.05 whatever fails.
            try
            {
                Do("click " + Main + "/header/xiugai", "wait 1");
                Assert.Equal("1.4", Text(Timing + "/scaleBasemain/scaleBase"));
                // A valid value, 0.1, is saved and shown when the page opens again.
                Do("type " + Timing + "/stopTimemain/stopTime = 0.1", "click " + Timing + "/Button", "wait 1");
                Do("click " + Main + "/header/xiugai", "wait 1");
                Assert.Equal("0.1", Text(Timing + "/stopTimemain/stopTime"));
                // Refused as written: float.Parse throws (Unity logs it), the page stays open, nothing is saved.
                Do("type " + Timing + "/scaleBasemain/scaleBase = abc", "click " + Timing + "/Button", "wait 1");
                Assert.IsType<FormatException>(Assert.Single(Player.Exceptions));
                Player.Exceptions.Clear();
                Assert.Equal("abc", Text(Timing + "/scaleBasemain/scaleBase"));
                // Reopening the page shows the saved 1.4, so "abc" was never stored.
                Do("page timeControlForm");
                Assert.Equal("1.4", Text(Timing + "/scaleBasemain/scaleBase"));
            }
            finally
            {
                ProjectConsts.scaleBase = 1.4f;
                ProjectConsts.stopTime = 0.05f;
            }
        }

        [Fact]
        public void Escape_Asks_Then_Quits_Saving_The_Board()
        {
            AfterTutorial();
            Board("Y1 Y1 B1 Y2 B2", "B1 Y2 Y1 B1 Y1", "Y1 B1 Y2 Y1 B1", "B2 Y1 B1 Y2 Y1", "Y2 B1 Y1 B1 Y2");
            Start();
            Do("wait 3", "key Escape", "wait 1", "click " + Pop + "QuitComit(Clone)/Image/Cancel", "wait 1");
            Assert.DoesNotContain("QuitComit", Do("show UIRoot/PopupRoot"));
            string board = Saved("CoverRecord");
            // The record is deleted so the quit must write it anew; equal contents show the board
            // was saved on quit.
            File.Delete(Path.Combine(Folder, "CoverRecord"));
            Do("key Escape", "wait 1", "click " + Pop + "QuitComit(Clone)/Image/cloaseButton");
            Assert.Equal(board, Saved("CoverRecord"));
            // After quitting, a further command is refused and Command returns false.
            Assert.False(Player.Command("wait 1"));
        }

        [Fact]
        public void Key_W_Opens_The_Revive_Page_And_Key_Q_Deletes_All_Prefs()
        {
            AfterTutorial();
            Start();
            Do("wait 3", "key W", "wait 1");
            Assert.Equal("如您要使用闪电，需要10个天罚。", Text(Pop + "GameOverHight(Clone)/Image/SurplusLS"));
            Do("key Q", "wait 1");
            // Key Q leaves PlayerPrefs.txt with nothing but whitespace.
            Assert.Equal("", Saved("PlayerPrefs.txt").Trim());
        }

        [Fact]
        public void A_New_Day_Resets_The_Daily_Counts()
        {
            AfterTutorial();
            // Day % 28 + 1 lies between 1 and 28, never a Year × 1000 + day code. Start therefore
            // sees a new day, zeroes the three counters and stores today's code.
            Pref("NowTime", DateTime.Now.Day % 28 + 1);
            Pref("SeeCMCount", 10);
            Pref("FXCount", 4);
            Pref("PLCount", 3);
            Start();
            string[] prefs = Prefs();
            foreach (string key in new[] { "SeeCMCount", "FXCount", "PLCount" }) Assert.Contains("int\t" + key + "\t0", prefs);
            Assert.Contains("int\tNowTime\t" + (DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear), prefs);
        }

        [Fact]
        public void Resume_Shows_An_Ad_Except_Once_After_A_Share()
        {
            AfterTutorial();
            OpenShop();
            // item2 is the share reward: one resume after it skips the ad, and the next resume
            // shows it again.
            Assert.Contains(Ad, Do("pause", "resume", "wait 1"));
            Do("click " + Shop + "item2", "wait 1");
            Assert.DoesNotContain(Ad, Do("pause", "resume", "wait 1"));
            Assert.Contains(Ad, Do("pause", "resume", "wait 1"));
        }

        [Fact]
        public void Shop_Rewards_Stop_At_Their_Daily_Limits()
        {
            AfterTutorial();
            // Each counter starts one below its limit: 9 of 10 ads, 3 of 4 shares and 2 of 3 for
            // item3. Each item therefore pays once and then shows its limit notice.
            Pref("SeeCMCount", 9);
            Pref("FXCount", 3);
            Pref("PLCount", 2);
            OpenShop();
            Assert.Contains(Ad, Do("click " + Shop + "item1", "wait 1"));
            Assert.Equal("天罚+10", Text(Notice));
            Assert.DoesNotContain(Ad, Do("click " + Shop + "item1", "wait 1"));
            Assert.Equal("您本日查看次数已达上限,请次日再来观看。", Text(Notice));

            Do("click " + Shop + "item2", "wait 1");
            Assert.Equal("天罚+20", Text(Notice));
            Assert.DoesNotContain("[share]", Do("click " + Shop + "item2", "wait 1"));
            Assert.Equal("您本日分享次数已达上限，请次日再来分享。", Text(Notice));

            Do("click " + Shop + "item3", "wait 1");
            // Closing the GameScore page opens a URL and pays the 30.
            Assert.Contains("OpenURL", Do("click " + Pop + "GameScore(Clone)/Image/cloaseButton", "wait 1"));
            Assert.Equal("天罚+30", Text(Notice));
            Do("click " + Shop + "item3", "wait 1");
            Assert.DoesNotContain("GameScore", Do("show UIRoot/PopupRoot"));
            Assert.Equal("您本日评论次数已达上限,请次日再来评论。", Text(Notice));
            // 10 + 20 + 30 = 60 stones, both shown and saved.
            Assert.Equal("60", Text("UIRoot/lsNum"));
            Assert.Contains("int\tThunderstoneNum\t60", Prefs());
        }
    }
}
