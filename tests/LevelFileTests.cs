/*
 * Writes level files with the Levels helper and loads them through SaveState.LoadGame into a
 * Level. The first test checks the parsed elements, power-ups and level settings, and how each
 * enemy's animation frame wraps. The second checks that a file which fails to load makes the load
 * throw.
 */
using System;
using System.IO;
using Xunit;
using superNonInfringementBros;
using static Tests.Levels;

namespace Tests
{
    public class LevelFileTests
    {
        [Fact]
        public void LoadGameFillsTheLevelWithFrameCountsByMovement()
        {
            string folder = Write(Level(Tile(0) + Tile(64, collidable: false), Enemy(100, 1) + Enemy(200, 2) + Enemy(300, 3), PowerUp(1), endOfLevel: 900));
            Level level = new Level();
            new SaveState().LoadGame(Path.Combine(folder, "level1.xml"), level);
            Assert.Equal(2, level.LevelElements.Count);
            Assert.False(level.LevelElements[1].Collidable);
            Assert.Equal(1, Assert.Single(level.PowerUps).TextureID);
            Assert.Equal(new[] { 1600, 32, 482, 900, 2 }, new[] { level.Width, level.HeroStartX, level.HeroStartY, level.EndOfLevel, level.BackgroundID });
            int[] frameStarts = new int[3];
            for (int i = 0; i < 3; i++)
            {
                // Asking each enemy for frame 3 shows how its frame number wraps to its own frame
                // count.
                level.Enemies[i].SetFrame(3);
                frameStarts[i] = level.Enemies[i].CurrentFrameYStart;
            }
            // Frame 3 wraps to 1 of 2 frames, 0 of 1 and stays 3 of 4.
            Assert.Equal(new[] { 32, 0, 96 }, frameStarts);
        }

        [Fact]
        public void ALevelFileThatDoesNotLoadEndsTheLoad()
        {
            // level1 has a width that isn't a number, so any exception passes. In level2,
            // Enemy(100, 4) makes the load throw IndexOutOfRangeException, while enemies with 1, 2
            // and 3 load in the test above.
            string folder = Write("<SaveState><levelWidth>wide</levelWidth></SaveState>", Level("", Enemy(100, 4)));
            Assert.ThrowsAny<Exception>(() => new SaveState().LoadGame(Path.Combine(folder, "level1.xml"), new Level()));
            Assert.Throws<IndexOutOfRangeException>(() => new SaveState().LoadGame(Path.Combine(folder, "level2.xml"), new Level()));
        }
    }
}
