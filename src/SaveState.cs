/*
 * Loads a level from an XML file. XmlSerializer fills a SaveState from the file's public fields
 * and nested lists. SetState then turns each saved entry into a LevelElement, Enemy or PowerUp and
 * passes them, with the level's scalar settings, to Level.Setup. The nested classes are plain data
 * shapes that mirror the arguments of the runtime constructors. The instance LoadGame is called on
 * takes the loaded scalars, but its own lists are left as they were.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace superNonInfringementBros
{
    public class SaveState
    {
        /// <summary>
        /// XmlSerializer matches XML element names to these public field names, so renaming a field
        /// stops existing files from filling it.
        /// </summary>
        public class LevelElementPublic
        {
            public int x;
            public int y;
            public int width;
            public int height;
            public int textureID;
            public bool collidable;
            public float friction;
            public int damage;
        }

        /// <summary>
        /// EnemyPublic carries no frame count; SetState derives it from movementID.
        /// </summary>
        public class EnemyPublic
        {
            public int startX;
            public int startY;
            public int width;
            public int height;
            public int facing;
            public int textureID;
            public int movementID;
            public int damage;
        }

        public class PowerUpPublic
        {
            public int x;
            public int y;
            public int width;
            public int height;
            public int textureID;
        }

        /// <summary>
        /// These lists start out created, so a file that leaves a list out still yields an empty
        /// one, and the matching loop in SetState runs zero times.
        /// </summary>
        public List<LevelElementPublic> levelElements = new List<LevelElementPublic>();
        public List<EnemyPublic> enemies = new List<EnemyPublic>();
        public int levelWidth;
        public int heroStartX;
        public int heroStartY;
        public int endOfLevel;
        public List<PowerUpPublic> powerUps = new List<PowerUpPublic>();
        public int backgroundID;

        /// <summary>
        /// Copies the loaded data into runtime objects and hands them to the level. A file that
        /// fails to deserialize has already ended the load with an exception in LoadGame.
        /// </summary>
        private void SetState(SaveState save, Level level)
        {
            levelWidth = save.levelWidth;
            heroStartX = save.heroStartX;
            heroStartY = save.heroStartY;
            endOfLevel = save.endOfLevel;
            backgroundID = save.backgroundID;

            // This local list hides the field of the same name, which stays as it was.
            List<LevelElement> levelElements = new List<LevelElement>();

            for (int i = 0; i < save.levelElements.Count; i++)
            {
                LevelElement nextLevelElement = new LevelElement(save.levelElements[i].x, save.levelElements[i].y,
                    save.levelElements[i].width, save.levelElements[i].height, save.levelElements[i].textureID,
                    save.levelElements[i].collidable, save.levelElements[i].friction, save.levelElements[i].damage);
                levelElements.Add(nextLevelElement);
            }

            List<Enemy> enemies = new List<Enemy>();

            for (int i = 0; i < save.enemies.Count; i++)
            {
                // Frame counts by movementID: 1 gives 2, 2 gives 1, 3 gives 4. Any other
                // movementID falls outside the array and throws IndexOutOfRangeException.
                int[] levelNumFrames = {2, 1, 4};
                Enemy nextEnemy = new Enemy(save.enemies[i].startX, save.enemies[i].startY,
                    save.enemies[i].width, save.enemies[i].height, save.enemies[i].facing,
                    save.enemies[i].textureID, save.enemies[i].movementID, save.enemies[i].damage, 
                    levelNumFrames[save.enemies[i].movementID - 1]);
                enemies.Add(nextEnemy);
            }

            List<PowerUp> powerUps = new List<PowerUp>();

            for (int i = 0; i < save.powerUps.Count; i++)
            {
                PowerUp nextPowerUp = new PowerUp(save.powerUps[i].x, save.powerUps[i].y,
                    save.powerUps[i].width, save.powerUps[i].height, save.powerUps[i].textureID);
                powerUps.Add(nextPowerUp);
            }

            // Level receives the runtime objects, not the serializable copies.
            level.Setup(levelElements, enemies, powerUps, levelWidth, heroStartX, heroStartY, endOfLevel, backgroundID);


        }

        public void LoadGame(string filename, Level level)
        {
            XmlSerializer fileXMLReader = new XmlSerializer(typeof(SaveState));
            SaveState newSave = null;
            // The using block closes the file even when Deserialize throws.
            using (XmlTextReader reader = new XmlTextReader(filename))
            {
                // With no resolver, the reader does not fetch external DTDs or entities that the
                // file refers to.
                reader.XmlResolver = null;
                try
                {
                    // A malformed file raises InvalidOperationException, which is passed on to the
                    // caller.
                    newSave = (SaveState)fileXMLReader.Deserialize(reader);
                }
                catch (InvalidOperationException)
                {
                    throw;
                }
            }
            // Runs after the reader is closed, on the freshly loaded instance rather than on this
            // one.
            SetState(newSave, level);
        }

    }
}
