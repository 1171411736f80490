using System.Collections.Generic;



namespace superNonInfringementBros
{
    // a wrapper for the lists of things that make up a level
   // no enum, because we mix and match as we go along
    public class Level
    {
        //animation: 
        //  a timer updates in Update method
        //  draw takes id from level, and brings forward the next frame changing on a timer


        List<LevelElement> levelElements = new List<LevelElement>();
        List<Enemy> enemies = new List<Enemy>();
        List<PowerUp> powerUps = new List<PowerUp>();
        int levelWidth;
        int heroStartX;
        int heroStartY;
        int endOfLevel;
        int backgroundID;

        /// <summary>
        /// This replaces the lists by reference, so later changes to Enemies or PowerUps act
        /// directly on the lists the loader supplied.
        /// </summary>
        public void Setup(List<LevelElement> levelElements, List<Enemy> enemies, List<PowerUp> powerUps, int levelWidth, int heroStartX,
                            int heroStartY, int endOfLevel, int backgroundID)
        {
            this.levelWidth         = levelWidth;
            this.heroStartX         = heroStartX;
            this.heroStartY         = heroStartY;
            this.endOfLevel         = endOfLevel;
            this.backgroundID = backgroundID;
            this.levelElements      = levelElements;
            this.enemies = enemies;
            this.powerUps = powerUps;
        }

        /// <summary>
        /// The level width is used to clamp the hero, clamp the camera and decide how many
        /// background tiles to draw.
        /// </summary>
        public int Width
        {
            get { return levelWidth; }
        }

        public int HeroStartX
        {
            get { return heroStartX; }
        }

        public int HeroStartY
        {
            get { return heroStartY; }
        }

        /// <summary>
        /// This is the world X the hero must reach to finish the level; the goal flag is also drawn
        /// there.
        /// </summary>
        public int EndOfLevel
        {
            get { return endOfLevel; }
            set { endOfLevel = value; }
        }
        
        public int BackgroundID
        {
            get { return backgroundID; }
            set { backgroundID = value; }
        }

        public List<LevelElement> LevelElements
        {
            get { return levelElements; }
        }

        public List<Enemy> Enemies
        {
            get { return enemies; }
        }

        public List<PowerUp> PowerUps
        {
            get { return powerUps; }
        }
    }
}
