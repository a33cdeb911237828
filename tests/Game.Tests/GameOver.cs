/*
 * Plays the end of a game on boards with no move left, where the revive page is up after "wait 3".
 * Stones sets ThunderstoneNum before Begin. The tests follow each path of the revive page:
 * lightning at rising prices, the free ad revive, too few stones, and the settlement page, which
 * pays a reward and starts a new board on Cancel.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameOverTests : BoardPlay
    {
        // No move: no equal yellows side by side, no blue; the four reds turn into lone level-1 yellows.
        const string Stuck = "Y2 Y3 Y2 Y3 Y2 / Y4 R1 Y4 R1 Y4 / Y2 Y3 Y2 Y3 Y2 / Y4 R1 Y4 R1 Y4 / Y2 Y3 Y2 Y3 Y2";
        const string Revive = "UIRoot/PopupRoot/GameOverHight(Clone)/Image/";
        const string Settle = "UIRoot/PopupRoot/GameOverSettlement(Clone)/Image/";

        void Stones(int n) { Pref("ThunderstoneNum", n); }

        [Fact]
        public void Idle_Movable_Tiles_Blink_And_No_Move_Opens_The_Revive_Page()
        {
            // Stuck's top row "Y2 Y3 Y2 Y3 Y2" is 14 characters, so Substring(14) starts at " /
            // Y4" and only the top row is replaced.
            Begin("Y1 Y1 Y3 Y2 Y3" + Stuck.Substring(14));   // one move left: Y1 + Y1 on top
            // The movable Y1 at (0,4) is shown three times 0.4 apart, so at least one capture
            // catches it with a color set. The R1 at (1,3) and the Y3 at (2,4) cannot move and
            // must show none.
            string blink = Do("wait 3", "show " + TilePath(0, 4), "wait 0.4", "show " + TilePath(0, 4), "wait 0.4", "show " + TilePath(0, 4));
            string still = Do("show " + TilePath(1, 3), "show " + TilePath(2, 4));
            Assert.Contains(" color=", blink);
            Assert.DoesNotContain(" color=", still);
            Assert.Null(Text(Revive + "cloaseButton/Text"));
            // Y1 onto Y1 leaves Y2 at x = 1 and no move; with no stones set, the page offers to
            // buy them.
            Drag(0, 4, 50, 0, 4);   // the last move
            Assert.Equal("Y2", Tile(1, 4));
            Assert.Equal("购买天罚", Text(Revive + "cloaseButton/Text"));
        }

        [Fact]
        public void Lightning_Turns_Reds_Yellow_For_Ten_Stones()
        {
            // 12 stones pay the price of 10, leaving the 2 checked below. The new top row has no
            // equal pair, so the board is stuck.
            Stones(12);
            Begin("Y2 Y1 Y2 Y3 Y2" + Stuck.Substring(14));
            Do("wait 3");
            Assert.Equal("召唤闪电(-10)", Text(Revive + "cloaseButton/Text"));
            Do("click " + Revive + "cloaseButton", "wait 8");
            Assert.Equal("Y2 Y1 Y2 Y3 Y2 / Y4 Y1 Y4 Y1 Y4 / Y2 Y3 Y2 Y3 Y2 / Y4 Y1 Y4 Y1 Y4 / Y2 Y3 Y2 Y3 Y2", Rows());
            Assert.Equal("2", Text("UIRoot/lsNum"));
            Assert.Equal(1, PlayerPrefs.GetInt("ResurrectionNum"));
            Assert.Null(Text(Revive + "cloaseButton/Text"));
        }

        [Fact]
        public void Revive_Costs_10_15_20_Then_The_Third_Game_Over_Settles()
        {
            Stones(45);
            Begin(Stuck);
            // Each text counts down the revives and shows the next price against the stones held:
            // 45, then 45 − 10 = 35, then 35 − 15 = 20, and 20 − 20 leaves 0. The "\\n" is a
            // backslash and an n in the text, not a line break.
            string[] left = { "剩余次数(3/3)\\n需要10个天罚(您现在有45个)", "剩余次数(2/3)\\n需要15个天罚(您现在有35个)", "剩余次数(1/3)\\n需要20个天罚(您现在有20个)" };
            Do("wait 3");
            foreach (string l in left)
            {
                Assert.Equal(l, Text(Revive + "SurplusLS"));
                Do("click " + Revive + "cloaseButton", "wait 8");
            }
            Assert.Equal("排名:E", Text(Settle + "Text"));
            Assert.Null(Text(Revive + "SurplusLS"));
            Assert.Equal(0, PlayerPrefs.GetInt("ThunderstoneNum"));
        }

        [Fact]
        public void After_The_Ad_Revive_And_Two_Paid_Ones_No_Lightning_Is_Offered()
        {
            // The ad revive uses the first of the three, so the paid ones cost 15 and 20: 55 − 15
            // − 20 = 20, the count shown.
            Stones(55);
            Begin(Stuck);
            Do("wait 3", "click " + Revive + "lookCM", "wait 8");
            Do("click " + Revive + "cloaseButton", "wait 8", "click " + Revive + "cloaseButton", "wait 8");
            Assert.Equal("剩余次数(0/3)\\n需要20个天罚(您现在有20个)", Text(Revive + "SurplusLS"));
            Assert.Null(Text(Revive + "cloaseButton/Text"));
            // With 0/3 left, only Cancel is offered, even though 20 stones would cover the price.
            Assert.Contains("= " + Revive + "Cancel button", Do("show " + Revive + "Cancel"));
        }

        [Fact]
        public void In_English_The_Lightning_Button_Revives()
        {
            Stones(12);
            Begin(Stuck);
            // Set before the wait, so the page that opens during it carries English text; its
            // button must still revive.
            Language.LanguageService.Instance.Language = new Language.LanguageInfo("English");
            Do("wait 3");
            Assert.Equal("Summon Lightning (-10)", Text(Revive + "cloaseButton/Text"));
            Do("click " + Revive + "cloaseButton", "wait 8");
            Assert.Equal(1, PlayerPrefs.GetInt("ResurrectionNum"));
            Assert.Equal("2", Text("UIRoot/lsNum"));
        }

        [Fact]
        public void Too_Few_Stones_Open_The_Tools_Shop()
        {
            // 9 is one short of the 10-stone price, so the button opens the tools shop instead of
            // reviving.
            Stones(9);
            Begin(Stuck);
            Do("wait 3");
            Assert.Equal("如您要使用闪电，需要10个天罚。", Text(Revive + "SurplusLS"));
            Do("click " + Revive + "cloaseButton", "wait 1");
            Assert.Contains("toolV2(Clone)/Close button", Do("show UIRoot/PopupRoot"));
        }

        [Fact]
        public void Settlement_Shows_Rank_And_Reward_And_Cancel_Starts_A_New_Board()
        {
            // A score of 1600 ranks B+ and pays 3 stones, taking lsNum from 0 to 3.
            Pref("Screors", 1600);
            Begin(Stuck);
            Do("wait 3", "click " + Revive + "Cancel", "wait 1");
            Assert.Equal("1600", Text(Settle + "Scores"));
            Assert.Equal("排名:B+", Text(Settle + "Text"));
            Assert.Equal("奖赏:您获得3个天罚!", Text(Settle + "Text (1)"));
            Assert.Equal("3", Text("UIRoot/lsNum"));
            Do("page GameOverSettlementForm");   // shown again, as the third game over does: after its ad and 2 s later
            // Showing the page again for the same game pays nothing more.
            Assert.Equal("3", Text("UIRoot/lsNum"));
            string page = Do("show UIRoot/PopupRoot");
            Assert.Single(new[] { "givePF", "fengxiang", "seeCM" }, o => page.Contains("Image/" + o + " button"));
            Do("click " + Settle + "Cancel", "wait 6");
            Assert.Null(Text(Settle + "Scores"));
            Assert.NotEqual(Stuck, Rows());
            // Splitting on '|' gives 25 entries, the 5 × 5 tiles of the new board.
            Assert.Equal(25, Saved("CoverRecord").Split('|').Length);
            Assert.Equal("0亿", Text("UIRoot/scrores"));
            Assert.Equal(0, PlayerPrefs.GetInt("Screors"));
            // The next game's settlement pays its own reward.
            ((LevelDataProxy)PureMVC.Patterns.Facade.Instance.RetrieveProxy("LevelDataProxy"))._data.Screors = 600;
            Do("page GameOverSettlementForm");
            Assert.Equal("4", Text("UIRoot/lsNum"));
        }
    }
}
