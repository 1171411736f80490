/*
 * Runs the real GameLoop one frame at a time and reads its private fields by reflection. Play
 * writes level files into a folder and makes that folder the working directory, so LoadLevel loads
 * them. Start then builds the game and runs its first frame. Changing the working directory
 * affects the whole process, so test parallelization is disabled for the assembly. Dispose puts
 * the starting directory back after each test.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
using superNonInfringementBros;
using static Tests.Levels;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs GameLoop itself, frame by frame, under the display: the jobs that live in its update steps.
    /// </summary>
    public class GameLoopTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this holds the directory from before that
        /// test's Play.
        /// </summary>
        readonly string startFolder = Directory.GetCurrentDirectory();

        public void Dispose()
        {
            Directory.SetCurrentDirectory(startFolder);
        }

        static GameLoop Start()
        {
            GameLoop game = new GameLoop();
            // One Update and one Draw for each RunOneFrame.
            game.IsFixedTimeStep = false;
            // Each test gets a game that has already run one frame.
            game.RunOneFrame();
            return game;
        }

        static void Frames(GameLoop game, int count)
        {
            for (int i = 0; i < count; i++)
            {
                game.RunOneFrame();
            }
        }

        // LoadLevel reads the level files from the working directory.
        static void Play(params string[] levels)
        {
            // Every test that calls Play does so before Start, so the files are in place when the
            // level loads; the test without Play loads the starting directory's own level, 1024
            // wide.
            Directory.SetCurrentDirectory(Write(levels));
        }

        static T Field<T>(GameLoop game, string name)
        {
            // A wrong name makes GetField return null and the call throw NullReferenceException; a
            // wrong T throws InvalidCastException.
            return (T)typeof(GameLoop).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        [Fact]
        public void StartOpensLevelOneWithContent()
        {
            using (GameLoop game = Start())
            {
                Frames(game, 2);
                Assert.EndsWith(" - Prototype", game.Window.Title);
                Assert.Equal(1024, Field<Level>(game, "level").Width);
                Assert.Equal(0, Field<HUD>(game, "hud").ScoreInt);
                Assert.Equal(5, Field<Hero>(game, "hero").Health);
            }
        }

        [Fact]
        public void HeroStaysInsideTheLevelAndTheCameraStopsAtItsEnds()
        {
            Play(Level(Tile(0)));
            using (GameLoop game = Start())
            {
                // A hero placed past the right end is clamped to X 1568, that is 1600 - 31 - 1,
                // and the left screen border stops at 800.
                typeof(GameLoop).GetField("hero", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, new Hero(1700, 100));
                Frames(game, 1);
                Assert.Equal(1600 - 31 - 1, Field<Hero>(game, "hero").X);
                Assert.Equal(800, Field<int>(game, "leftScreenBorder"));
                // At the other end, X -40 is clamped to 0 and the border to 0.
                typeof(GameLoop).GetField("hero", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(game, new Hero(-40, 100));
                Frames(game, 1);
                Assert.Equal(0, Field<Hero>(game, "hero").X);
                Assert.Equal(0, Field<int>(game, "leftScreenBorder"));
            }
        }

        [Fact]
        public void SpikesCostOneHealthThenImmunity()
        {
            Play(Level(Tile(0, damage: 1)));
            using (GameLoop game = Start())
            {
                // Two frames on a tile with damage 1 leave 4 of 5 health and immunity on.
                Frames(game, 2);
                Hero hero = Field<Hero>(game, "hero");
                Assert.Equal(4, hero.Health);
                Assert.True(hero.Invulnerable);
            }
        }

        [Fact]
        public void FallingThroughANonCollidableElementReloadsTheLevelKeepingTheScore()
        {
            Play(Level(Tile(0, collidable: false), powerUps: PowerUp(0)));
            using (GameLoop game = Start())
            {
                Hero firstHero = Field<Hero>(game, "hero");
                // A reload shows as a new Hero object; the cap of 100 frames ends the wait if none
                // comes, and NotSame then fails.
                for (int i = 0; i < 100 && Field<Hero>(game, "hero") == firstHero; i++)
                {
                    Frames(game, 1);
                }
                Assert.NotSame(firstHero, Field<Hero>(game, "hero"));
                Frames(game, 1);
                // 50 from the first life, kept, and 50 from the health pack of the reloaded level.
                Assert.Equal(100, Field<HUD>(game, "hud").ScoreInt);
                // The reloaded hero is back near the start height instead of still falling.
                Assert.True(Field<Hero>(game, "hero").Y < 483);
            }
        }

        [Fact]
        public void LandingOnAnEnemyKillsItAndEnemiesOffScreenSleep()
        {
            // The hero falls from Y 300 onto the enemy at X 32: the stomp adds 500 and costs no
            // health, while the enemy at X 1500 is never activated and stays where it is.
            Play(Level(Tile(0), Enemy(32, 1) + Enemy(1500, 1), heroStartY: 300));
            using (GameLoop game = Start())
            {
                Frames(game, 40);
                Level level = Field<Level>(game, "level");
                Assert.Equal(500, Field<HUD>(game, "hud").ScoreInt);
                Assert.Equal(5, Field<Hero>(game, "hero").Health);
                Enemy sleeper = Assert.Single(level.Enemies);
                Assert.False(sleeper.Activated);
                Assert.Equal(1500, sleeper.X);
            }
        }

        [Fact]
        public void PowerUpsHealScoreAndGiveTheSuperJump()
        {
            // No Frames call is needed here, because the first frame in Start already collected
            // both power-ups; PowerUp(0) is the health pack worth 50, so PowerUp(1) brings the
            // other 100.
            Play(Level(Tile(0, damage: 1), powerUps: PowerUp(0) + PowerUp(1)));
            using (GameLoop game = Start())
            {
                Hero hero = Field<Hero>(game, "hero");
                // The spikes took one health before the health pack gave it back.
                Assert.Equal(5, hero.Health);
                Assert.Equal(150, Field<HUD>(game, "hud").ScoreInt);
                Assert.Empty(Field<Level>(game, "level").PowerUps);
                double y = hero.Y;
                hero.Jump();
                hero.Update(1);
                // A super jump frame moves Y by -15 * 1.3 + 0.64 = -18.86; a plain jump frame
                // moves it by -14.36.
                Assert.Equal(-15 * 1.3 + 0.64, hero.Y - y, 6);
            }
        }

        [Fact]
        public void PassingEachFlagLoadsTheNextLevelWithTheScoreUntilGameOver()
        {
            string level = Level(Tile(0), powerUps: PowerUp(0), endOfLevel: 0);
            // After the first frame in Start and two more, all four copies have been passed; the
            // next frame sets game over and takes away player control.
            Play(level, level, level, level);
            using (GameLoop game = Start())
            {
                Frames(game, 2);
                Assert.Equal(4, Field<int>(game, "currentLevel"));
                Assert.False(Field<bool>(game, "drawGameOver"));
                Frames(game, 1);
                Assert.Equal(150, Field<HUD>(game, "hud").ScoreInt);
                Assert.True(Field<bool>(game, "drawGameOver"));
                Assert.False(Field<bool>(game, "playerControl"));
                double x = Field<Hero>(game, "hero").X;
                Frames(game, 1);
                // After game over the hero keeps moving right without any input.
                Assert.True(Field<Hero>(game, "hero").X > x);
            }
        }
    }
}
