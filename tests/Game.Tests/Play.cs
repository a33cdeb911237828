using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs the game scene of example/ on a new data folder, drives it with the player's commands and
    /// reads what it shows and saves. Every test ends by checking that no exception was recorded.
    /// </summary>
    public abstract class Play : IDisposable
    {
        protected const string Main = "UIRoot/NormalRoot/Main(Clone)";
        protected const string Pop = "UIRoot/PopupRoot/";
        protected const string Guide = Pop + "BeginnerGuide(Clone)";
        /// <summary>The text of the notice page (GameTSFrom).</summary>
        protected const string Notice = Pop + "GameTS(Clone)/start/contentStr";
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly TextWriter stdout = Console.Out;
        readonly StringWriter output = new StringWriter();
        readonly List<string> prefs = new List<string>();

        protected Play()
        {
            Directory.CreateDirectory(Folder);
            Console.SetOut(output);
        }

        /// <summary>A PlayerPrefs value as a run before this one left it.</summary>
        protected void Pref(string key, int value) { prefs.Add("int\t" + key + "\t" + value); }

        /// <summary>Past the tutorial, with the dakang notice seen and the given task open.</summary>
        protected void AfterTutorial(int taskLevel = 1)
        {
            Pref("NewYDLevel", 13);
            Pref("dakangShow", 1);
            Pref("isReload", 1);
            Pref("TaskLevel", taskLevel);
            Pref("nowzzCount", 2);
        }

        /// <summary>
        /// A saved board, rows from the top (y 4) down, five tiles a row: a letter for the type
        /// (R red, Y yellow, B blue) and the level, e.g. "Y1 Y1 B2 R1 Y3".
        /// </summary>
        protected void Board(params string[] rows)
        {
            var entries = new List<string>();
            for (int x = 0; x < 5; x++)
                for (int y = 0; y < 5; y++)
                {
                    string tile = rows[4 - y].Split(' ')[x];
                    string type = tile[0] == 'R' ? "monster" : tile[0] == 'Y' ? "Gold" : "player";
                    entries.Add(x + "_" + y + "_" + type + "_" + tile.Substring(1) + "_0");
                }
            File.WriteAllText(Path.Combine(Folder, "CoverRecord"), string.Join("|", entries));
        }

        /// <summary>Loads the scene with the prefs and files set so far and runs its first frame.</summary>
        protected void Start(string scene = "game")
        {
            if (prefs.Count > 0) File.WriteAllLines(Path.Combine(Folder, "PlayerPrefs.txt"), prefs);
            // OopPool's pool is static: a process runs many scenes, Unity's player one.
            ((System.Collections.IDictionary)typeof(OopPool).GetField("pool", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            Player.Reset(Folder);
            Scene.Build(scene);
            Player.Frame();
        }

        /// <summary>Runs the commands; returns what they printed.</summary>
        protected string Do(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (string command in commands) Player.Command(command);
            return output.ToString();
        }

        /// <summary>The text shown at PATH, or null when nothing there shows a text.</summary>
        protected string Text(string path)
        {
            string line = Do("show " + path).Split('\n').FirstOrDefault(l => l.StartsWith("= " + path + ": \""));
            return line == null ? null : line.Substring(line.IndexOf(": \"") + 3).TrimEnd('\r').TrimEnd('"');
        }

        /// <summary>The tile at (x, y) as "R1", "Y2", "B3".</summary>
        protected static string Tile(int x, int y)
        {
            ItemData d = global::Grid._grid.gridNodeList[x, y];
            return "RYB"[(int)d._AIType] + d.Level.ToString();
        }

        /// <summary>The path of the tile at (x, y), with its index among same-named siblings, as `show` prints it.</summary>
        protected static string TilePath(int x, int y)
        {
            Transform t = global::Grid._grid.gridNodeList[x, y].item.transform;
            int i = Enumerable.Range(0, t.parent.childCount).Select(t.parent.GetChild)
                .TakeWhile(c => c != t).Count(c => c.name == t.name && c.gameObject.activeSelf);
            return Main + "/GridPanle/" + t.name + "[" + i + "]";
        }

        /// <summary>Drags the tile at (x, y) by (dx, dy) and lets the move play out.</summary>
        protected string Drag(int x, int y, int dx, int dy, double wait = 2)
        {
            return Do("drag " + TilePath(x, y) + " " + dx + " " + dy, "wait " + wait);
        }

        protected string Saved(string file) { return File.ReadAllText(Path.Combine(Folder, file)); }

        public void Dispose()
        {
            Console.SetOut(stdout);
            Directory.Delete(Folder, true);
            Assert.Empty(Player.Exceptions);
        }
    }
}
