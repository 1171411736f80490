/*
 * Builds test levels as XML strings and saves them to disk. Tile, Enemy and PowerUp each produce
 * one fragment, Level joins those fragments into a full SaveState document, and Write saves each
 * document to its own numbered file.
 */
using System;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Builds small level files in SaveState's XML form and writes them into a fresh folder.
    /// </summary>
    static class Levels
    {
        /// <summary>
        /// Fragments are pasted in without escaping, so callers must pass well-formed XML. Level
        /// width is fixed at 1600 and hero start x at 32.
        /// </summary>
        public static string Level(string elements, string enemies = "", string powerUps = "", int endOfLevel = 2000, int heroStartY = 482)
        {
            return "<SaveState><levelElements>" + elements + "</levelElements><enemies>" + enemies + "</enemies>"
                + "<levelWidth>1600</levelWidth><heroStartX>32</heroStartX><heroStartY>" + heroStartY + "</heroStartY>"
                + "<endOfLevel>" + endOfLevel + "</endOfLevel><powerUps>" + powerUps + "</powerUps><backgroundID>2</backgroundID></SaveState>";
        }

        /// <summary>
        /// Every tile sits at y 536 and is 64 by 64. The collidable flag is written as lowercase
        /// true or false.
        /// </summary>
        public static string Tile(int x, bool collidable = true, int damage = 0)
        {
            return "<LevelElementPublic><x>" + x + "</x><y>536</y><width>64</width><height>64</height><textureID>0</textureID><collidable>"
                + (collidable ? "true" : "false") + "</collidable><friction>1</friction><damage>" + damage + "</damage></LevelElementPublic>";
        }

        /// <summary>
        /// The enemy is 32 tall at y 504, so its bottom edge (504 + 32 = 536) rests on a tile's top
        /// edge.
        /// </summary>
        public static string Enemy(int x, int movementID)
        {
            return "<EnemyPublic><startX>" + x + "</startX><startY>504</startY><width>32</width><height>32</height><facing>-1</facing>"
                + "<textureID>0</textureID><movementID>" + movementID + "</movementID><damage>1</damage></EnemyPublic>";
        }

        // A power-up on the hero's start point, so the first frame picks it up.
        public static string PowerUp(int textureID)
        {
            return "<PowerUpPublic><x>32</x><y>482</y><width>32</width><height>32</height><textureID>" + textureID + "</textureID></PowerUpPublic>";
        }

        // Writes level1.xml, level2.xml, … into a fresh folder and returns it.
        public static string Write(params string[] levels)
        {
            // The "N" format gives 32 hex digits with no hyphens, so every call gets its own
            // folder.
            string folder = Path.Combine(Path.GetTempPath(), "levels-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            for (int i = 0; i < levels.Length; i++)
            {
                // Files are numbered from i + 1, so the first file is level1.xml. An empty
                // argument list leaves the folder empty.
                File.WriteAllText(Path.Combine(folder, "level" + (i + 1) + ".xml"), levels[i]);
            }
            return folder;
        }
    }
}
