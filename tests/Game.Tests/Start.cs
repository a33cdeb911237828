/*
 * Checks three ways the scene starts: a later run draws its saved board, score, counters and
 * current task; a later run with no saved board draws and saves a new one; and a first run walks
 * through the tutorial. The tutorial tests call Step, which swipes one guide tile and compares the
 * NewYDLevel pref with the stage expected after that swipe.
 */
using System;
using System.IO;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : Play
    {
        const string Task = "UIRoot/NormalRoot/PaneTask(Clone)/";

        [Fact]
        public void A_Later_Run_Draws_The_Saved_Board_With_Its_Score_And_Counters()
        {
            AfterTutorial(8);
            // Pref appends, so this line follows AfterTutorial's nowzzCount of 2. The power
            // counter reading 1 below shows the later value is the one used.
            Pref("nowzzCount", 1);
            Pref("Screors", 27);
            Pref("ThunderstoneNum", 12);
            Board("Y1 Y2 B2 R1 Y3", "B1 R2 Y2 B2 R1", "Y1 B1 R1 Y2 B3", "R1 Y1 B1 R2 Y1", "B2 R1 Y1 B1 R4");
            Start();
            string screen = Do("wait 4", "show");
            foreach (string button in new[] { "zhenZi", "xiugai", "list2", "list", "list3" })
                Assert.Contains("= " + Main + "/header/" + button + " button", screen);
            Assert.Null(Text(Guide + "/Text"));
            // Row y 4 is the first string given to Board, and (4, 0) is the last tile of the last
            // string.
            Assert.Equal("Y1 Y2 B2 R1 Y3", string.Join(" ", Enumerable.Range(0, 5).Select(x => Tile(x, 4))));
            Assert.Equal("R4", Tile(4, 0));
            // Screors 27 shows with the 亿 suffix, and ThunderstoneNum 12 shows as the lsNum text.
            Assert.Equal("27亿", Text("UIRoot/scrores"));
            Assert.Equal("12", Text("UIRoot/lsNum"));
            Assert.Equal("1", Text(Main + "/header/zhenZi/Text"));
            // task.txt: line n is task n; the Chinese column shows.
            Assert.Equal(Enumerable.Range(1, 8), TaskControl._TaskControl._taskList.OrderBy(t => t.Key).Select(t => t.Value.level));
            Assert.Equal("最后一步", Text(Task + "taskTitle"));
            Assert.Equal("用4级或更高的蓝板吃掉一块4级黄板", Text(Task + "contentDetail"));
        }

        [Fact]
        public void A_Later_Run_Without_A_Saved_Board_Draws_A_New_One()
        {
            AfterTutorial(2);
            Start();
            Do("wait 4");
            // No CoverRecord was written beforehand, so the 25 entries show the game built and
            // saved a full board itself.
            Assert.Equal(25, Saved("CoverRecord").Split('|').Length);
            Assert.Equal("合并蓝板", Text(Task + "taskTitle"));
            // Every tile has faded in.
            Assert.DoesNotContain(" color=", Do("show " + Main + "/GridPanle"));
        }

        [Fact]
        public void The_Tutorial_Plays_Through_To_The_First_Board()
        {
            Start();
            Do("wait 3");
            Assert.Equal("游戏规则很简单", Text(Guide + "/Text"));
            // Each step waits, swipes one guide tile and expects NewYDLevel one higher, from 1
            // after the first swipe to 6 after the last.
            Step(5, "item2", 300, 0, 1, 7);
            Step(0, "item3", 300, 0, 2, 4);
            Step(0, "item3 (1)", 0, 300, 3, 4);
            Step(0, "item3", 300, 0, 4, 9);
            Step(0, "item3 (2)", 0, 300, 5, 4);
            Step(0, "item3", -300, 0, 6, 1.5);
            Do("wait 1.5");
            // Waiting after the last step leaves NewYDLevel at 13, the same value AfterTutorial
            // seeds for later runs.
            Assert.Equal(13, PlayerPrefs.GetInt("NewYDLevel"));
            Do("wait 1");
            Assert.Null(Text(Guide + "/Text"));
            Assert.Contains("= UIRoot/PopupRoot/dakang(Clone)", Do("wait 3", "show UIRoot/PopupRoot"));
            string init = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "CoverRecordInit.txt")).Trim();
            Assert.Equal(init, Saved("CoverRecord"));
            foreach (string[] f in init.Split('|').Select(e => e.Split('_')))
                Assert.Equal("RYB"[Array.IndexOf(new[] { "monster", "Gold", "player" }, f[2])] + f[3], Tile(int.Parse(f[0]), int.Parse(f[1])));
            Assert.Equal("合并黄板", Text(Task + "taskTitle"));
            Assert.Equal(1, PlayerPrefs.GetInt("TaskLevel"));
        }

        [Fact]
        public void The_Tutorial_Refuses_A_Swipe_The_Wrong_Way()
        {
            Start();
            // A left swipe and then a vertical swipe on the first tile leave the stage at 0, with
            // the tile's counter still 1. Only the right swipe advances it.
            Step(8, "item2", -300, 0, 0, 3);
            Step(0, "item2", 0, 300, 0, 3);
            Assert.Equal("1", Text(Guide + "/item2/num"));
            Step(0, "item2", 300, 0, 1, 7);
            Step(0, "item3", -300, 0, 1, 3);
            Step(0, "item3", 300, 0, 2, 4);
            Step(0, "item3 (1)", 0, -300, 2, 3);
            Step(0, "item3 (1)", 0, 300, 3, 4);
        }

        [Fact]
        public void A_Swipe_While_A_Tile_Spins_In_Leaves_One_Hand_Loop()
        {
            Start();
            // Step 4's tile spins for 0.5 s before its hand loop starts; step 9 starts another.
            Step(7.1, "item2", 300, 0, 1, 6.5);
            Assert.Equal("您的证据", Text(Guide + "/Text"));
            // The tweens that drive the hand, from the DOTween stand-in's list.
            Transform hand = TinyTeam.UI.TTUIPage.allPages["BeginnerGuideForm"].transform.Find("Imagehand");
            // The running tweens are read by reflection from TweenRunner's static tweens list.
            // Each tween's private target field is compared with the hand's Transform and Image,
            // and exactly one tween may match.
            var tweens = (IList)typeof(DG.Tweening.Tween).Assembly.GetType("DG.Tweening.TweenRunner").GetField("tweens", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            FieldInfo target = typeof(DG.Tweening.Tween).GetField("target", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Single(tweens.Cast<object>(), t => target.GetValue(t) == (object)hand || target.GetValue(t) == (object)hand.GetComponent<UnityEngine.UI.Image>());
        }

        /// <summary>Waits, swipes a tutorial tile, waits, and checks the stage reached.</summary>
        void Step(double before, string item, int dx, int dy, int stage, double after)
        {
            Do("wait " + before, "drag " + Guide + "/" + item + " " + dx + " " + dy, "wait " + after);
            Assert.Equal(stage, PlayerPrefs.GetInt("NewYDLevel"));
        }
    }
}
