namespace superNonInfringementBros
{
    /// <summary>
    /// This holds the score and fixed labels. A new one is built for every level load, seeded with
    /// the carried-over score.
    /// </summary>
    public class HUD
    {
        /* When the player hits the goalpost flag, we remove the hud and then regenerate it for the next level with the new scores when the next level commences.
         * GameOver is also not a new hud we're just removing it and setting a string to display game over.
         */

        const int hudPadding = 10;
        int score = 0;
        string healthText = "HEALTH";
        string scoreText = "SCORE";
        string gameOverText = "GAME OVER";

        /// <summary>
        /// The score passed in is the running total from before the load, or 0 on the very first
        /// load.
        /// </summary>
        public HUD(int score){
            this.score = score;
        }

        /// <summary>
        /// Points only ever add up; nothing in the HUD takes them away.
        /// </summary>
        public void UpdateScore(int newPoints)
        {
            score += newPoints;
        }

        public string Score
        {
            get { return score.ToString(); }
        }

        public int ScoreInt
        {
            get { return score; }
        }

        public string HealthString
        {
            get { return healthText; }
        }
        
        public string ScoreString
        {
            get { return scoreText; }
        }

        public int Padding
        {
            get { return hudPadding; }
        }

        public string GameOverString
        {
            get { return gameOverText; }
        }

    }
}
