using Xunit;

namespace Game.Tests
{
    public class Smoke : Play
    {
        [Fact]
        public void Tutorial_Opens_On_A_First_Run()
        {
            Start();
            Do("wait 3");
            Assert.Equal("游戏规则很简单", Text(Guide + "/Text"));
        }
    }
}
