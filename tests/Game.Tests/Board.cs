/*
 * Plays whole games through the Play base and checks the board after each drag. Rows turns the
 * board into one string of five rows of five tiles joined by " / ", starting with row y = 4. Begin
 * splits such a string back into rows for Board, calls Start and issues "wait 4" before any drag.
 * Each case then drags a tile by a pixel offset and matches Rows() against a pattern where
 * "[RYB]\d+" stands for a tile that enters at random. It also checks the texts, PlayerPrefs keys
 * and saved CoverRecord that the moves should leave.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Board rows read and written as "Y1 B2 R3 Y1 B1 / ..." from the top row down.</summary>
    public abstract class BoardPlay : Play
    {
        protected static string Rows()
        {
            // r = 0 reads y = 4 and x runs left to right, so Base's "Y1 B2 Y3 Y3 R1" is row y = 4
            // and Drag(0, 2, ...) moves the B1 that opens the third group.
            return string.Join(" / ", Enumerable.Range(0, 5).Select(r => string.Join(" ", Enumerable.Range(0, 5).Select(x => Tile(x, 4 - r)))));
        }

        /// <summary>
        /// Callers look for quotes in this output: a refusal message shows as "…", and no quote at
        /// all means no message is up.
        /// </summary>
        protected string Titles() { return Do("show UIRoot/TtileTxt", "show UIRoot/TtileTxt1"); }

        /// <summary>
        /// AfterTutorial and Board run before Start so the game starts from that state; taskLevel 1
        /// is the first task.
        /// </summary>
        protected void Begin(string rows, int taskLevel = 1)
        {
            AfterTutorial(taskLevel);
            Board(rows.Split(" / "));
            Start();
            Do("wait 4");
        }
    }

    public class BoardTests : BoardPlay
    {
        // "??" where a random tile enters.
        const string Base = "Y1 B2 Y3 Y3 R1 / Y2 Y2 R2 Y3 B1 / B1 R1 Y1 Y1 R2 / R3 B2 B2 Y2 Y4 / Y3 Y1 R1 B1 Y2";
        const string Task = "UIRoot/NormalRoot/PaneTask(Clone)/";

        [Fact]
        public void Moves_Eat_Merge_Count_And_Save()
        {
            AfterTutorial();
            Board(Base.Split(" / "));
            // CoverRecord entries read x_y_kind_level_n, as the asserts below bear out: 1_2 is the
            // tile at x = 1, y = 2. This edit changes the R1 there from ending in 0 to ending in 3
            // before Start loads it, which the note below ties to 3 gems.
            string record = Path.Combine(Folder, "CoverRecord");
            File.WriteAllText(record, Saved("CoverRecord").Replace("1_2_monster_1_0", "1_2_monster_1_3"));
            Start();
            Do("wait 4");
            Drag(0, 2, 50, 0);   // B1 eats a rare R1: 3 gems
            Drag(1, 1, 50, 0);   // B2 + B2
            // B1 at (0,2) takes R1's place at x = 1 and a new tile enters at x = 0. Then B2 at
            // (1,1) merges into B2 at (2,1), giving B3, while R3 slides to x = 1 and another tile
            // enters at x = 0.
            Assert.Matches("^Y1 B2 Y3 Y3 R1 / Y2 Y2 R2 Y3 B1 / [RYB]\\d+ B1 Y1 Y1 R2 / [RYB]\\d+ R3 B3 Y2 Y4 / Y3 Y1 R1 B1 Y2$", Rows());
            Assert.Equal("3", Text("UIRoot/lsNum"));
            // The eaten red was level 1 and two moves were made, hence 1 and 2.
            Assert.Equal(1, PlayerPrefs.GetInt("DeakRedNowLeve"));
            Assert.Equal(2, PlayerPrefs.GetInt("MaxRound"));
            Assert.Contains("1_1_monster_3_0|1_2_player_1_0", Saved("CoverRecord"));
            Assert.Contains("2_1_player_3_0", Saved("CoverRecord"));
        }

        /// <summary>
        /// Positive dx moves right and positive dy moves up. For (3,3,0,50), the Y3 goes up onto Y3
        /// to make Y4 at (3,4), the column below rises one step, and the new tile enters at y = 0.
        /// A drag off the edge or on a diagonal leaves Base unchanged.
        /// </summary>
        [Theory]
        [InlineData(2, 2, 50, 0, "Y1 B2 Y3 Y3 R1 / Y2 Y2 R2 Y3 B1 / ?? B1 R1 Y2 R2 / R3 B2 B2 Y2 Y4 / Y3 Y1 R1 B1 Y2")]
        [InlineData(1, 3, -50, 0, "Y1 B2 Y3 Y3 R1 / Y3 R2 Y3 B1 ?? / B1 R1 Y1 Y1 R2 / R3 B2 B2 Y2 Y4 / Y3 Y1 R1 B1 Y2")]
        [InlineData(3, 3, 0, 50, "Y1 B2 Y3 Y4 R1 / Y2 Y2 R2 Y1 B1 / B1 R1 Y1 Y2 R2 / R3 B2 B2 B1 Y4 / Y3 Y1 R1 ?? Y2")]
        [InlineData(1, 1, 0, -50, "Y1 ?? Y3 Y3 R1 / Y2 B2 R2 Y3 B1 / B1 Y2 Y1 Y1 R2 / R3 R1 B2 Y2 Y4 / Y3 B2 R1 B1 Y2")]
        [InlineData(0, 2, -50, 0, Base)]   // off the left edge
        [InlineData(2, 2, 40, 40, Base)]   // diagonal
        public void A_Drag_Shifts_Its_Line_And_A_New_Tile_Enters(int x, int y, int dx, int dy, string after)
        {
            Begin(Base);
            Drag(x, y, dx, dy);
            Assert.Matches("^" + after.Replace("??", "[RYB]\\d+") + "$", Rows());
            // Each tile's localPosition must equal its node's worldPos, so every tile has settled
            // into place after the move.
            foreach (ItemData d in global::Grid._grid.gridNodeList)
                Assert.Equal((Vector3)d.worldPos, d.item.transform.localPosition);
            // No quote means no refusal message was shown for these moves.
            Assert.DoesNotContain("\"", Titles());
        }

        [Fact]
        public void A_Blue_Eats_A_Level_Ten_Red_And_Play_Goes_On()
        {
            Begin("B10 R10 Y1 B1 Y2 / B1 R2 Y2 B2 R1 / Y1 B1 R1 Y2 B3 / R1 Y1 B1 R2 Y1 / B2 R1 Y1 B1 R3");
            // B10 eats R10 and a new tile enters at x = 0. The second drag then shows that play
            // still goes on: B2 takes Y2's place at x = 2, R1 slides left, and a new tile enters
            // at x = 4.
            Drag(0, 4, 50, 0);
            Assert.Matches("^[RYB]\\d+ B10 Y1 B1 Y2 / ", Rows());
            Drag(3, 3, -50, 0);  // B2 eats Y2
            Assert.Matches(" / B1 R2 B2 R1 [RYB]\\d+ / ", Rows());
        }

        [Fact]
        public void A_Bubble_That_Faded_Out_Goes_Back_To_The_Pool_Once()
        {
            Begin(Base);
            Drag(0, 2, 50, 0, 5);   // B1 eats R1: the bubble shows, then fades out by itself
            Drag(1, 1, 50, 0);      // B2 + B2
            // Reads the private static pool by reflection. One entry under "Imageqipao(Clone)"
            // means the faded bubble was returned once; two would mean it was returned twice.
            var pool = (System.Collections.IDictionary)typeof(OopPool).GetField("pool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Assert.Single((System.Collections.IList)pool["Imageqipao(Clone)"]);
        }

        [Fact]
        public void Refused_Moves_Show_Their_Message()
        {
            string rows = "Y1 Y1 B2 B1 Y3 / B1 R2 Y2 B2 R1 / Y1 B1 R1 Y2 B3 / R1 Y1 B1 R2 Y1 / B2 R1 Y1 B1 R3";
            // R2 is pushed up; Y2 goes onto B2; B1 goes onto R3; B2 goes onto B1. Each move is
            // refused, and the board must stay equal to rows.
            Begin(rows);
            (int x, int y, int dx, int dy, string message)[] refusals =
            {
                (1, 3, 0, 50, "无法移动红板"),
                (2, 3, 0, 50, "匹配相同级别的黄板"),
                (3, 0, 50, 0, "蓝板级别不够"),
                (2, 4, 50, 0, "匹配相同等级的蓝板"),
            };
            foreach (var r in refusals)
            {
                Drag(r.x, r.y, r.dx, r.dy, 0.5);
                Assert.Contains("\"" + r.message + "\"", Titles());
                Assert.Equal(rows, Rows());
                Do("wait 4");
            }
        }

        [Fact]
        public void Eaten_Yellows_Score_And_Add_To_The_Lifetime_Total()
        {
            Pref("AllScreors", 100);
            Begin("Y1 Y1 B2 B1 Y3 / B1 R2 Y2 B2 R1 / Y1 B1 R1 Y2 B3 / R1 Y1 B1 R2 Y1 / B2 R1 Y1 B1 R3");
            // 9 + 3 = 12 is the score shown. The lifetime total goes from 100 to 112, and the high
            // score becomes 12.
            Drag(3, 3, -50, 0);  // B2 eats Y2: 9
            Drag(0, 3, 0, 50);   // B1 eats Y1: 3
            Assert.Equal("12亿", Text("UIRoot/scrores"));
            Assert.Equal(112, PlayerPrefs.GetInt("AllScreors"));
            Assert.Equal(12, PlayerPrefs.GetInt("HightScreors"));
        }

        [Fact]
        public void A_Second_Start_Draws_The_Saved_Board()
        {
            Begin(Base);
            Drag(2, 2, 50, 0);
            string shown = Rows(), saved = Saved("CoverRecord");
            // A second Start must draw the board from CoverRecord unchanged and leave the record
            // as it was.
            Start();
            Do("wait 4");
            Assert.Equal(shown, Rows());
            Assert.Equal(saved, Saved("CoverRecord"));
        }

        [Fact]
        public void The_Saved_Highest_Red_Is_The_One_Shown()
        {
            // Task level 9 is the value the eight tasks below leave behind; Base's highest red is
            // the R3 at (0,1).
            Begin(Base, 9);
            Assert.Equal("3", Text("UIRoot/NormalRoot/PaneInfo(Clone)/redMaxnum"));
            Assert.Equal(3, PlayerPrefs.GetInt("NowMaxRedLeve"));
        }

        [Fact]
        public void Tasks_Advance_On_Their_Goals_Then_Finish()
        {
            Begin("Y1 Y1 Y1 B2 B2 / B3 Y3 Y1 B3 B3 / B4 B4 R1 Y3 Y3 / B5 R5 Y2 Y4 B4 / R1 R1 Y2 R1 R1");
            string[] titles = { "合并黄板", "合并蓝板", "吃掉黄板", "蓝板进阶", "蓝板再进阶", "击败红板", "黄板进阶", "最后一步" };
            int[][] goals = { new[] { 0, 4, 50 }, new[] { 4, 4, -50 }, new[] { 0, 3, 50 }, new[] { 4, 3, -50 },
                new[] { 0, 2, 50 }, new[] { 0, 1, 50 }, new[] { 4, 2, -50 }, new[] { 4, 1, -50 } };
            // Each goal is a row drag by x, y and dx, waited 3. After goal n, TaskLevel is n + 2,
            // so it is 9 once all eight are done. Eight moves show as Roundnum 8, and the task
            // pane gives way to GameNewFinish.
            for (int n = 0; n < 8; n++)
            {
                Assert.Equal(titles[n], Text(Task + "taskTitle"));
                Drag(goals[n][0], goals[n][1], goals[n][2], 0, 3);
                Assert.Equal(n + 2, PlayerPrefs.GetInt("TaskLevel"));
            }
            string screen = Do("show UIRoot/NormalRoot");
            Assert.Contains("= UIRoot/NormalRoot/GameNewFinish(Clone)/Image/Cancel button", screen);
            Assert.Contains("PaneInfo(Clone)/Roundnum: \"8\"", screen);
            Assert.DoesNotContain("PaneTask(Clone)", screen);
        }
    }
}
