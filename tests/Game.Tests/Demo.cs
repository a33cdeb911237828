/*
 * Starts the game with Start("demo"), presses the demo's GUI buttons by label, and checks the
 * [ads] and [share] lines each Do call returns, plus the icon file left in Folder.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
    public class DemoTests : Play
    {
        [Fact]
        public void The_Demo_Buttons_Reach_The_Ad_And_Share_Kits()
        {
            Start("demo");
            string ad = Do("wait 1", "gui 展示插屏", "wait 1");
            Assert.Contains("[ads] interstitial", ad);
            Assert.Contains("展示成功", ad);
            Assert.Contains("[ads] banner shown", Do("gui 展示Banner", "wait 1"));
            Assert.Contains("[ads] banner closed", Do("gui 隐藏Banner", "wait 1"));
            string shares = Do("gui 打开分享面板", "wait 1", "gui 分享微信", "wait 1", "gui 分享QQ", "wait 1", "gui 分享微博", "wait 1");
            foreach (string kind in new[] { "panel", "WEIXIN", "QQ", "SINA" })
                Assert.Contains("[share] " + kind + " 分享标题", shares);
            // Four shares were made, the panel plus three kinds, so success must appear exactly
            // four times.
            Assert.Equal(4, Regex.Matches(shares, "分享成功").Count);
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Folder, "ShareIcon.jpg")));
        }
    }
}
