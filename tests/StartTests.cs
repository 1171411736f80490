using System.Reflection;
using Xunit;
using superNonInfringementBros;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class StartTests
    {
        static object Field(GameLoop game, string name)
        {
            return typeof(GameLoop).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        [Fact]
        public void StartLoadsContentAndLevelOne()
        {
            using (GameLoop game = new GameLoop())
            {
                for (int i = 0; i < 3; i++)
                {
                    game.RunOneFrame();
                }
                Assert.EndsWith(" - Prototype", game.Window.Title);
                Level level = (Level)Field(game, "level");
                Assert.Equal(1024, level.Width);
                Assert.Equal(0, ((HUD)Field(game, "hud")).ScoreInt);
                Assert.Equal(5, ((Hero)Field(game, "hero")).Health);
            }
        }
    }
}
