/*
 * Runs the game: each Update tick checks the end-of-level marker, reads the keyboard, settles the
 * hero on the ground and passes that tile's friction into the hero's physics, resolves hero
 * collisions with the level bounds, tiles, enemies and power-ups, then moves the enemies and
 * finally the camera. Draw renders the world in one deferred sprite batch, subtracting
 * leftScreenBorder from world X, then the HUD and an optional game-over overlay. The level, hero,
 * hud, leftScreenBorder and currentFrame are shared by both passes. LoadLevel rebuilds the hero
 * and HUD, carrying the score forward, at start-up, on death and on reaching the flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace superNonInfringementBros
{
    public class GameLoop : Microsoft.Xna.Framework.Game
    {
        const int screenHeight = 600;
        const int screenWidth = 800;
        /// <summary>
        /// Array sizes match the number of Load calls in LoadContent; each index is the TextureID
        /// that level data uses to pick a texture.
        /// </summary>
        const int maxBackgroundTextures = 4;
        const int maxElementTextures = 12;
        const int maxPowerUpTextures = 2;
        /// <summary>
        /// Levels are read from files level1.xml through level4.xml; once currentLevel passes this,
        /// the game ends.
        /// </summary>
        const int maxLevels = 4;
        /// <summary>
        /// A power-up whose TextureID equals this is a health pack; any other ID is treated as a
        /// super jump.
        /// </summary>
        const int healthID = 0;
        const int healthPackPoints = 50;
        const int superJumpPoints = 100;
        /// <summary>
        /// Frame counts per animation step, counted in Update calls; at the default fixed step of
        /// 60 updates a second, 30 calls make half a second.
        /// </summary>
        const int halfSecondFrame = 30;
        const int twelfthOfASecondFrame = 5;
        const int sixthOfASecondFrame = 10;
        const int thirdOfASecondFrame = 20;
        GraphicsDeviceManager graphics;
        ContentManager content;

        /// <summary>
        /// One Level instance is reused for every level; LoadGame refills it in place.
        /// </summary>
        SaveState load = new SaveState();
        Level level = new Level();
        Collision collision = new Collision();

        /// <summary>
        /// One-based so it matches the level file name; it stays the same when the hero dies, so
        /// death replays the same level.
        /// </summary>
        int currentLevel = 1;
        /// <summary>
        /// World X of the view's left edge; every draw subtracts it to turn world coordinates into
        /// screen coordinates.
        /// </summary>
        int leftScreenBorder = 0;
        /// <summary>
        /// Cleared by GameOver so the keys stop steering the hero.
        /// </summary>
        bool playerControl = true;

        // textures
        Texture2D[] backgroundTexture = new Texture2D[maxBackgroundTextures];
        Texture2D[] levelTextures = new Texture2D[maxElementTextures];
        /// <summary>
        /// Three sheets, indexed by enemy TextureID 0 to 2.
        /// </summary>
        Texture2D[] enemyTextureList = new Texture2D[3];
        Texture2D[] powerUpTextures = new Texture2D[maxPowerUpTextures];
        Texture2D heroTexture;
        Texture2D endOfLevelTexture;
        Texture2D overlayTexture;
        Texture2D hudBackground;

        //rendering
        SpriteBatch sprites;
        SpriteBatch fontSpriteBatch;
        SpriteFont arial;
        SpriteFont largeArial;

        // input
        KeyboardState previousKey;

        //players
        Hero hero;
        /// <summary>
        /// Counts Update calls while the hero is invulnerable; it resets to 0 otherwise and drives
        /// VisibleHero's blink pattern.
        /// </summary>
        int blinking = 0;


        // HUD stuff
        HUD hud;
        /// <summary>
        /// Set only by GameOver; once true the overlay is drawn every frame from then on.
        /// </summary>
        bool drawGameOver = false;

        //animation
        int currentFrame = 0;

        public GameLoop()
        {
            graphics = new GraphicsDeviceManager(this);
            content = new ContentManager(Services);
            
            graphics.PreferredBackBufferWidth = screenWidth;
            graphics.PreferredBackBufferHeight = screenHeight;
            Window.Title = "Super Non-Infringement Bros. - Prototype";
        }

        protected override void Initialize()
        {
            sprites = new SpriteBatch(graphics.GraphicsDevice);
            // Fonts and batches are created here, before base.Initialize, because base.Initialize
            // calls LoadContent, which loads the first level.
            arial = content.Load<SpriteFont>("arial");
            largeArial = content.Load<SpriteFont>("largeArial");
            fontSpriteBatch = new SpriteBatch(graphics.GraphicsDevice);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Index order matters: each slot is the TextureID that LevelElement data refers to.
            levelTextures[0] = content.Load<Texture2D>("graphics\\groundMiddle1");
            levelTextures[1] = content.Load<Texture2D>("graphics\\groundMiddle3");
            levelTextures[2] = content.Load<Texture2D>("graphics\\groundMiddle10");
            levelTextures[3] = content.Load<Texture2D>("graphics\\groundRightEdge");
            levelTextures[4] = content.Load<Texture2D>("graphics\\groundLeftEdge");
            levelTextures[5] = content.Load<Texture2D>("graphics\\brick1");
            levelTextures[6] = content.Load<Texture2D>("graphics\\brick3");
            levelTextures[7] = content.Load<Texture2D>("graphics\\brick5");
            levelTextures[8] = content.Load<Texture2D>("graphics\\brickLeftEdge");
            levelTextures[9] = content.Load<Texture2D>("graphics\\brickRightEdge");
            levelTextures[10] = content.Load<Texture2D>("graphics\\spikes");
            levelTextures[11] = content.Load<Texture2D>("graphics\\tree");

            // Slot 0 animates every 30 frames and slot 2 every 10, while slot 1 shows a fixed
            // frame; see EnemyUpdate.
            enemyTextureList[0] = content.Load<Texture2D>("graphics\\sheetSadBlob");
            enemyTextureList[1] = content.Load<Texture2D>("graphics\\sheetBouncingBlob");
            enemyTextureList[2] = content.Load<Texture2D>("graphics\\sheetFlyingBlob");

            // Slot 0 must be the health pack, because HeroPowerUpCollisionDetection treats
            // TextureID 0 (healthID) as health.
            powerUpTextures[0] = content.Load<Texture2D>("graphics\\healthPack");
            powerUpTextures[1] = content.Load<Texture2D>("graphics\\superJump");

            // Indexed by level.BackgroundID.
            backgroundTexture[0] = content.Load<Texture2D>("graphics\\background0");
            backgroundTexture[1] = content.Load<Texture2D>("graphics\\hills");
            backgroundTexture[2] = content.Load<Texture2D>("graphics\\stars");
            backgroundTexture[3] = content.Load<Texture2D>("graphics\\darkLevel");

            heroTexture = content.Load<Texture2D>("graphics\\sheetHero");
            endOfLevelTexture = content.Load<Texture2D>("graphics\\goalFlag");
            overlayTexture = content.Load<Texture2D>("graphics\\overlay");
            hudBackground = content.Load<Texture2D>("graphics\\hudBackground");
            // LoadLevel is given a score of 0, so the first level starts with a fresh hero and a
            // zero score.
            LoadLevel(0);
        }

        // Unloads any textures we loaded ourselves
        protected override void UnloadContent()
        {
            content.Unload();
        }

        // Performs physics and input logic
        protected override void Update(GameTime gameTime)
        {
            // Restarting blinking at 0 each time invulnerability ends makes every blink sequence
            // start from the same phase.
            if (hero.Invulnerable)
            {
                blinking++;
            }
            else
            {
                blinking = 0;
            }
            currentFrame++;
            // Runs first, so if the flag was reached the next level is loaded before any input or
            // physics acts on the new hero.
            EndOfLevelUpdate();
            TrackKeyboard();
            // Ground detection must come before HeroUpdate, because the friction of the tile the
            // hero stands on is passed into it.
            double friction = HeroLevelElementGroundDetection();
            HeroUpdate(friction);
            HeroLevelCollisionDetection();
            HeroLevelElementsCollisionDetection();
            HeroEnemyCollisionDetection();
            // Runs after the hero-enemy pass, so the enemy ground, collision and update loops
            // below skip enemies already reporting IsDead.
            RemoveEnemies();
            HeroPowerUpCollisionDetection();
            EnemyLevelElementGroundDetection();
            EnemyLevelElementsCollisionDetection();
            EnemyUpdate();
            // Camera moves last, so Draw uses the hero's final position for this frame.
            ScreenUpdate();
            if (hero.IsDead())
            {
                // Death reloads the current level with a fresh hero, keeping the score earned so
                // far.
                LoadLevel(hud.ScoreInt);
            }
            base.Update(gameTime);
        }

        // Draws in the graphics
        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // draw background
            sprites.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            // In deferred mode the sprites are drawn in call order, so later calls overlap earlier
            // ones: background, tiles, enemies, power-ups, hero, flag.
            DrawBackground();
            DrawLevelElements();
            DrawEnemies();
            DrawPowerUps();

            if (VisibleHero())
            {
                DrawHero();
            }

            DrawEndOfLevel();
            sprites.End();
            // Called after sprites.End because DrawHud begins and ends its own batches.
            DrawHud();
            if (drawGameOver)
            {
                DrawGameOver();
            }
            
            base.Draw(gameTime);
        }

        public void TrackKeyboard()
        {
            KeyboardState currentKey = Keyboard.GetState();
            // Escape is checked before playerControl, so it still quits after game over.
            if (currentKey.IsKeyDown(Keys.Escape))
            {
                Exit();
            }

            if (playerControl)
            {
                // D is tested first, so holding both D and A moves right; holding neither calls
                // Brakes.
                if (currentKey.IsKeyDown(Keys.D))
                {
                    hero.MoveRight();
                }
                else if (currentKey.IsKeyDown(Keys.A))
                {
                    hero.MoveLeft();
                }
                else
                {
                    hero.Brakes();
                }
                if (currentKey.IsKeyDown(Keys.J))
                { // run
                    hero.Run();
                }
                else
                {
                    hero.NotRunning();
                }
                // Jumps only on the frame Space goes down, so holding Space gives one jump, not
                // one per frame.
                if (currentKey.IsKeyDown(Keys.Space) && !previousKey.IsKeyDown(Keys.Space))
                { // jump
                    hero.Jump();
                }

                previousKey = currentKey;
            }
        }

        /* basically, we're going to send the level element where the hero is previous to where he will be.
         * then we test against the level elements to see where he is standing. it has to happen here, so we can
         * then find out if the level element he is standing on derives friction and only then we may call the friction set.
         */
        private double HeroLevelElementGroundDetection()
        {
            // No ground check while jumping; friction 1 is returned.
            if (hero.Jumping)
            {
                return 1;
            }
            int levelElement = 0;
            bool levelElementInWay = false;
            // The loop keeps the last matching index, so when the hero stands across several tiles
            // the one latest in the list decides landing height, damage and friction.
            for (int i = 0; i < level.LevelElements.Count; i++)
            {
                if (level.LevelElements[i].Collidable && collision.StandingOn(hero.X, hero.Y, hero.Width, hero.Height,
                                        level.LevelElements[i].X, level.LevelElements[i].Y,
                                        level.LevelElements[i].Width, level.LevelElements[i].Height))
                {
                    levelElement = i;
                    levelElementInWay = true;
                }
            }
            if (levelElementInWay)
            {
                // A damaging tile hurts the hero but still supports him, and its own friction is
                // replaced by 1.
                if (level.LevelElements[levelElement].Damage > 0)
                {
                    hero.TakeDamage();
                    hero.Land(level.LevelElements[levelElement].Y);
                    return 1;
                }
                hero.Land(level.LevelElements[levelElement].Y);
                return level.LevelElements[levelElement].Friction;
            }
            else
            {
                // Nothing underfoot: the hero falls, and friction 1 is used.
                hero.Fall();    
                return 1;
            }
        }

        private void HeroUpdate(double friction)
        {
            hero.Update(friction);
            // Animation runs twice as fast when going fast: at currentFrame 47 the frame index is
            // 47/5 = 9 instead of 47/10 = 4.
            if (hero.GoingFast)
            {
                hero.SetFrame(currentFrame / twelfthOfASecondFrame);
            }
            else
            {
                hero.SetFrame(currentFrame / sixthOfASecondFrame);
            }
        }

        /* basically, we're going to send the level element where the enemy is previous to where he will be.
         * then we test against the level elements to see where he is standing.
         */
        private void EnemyLevelElementGroundDetection()
        {
            // Same ground test as for the hero, per enemy, without friction or damage; the last
            // matching tile again wins.
            for (int j = 0; j < level.Enemies.Count; j++)
            {
                int levelElement = 0;
                bool levelElementInWay = false;
                for (int i = 0; i < level.LevelElements.Count; i++)
                {
                    if (level.LevelElements[i].Collidable && collision.StandingOn(level.Enemies[j].X, level.Enemies[j].Y, level.Enemies[j].Width, level.Enemies[j].Height,
                                            level.LevelElements[i].X, level.LevelElements[i].Y,
                                            level.LevelElements[i].Width, level.LevelElements[i].Height))
                    {
                        levelElement = i;
                        levelElementInWay = true;
                    }
                }
                if (levelElementInWay)
                {
                    level.Enemies[j].Land(level.LevelElements[levelElement].Y);
                }
                else
                {
                    level.Enemies[j].Fall();
                }
            }
        }

        private void HeroLevelCollisionDetection()
        {
            if (hero.X < 0)
            {
                hero.LeftEdge();
            }
            // The +1 sets the limit one pixel early: with a 3200-wide level and a 32-wide hero,
            // RightEdge is called once X exceeds 3167.
            if (hero.X + hero.Width + 1 > level.Width)
            {
                hero.RightEdge(level.Width);
            }
        }

        private void HeroLevelElementsCollisionDetection()
        {
            for (int i = 0; i < level.LevelElements.Count; i++)
            {
                if (level.LevelElements[i].Collidable && collision.collision(hero.X, hero.Y, hero.Width, hero.Height,
                                        level.LevelElements[i].X, level.LevelElements[i].Y,
                                        level.LevelElements[i].Width, level.LevelElements[i].Height))
                {
                    // Resolution runs for every collidable tile hit; damage applies only when the
                    // tile's Damage is positive and the resolution returns true.
                    bool takeDamage = hero.LevelElementResolution(level.LevelElements[i].X, level.LevelElements[i].Y,
                                        level.LevelElements[i].Width, level.LevelElements[i].Height);
                    if (level.LevelElements[i].Damage > 0)
                    {
                        if (takeDamage)
                        {
                            hero.TakeDamage();
                        }
                    }
                }
            }
        }

        
        private void HeroEnemyCollisionDetection()
        {
            for (int i = 0; i < level.Enemies.Count; i++)
            {
                // Only activated enemies can touch the hero; when EnemyResolution returns true the
                // enemy is killed and 500 points are added, otherwise the hero takes damage.
                if (level.Enemies[i].Activated && collision.collision(hero.X, hero.Y, hero.Width, hero.Height,
                                        level.Enemies[i].X, level.Enemies[i].Y,
                                        level.Enemies[i].Width, level.Enemies[i].Height))
                {
                    bool heroHitEnemy = hero.EnemyResolution(level.Enemies[i].X, level.Enemies[i].Y,
                                        level.Enemies[i].Width, level.Enemies[i].Height);
                    if (heroHitEnemy)
                    {
                        hero.DefeatEnemy();
                        level.Enemies[i].Killed();
                        hud.UpdateScore(500); // could get this from the Enemy class, but never mind.
                    }
                    else
                    {
                        hero.TakeDamage();
                    }
                }
            }
        }

        private void RemoveEnemies()
        {
            // Remove shifts later items down, so i-- makes the item that moved into slot i get
            // checked too.
            for (int i = 0; i < level.Enemies.Count; i++)
            {
                if (level.Enemies[i].IsDead())
                {
                    level.Enemies.Remove(level.Enemies[i]);
                    i--;
                }
            }
        }
        
        private void EnemyLevelElementsCollisionDetection()
        {
            for (int i = 0; i < level.Enemies.Count; i++)
            {
                for (int j = 0; j < level.LevelElements.Count; j++)
                {
                    // Each enemy is tested against each collidable tile, so cost grows with
                    // enemies times tiles.
                    if (level.LevelElements[j].Collidable && collision.collision(level.Enemies[i].X, level.Enemies[i].Y, level.Enemies[i].Width, level.Enemies[i].Height,
                                            level.LevelElements[j].X, level.LevelElements[j].Y,
                                            level.LevelElements[j].Width, level.LevelElements[j].Height))
                    {
                        level.Enemies[i].LevelElementResolution(level.LevelElements[j].X, level.LevelElements[j].Y,
                                            level.LevelElements[j].Width, level.LevelElements[j].Height);
                    }
                }
            }
        }

        
        private void EnemyUpdate()
        {
            for (int i = 0; i < level.Enemies.Count; i++)
            {
                // An enemy is made visible once its X is left of the screen's right edge: with the
                // border at 1200, any enemy with X below 2000.
                if (level.Enemies[i].X < (leftScreenBorder) + screenWidth)
                {
                    level.Enemies[i].NowVisible();
                }
                if (level.Enemies[i].Activated)
                {
                    level.Enemies[i].Update(hero.X, hero.Y);
                }
                // Animation speed by sheet: TextureID 0 steps every 30 frames, 2 every 10, and any
                // other stays on frame 0.
                if(level.Enemies[i].TextureID == 0)
                {
                    level.Enemies[i].SetFrame(currentFrame / halfSecondFrame);
                }
                else if(level.Enemies[i].TextureID == 2)
                {
                    level.Enemies[i].SetFrame(currentFrame / sixthOfASecondFrame);
                }
                else
                {
                    level.Enemies[i].SetFrame(0);
                }
            }
        }

        
        private void HeroPowerUpCollisionDetection()
        {
            for (int i = 0; i < level.PowerUps.Count; i++)
            {
                // Power-ups have no Collidable flag; any overlap collects them. Health gives 50
                // points, any other type a super jump and 100.
                if (collision.collision(hero.X, hero.Y, hero.Width, hero.Height,
                                        level.PowerUps[i].X, level.PowerUps[i].Y,
                                        level.PowerUps[i].Width, level.PowerUps[i].Height))
                {
                    if (level.PowerUps[i].TextureID == healthID)
                    {
                        hero.IncrementHealth();
                        hud.UpdateScore(healthPackPoints);
                    }
                    else
                    {
                        hero.SuperJump();
                        hud.UpdateScore(superJumpPoints);
                    }
                    level.PowerUps.RemoveAt(i);
                    i--; // have to iterate back by one, so we don't skip over the 'reduced' list
                }
            }
        }
        
        // progress to next level or win the game if we've hit the last level and gone past that endOfLevel marker
        private void EndOfLevelUpdate()
        {
            // If currentLevel passes maxLevels, GameOver runs instead; it runs again on each later
            // frame the hero stays past the marker, and currentLevel keeps increasing.
            if (hero.X >= level.EndOfLevel)
            {
                currentLevel++;
                if (currentLevel <= maxLevels)
                {
                    LoadLevel(hud.ScoreInt);
                }
                else
                { // GameOver wins the day!
                    GameOver();
                }
            }
        }

        public void ScreenUpdate()
        {
            // Keeps the hero centred and clamps at both ends: with a 3200-wide level, hero X 3000
            // gives border 2400, X 300 gives 0, and X 1000 gives 600.
            if (hero.X + screenWidth / 2 > level.Width)
            {
                leftScreenBorder = level.Width - screenWidth;
            }
            else if (hero.X < screenWidth / 2)
            {
                leftScreenBorder = 0;
            }
            else
            {
                leftScreenBorder = (int)hero.X - screenWidth / 2;
            }
        }

        

        private void LoadLevel(int startScore)
        {
            // After the last level this returns early, leaving the current level and hero in
            // place.
            if (currentLevel > maxLevels)
            {
                return;
            }

            // currentLevel 2 gives "level2.xml".
            string thisLevel = "level" + currentLevel.ToString() + ".xml";
            load.LoadGame(thisLevel, level);

            leftScreenBorder = 0;
            // A new Hero replaces the old one at the level's start point, so no hero state carries
            // over; only the score is passed on.
            hero = new Hero(level.HeroStartX, level.HeroStartY);

            //HUD
            hud = new HUD(startScore);
        }

        private void GameOver()
        {
            playerControl = false;
            drawGameOver = true;
            // Input is switched off, the overlay is turned on and GoForwardOnly is called on the
            // hero.
            hero.GoForwardOnly();
        }

        private void DrawBackground()
        {
            /* draw the background, putting it end to end
             * until the total width of level has been surpassed
             * that way, we can stretch the background as far as we like
             */
            Vector2 location;
            location.Y = 0;
            // Tiles the background from X 0 until the level width is covered: an 800-wide texture
            // on a 3200-wide level is drawn at 0, 800, 1600 and 2400, offscreen copies included.
            for (int i = 0; i < level.Width; i += backgroundTexture[level.BackgroundID].Width)
            {
                // correct for scrolling
                location.X = i - leftScreenBorder;
                sprites.Draw(backgroundTexture[level.BackgroundID], location, Color.White);
            }
        }

        private void DrawLevelElements()
        {
            for (int i = 0; i < level.LevelElements.Count; i++)
            {
                Vector2 location;
                // Only X is scrolled; there is no vertical camera, so world Y is screen Y.
                location.X = level.LevelElements[i].X - (leftScreenBorder);
                location.Y = level.LevelElements[i].Y;
                sprites.Draw(levelTextures[level.LevelElements[i].TextureID], location, Color.White);
            }
        }

        private void DrawEnemies()
        {
            for (int i = 0; i < level.Enemies.Count; i++)
            {
                Vector2 location;
                // Enemies are drawn at drawX/drawY, not X/Y, and the source rectangle cuts the
                // current frame out of the sheet at CurrentFrameXStart/YStart with the enemy's
                // Width and Height.
                location.X = level.Enemies[i].drawX - (leftScreenBorder);
                location.Y = level.Enemies[i].drawY;
                // the texture we want is the texture with the id corresponding to the enemy id in the level
                // the texture sheet it is on also depends on the enemy id

                int xOffset = level.Enemies[i].CurrentFrameXStart;
                int yOffset = level.Enemies[i].CurrentFrameYStart;
                Rectangle? selectFrame = new Rectangle(xOffset, yOffset, level.Enemies[i].Width, level.Enemies[i].Height);

                sprites.Draw(enemyTextureList[level.Enemies[i].TextureID], location, selectFrame, Color.White);
            }
        }

        private void DrawPowerUps()
        {
            for (int i = 0; i < level.PowerUps.Count; i++)
            {
                Vector2 location;
                location.X = level.PowerUps[i].X - (leftScreenBorder);
                location.Y = level.PowerUps[i].Y;
                sprites.Draw(powerUpTextures[level.PowerUps[i].TextureID], location, Color.White);
            }
        }

        private void DrawHero()
        {
            Vector2 location;
            location.X = hero.DrawX - (leftScreenBorder); // so that his drawX is always center of the screen, until he is at the beginning or end
            location.Y = hero.DrawY;
            int xOffset = hero.CurrentFrameXStart;
            int yOffset = hero.CurrentFrameYStart;
            // The source rectangle picks the hero's current frame from the sheet, just as for
            // enemies.
            Rectangle? selectFrame = new Rectangle(xOffset, yOffset, hero.Width, hero.Height);
            sprites.Draw(heroTexture, location, selectFrame, Color.White);
        }

        private bool VisibleHero()
        {
            // While invulnerable the hero shows when blinking is divisible by 2 or 3: for counts 1
            // to 6 only 1 and 5 are hidden, so two frames in every six blink out.
            if (!hero.Invulnerable || ((hero.Invulnerable) && (blinking % 3 == 0 || blinking % 2 == 0)))
            {
                return true;
            }
            return false;
        }

        private void DrawEndOfLevel()
        {
            Vector2 location;
            location.X = level.EndOfLevel - (leftScreenBorder);
            // The flag's bottom sits on the bottom of the screen, and only its X scrolls.
            location.Y = (screenHeight) - (endOfLevelTexture.Height);
            sprites.Draw(endOfLevelTexture, location, Color.White);
        }

        private void DrawHud()
        {
            // The HUD background is drawn without subtracting leftScreenBorder, so it stays fixed
            // in screen space.
            sprites.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            Vector2 location;
            location.X = 0;
            location.Y = 0;
            sprites.Draw(hudBackground, location, Color.White);
            sprites.End();

            fontSpriteBatch.Begin();

            // score string
            location.X = hud.Padding;
            location.Y = hud.Padding;
            fontSpriteBatch.DrawString(arial, hud.ScoreString, location, Color.Black);
            // score
            location.Y += (int)(hud.Padding * 1.8);
            fontSpriteBatch.DrawString(arial, hud.Score, location, Color.Black);
            // health string
            location.X = screenWidth - hud.Padding - arial.MeasureString(hud.HealthString).X;
            location.Y = hud.Padding;
            fontSpriteBatch.DrawString(arial, hud.HealthString, location, Color.Black);
            // health
            location.X = screenWidth - hud.Padding - arial.MeasureString(hero.Health.ToString()).X;
            // Y was reset to the padding just before the health label, so the value lands at 28,
            // level with the score.
            location.Y += (int)(hud.Padding * 1.8);
            fontSpriteBatch.DrawString(arial, hero.Health.ToString(), location, Color.Black);

            fontSpriteBatch.End();
        }

        private void DrawGameOver()
        {
            sprites.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            Vector2 location;
            location.X = 0;
            location.Y = 0;
            sprites.Draw(overlayTexture, location, Color.White);
            sprites.End();

            fontSpriteBatch.Begin();
            // Centres the text on the 800x600 screen using its measured size.
            location.X = (screenWidth - largeArial.MeasureString(hud.GameOverString).X) / 2;
            location.Y = (screenHeight - largeArial.MeasureString(hud.GameOverString).Y) / 2;
            fontSpriteBatch.DrawString(largeArial, hud.GameOverString, location, Color.White);
            fontSpriteBatch.End();
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            // The using block disposes the game once Run returns.
            using (GameLoop game = new GameLoop())
            {
                game.Run();
            }
        }
    }
}
