/*
 * Checks the header power button, which turns one red tile into a level-1 yellow tile. Boards are
 * seeded through Board and read back with Tile. Each test presses the button by path, counts tiles
 * over the 5×5 grid with Count, and reads the charge counter shown beside the button.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    /// <summary>The header power (zhenZi): a red tile turned into a level-1 yellow one.</summary>
    public class PowerTests : Play
    {
        const string Power = Main + "/header/zhenZi";
        // Eight red tiles.
        static readonly string[] Reds = { "R1 R1 Y1 B1 R2", "Y1 B1 R1 Y2 B1", "R1 Y1 B1 Y1 R1", "B1 Y1 R2 B1 Y1", "R1 Y1 B1 Y2 Y1" };

        /// <summary>
        /// Walks the 25 cells with x = i / 5 and y = i % 5 (i 7 is cell (1, 2)). Counts tiles of
        /// the given type letter, narrowed to one exact code such as Y1 when tile is given.
        /// </summary>
        static int Count(char type, string tile = null)
        {
            return Enumerable.Range(0, 25).Select(i => Tile(i / 5, i % 5)).Count(t => t[0] == type && (tile == null || t == tile));
        }

        [Fact]
        public void Power_Turns_A_Red_Tile_Into_A_Yellow_One()
        {
            AfterTutorial();
            Board(Reds);
            Start();
            Do("wait 3");
            int yellows = Count('Y', "Y1");
            // Indexes of the red cells before the press, so the final check looks only where a red
            // stood.
            int[] reds = Enumerable.Range(0, 25).Where(i => Tile(i / 5, i % 5)[0] == 'R').ToArray();
            Do("click " + Power, "wait 2");
            Assert.Equal("1", Text(Power + "/Text"));
            Assert.Equal(7, Count('R'));
            Assert.Equal(yellows + 1, Count('Y', "Y1"));
            // Every level-1 yellow, the new one too, shows its art.
            Assert.Equal(yellows + 1, Regex.Matches(Do("show " + Main + "/GridPanle"), "/icon sprite=yellow1").Count);
            // The new tile, in a red's place, has faded in.
            Assert.Single(reds, i => Tile(i / 5, i % 5) == "Y1" && global::Grid._grid.gridNodeList[i / 5, i % 5].item.color.a == 1);
        }

        [Fact]
        public void Two_Charges_A_Game_Refilled_By_An_Ad_Up_To_Six_Uses()
        {
            AfterTutorial();
            Board(Reds);
            Start();
            Do("wait 3", "click " + Power, "wait 2", "click " + Power, "wait 2");
            Assert.Equal("0", Text(Power + "/Text"));
            // With no charge left, a press shows an interstitial ad and refills to 2. The first
            // two uses plus two such rounds make six uses, leaving 8 - 6 = 2 reds.
            for (int uses = 2; uses < 6; uses += 2)
            {
                Assert.Contains("[ads] interstitial", Do("click " + Power, "wait 1"));
                Assert.Equal("2", Text(Power + "/Text"));
                Do("click " + Power, "wait 2", "click " + Power, "wait 2");
            }
            Assert.Equal(2, Count('R'));
            // The seventh press shows no ad, only the used-up notice, and the counter stays at 0.
            Assert.DoesNotContain("[ads] interstitial", Do("click " + Power, "wait 1"));
            Assert.Equal("本局天罚次数已用完！", Text(Notice));
            Assert.Equal("0", Text(Power + "/Text"));

            // A new game (settle now from the tools menu, then Cancel) brings back 2 charges.
            Do("click " + Main + "/header/list", "wait 1", "click UIRoot/PopupRoot/toolV2(Clone)/footor/reStart/Image", "wait 1",
               "click UIRoot/PopupRoot/ReStartGame(Clone)/Image/cloaseButton", "wait 1",
               "click UIRoot/PopupRoot/GameOverSettlement(Clone)/Image/Cancel", "wait 6");
            Assert.Equal("2", Text(Power + "/Text"));
        }

        [Fact]
        public void Power_Without_A_Red_Tile_Shows_A_Message_And_Play_Goes_On()
        {
            AfterTutorial();
            Board("Y1 Y1 B1 Y2 B2", "B1 Y2 Y1 B1 Y1", "Y1 B1 Y2 Y1 B1", "B2 Y1 B1 Y2 Y1", "Y2 B1 Y1 B1 Y2");
            Start();
            Do("wait 3");
            Assert.Contains("暂无诡计！", Do("click " + Power, "wait 0.5", "show"));
            Assert.Equal("2", Text(Power + "/Text"));
            // Swiping the B1 at (1, 0) right afterwards still moves it to (2, 0), so play goes on
            // after the refused power.
            Drag(1, 0, 100, 0);
            Assert.Equal("B1", Tile(2, 0));
            Assert.Equal("Y2", Tile(1, 0));
        }
    }
}
