/*
 * Calls the static file helpers of Function against a fresh folder under the system temp path. The
 * single test is a chain: later steps use what earlier ones wrote, such as log.txt feeding
 * CopyFile and the copied dst tree feeding FindAllSVNFolder and DeleteFolder. Dispose clears
 * read-only flags on every file before the recursive delete, because the test marks files
 * read-only and such files can make Directory.Delete fail.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>The static file helpers of src/Function.cs, called on a temp folder.</summary>
    public class FilesTests : IDisposable
    {
        /// <summary>
        /// The Guid keeps folders apart; xUnit builds a new instance for each test, so each test
        /// gets its own folder.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "files-tests-" + Guid.NewGuid().ToString("N"));

        string P(string path) { return Path.Combine(dir, path); }

        void Write(string path, string text = "x")
        {
            Directory.CreateDirectory(Path.GetDirectoryName(P(path)));
            File.WriteAllText(P(path), text);
        }

        [Fact]
        public void The_File_Helpers_Do_What_Their_Comments_Say()
        {
            Directory.CreateDirectory(dir);
            // Two calls on one name add a line each instead of overwriting: LoadFile gives "one"
            // then "two", and null for a file that is absent.
            Function.CreateFile(dir, "log.txt", "one");
            Function.CreateFile(dir, "log.txt", "two");
            Assert.Equal(new object[] { "one", "two" }, Function.LoadFile(dir, "log.txt").ToArray());
            Assert.Null(Function.LoadFile(dir, "none.txt"));

            Function.CopyFile(P("log.txt"), P("copy.txt"));
            // Copying a missing source creates nothing and does not throw.
            Function.CopyFile(P("none.txt"), P("none2.txt"));
            // Replace drops carriage returns so the check holds whichever line ending the helper
            // writes.
            Assert.Equal("one\ntwo\n", File.ReadAllText(P("copy.txt")).Replace("\r", ""));
            Assert.False(File.Exists(P("none2.txt")));
            // The copy is made read-only first, yet DeleteFile must remove it, and a second call
            // on the missing file must not throw.
            File.SetAttributes(P("copy.txt"), FileAttributes.ReadOnly);
            Function.DeleteFile(P("copy.txt"));
            Function.DeleteFile(P("copy.txt"));
            Assert.False(File.Exists(P("copy.txt")));

            Write("src/a.txt", "a");
            Write("src/sub/b.txt", "b");
            Write("src/sub/.svn/c");
            Write("src/.svn/d");
            // CopyDirectory copies .svn folders along with the rest; FindAllSVNFolder then removes
            // them at every depth and keeps the other files.
            Function.CopyDirectory(P("src"), P("dst"));
            Assert.Equal("b", File.ReadAllText(P("dst/sub/b.txt")));
            Assert.True(File.Exists(P("dst/sub/.svn/c")));
            Function.FindAllSVNFolder(P("dst"));
            Assert.False(Directory.Exists(P("dst/.svn")));
            Assert.False(Directory.Exists(P("dst/sub/.svn")));
            Assert.True(File.Exists(P("dst/sub/b.txt")));
            // a.txt is read-only, yet DeleteFolder must empty dst while keeping the folder itself.
            File.SetAttributes(P("dst/a.txt"), FileAttributes.ReadOnly);
            Function.DeleteFolder(P("dst"));
            Assert.True(Directory.Exists(P("dst")));
            Assert.Empty(Directory.GetFileSystemEntries(P("dst")));
            // A file named tag.svn survives DeleteFolder.
            Write("kept/tag.svn");
            Function.DeleteFolder(P("kept"));
            Assert.True(File.Exists(P("kept/tag.svn")));
            // Only an entry's own name counts, and the entries after a kept one still go.
            Write("svnwork/.svn/e");
            Write("svnwork/sub/.svn/f");
            Write("svnwork/sub/g.txt");
            Write("svnwork/z.txt");
            Function.DeleteFolder(P("svnwork"));
            // The result is that svnwork keeps .svn and sub, and sub keeps only its .svn; g.txt
            // and z.txt are gone.
            Assert.Equal(new[] { ".svn", "sub" }, Directory.GetFileSystemEntries(P("svnwork")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { ".svn" }, Directory.GetFileSystemEntries(P("svnwork/sub")).Select(Path.GetFileName));

            Write("AndroidManifest.xml", "<manifest xmlns:android=\"http://schemas.android.com/apk/res/android\"><application>" +
                "<meta-data android:name=\"CHANNEL\" android:value=\"a\"/><meta-data android:name=\"KEY\" android:value=\"k\"/>" +
                "<meta-data android:name=\"CHANNEL\" android:value=\"b\"/></application></manifest>");
            Function.UpdateXML(P("AndroidManifest.xml"), "CHANNEL", "TapTap");
            string xml = File.ReadAllText(P("AndroidManifest.xml"));
            // Splitting on the new value and subtracting one counts its uses: both CHANNEL entries
            // now hold TapTap, while KEY keeps k.
            Assert.Equal(2, xml.Split("android:value=\"TapTap\"").Length - 1);
            Assert.Contains("android:name=\"KEY\" android:value=\"k\"", xml);
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories)) File.SetAttributes(f, FileAttributes.Normal);
                Directory.Delete(dir, true);
            }
        }
    }
}
