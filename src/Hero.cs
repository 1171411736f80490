namespace superNonInfringementBros
{
    public class Hero
    {
        private const int width = 31; //The hero's top-left is assumed to be his (x,y)
        private const int height = 54;

        private double baseMaxHorzVelocity = 6; //The limit on his (non-falling) velocity
        private const double maxVertVelocity = 30; //The limit on his falling velocity

        private const double maxJump = -15; //This is the high point of his (-) jump

        private const int numSteps = 20; //The number of steps that are taken when checking for a conflict

        private const int maxHealth = 5;

        private const double superJumpModifier = 1.3;

        private const int maxFrames = 6;

        private const int maxInvulnerableTime = 120;

        private double x; //The current x position in the level
        private double y; //the current y position in the level
        private double previousX; //The previous (level) x position
        private double previousY; //The previous (level) y position (both of these
        //are used in collision resolution during the update
        private double horizontalVelocity; //The speed the hero is currently traveling 
        //(in the standing horizontal direction)
        private double verticalVelocity; //The speed the hero is currently traveling in 
        //the falling vertical direction
        private bool running; //Iff left-shift is pressed. Indicates whether 
        //the hero is running or not.
        private bool superJump; //Iff this is true, the hero can jump much higher.

        private HeroPhysics physics = new HeroPhysics();
        private int facing = 1; //walking direction for the hero. 1 = right, -1 = left
        private int currentFrame;
        private bool falling = true; //If the hero is currently in the air
        private bool keyPress; //Indicates whether a key is being pressed. This or running
        //constitues the bulk of the difference between brakes and friction. 

        private bool invulnerable = false;
        private int currentInvulnerableTime;

        private Collision collision = new Collision();
        private int health = maxHealth;


        public Hero(int x, int y)
        {
            this.x = x;
            this.y = y;
            this.previousX = x;
            this.previousY = y;

        }

        public void MoveLeft()
        {
            this.keyPress = true;
            this.facing = -1;
        }

        public void MoveRight()
        {
            this.keyPress = true;
            this.facing = 1;
        }

        public void ChangeDirection()
        {
            this.facing *= -1;
            this.keyPress = true;
        }

        public void Brakes()
        {
            this.keyPress = false;
        }

        public void Run()
        {
            this.running = true;
            this.physics.IncreaseAcceleration();
        }

        public void NotRunning()
        {
            this.running = false;
            this.physics.DecreaseAcceleration();
        }


        /// <summary>
        /// Only allowed from the ground. A negative velocity is upward; a super jump is -15 × 1.3 =
        /// -19.5.
        /// </summary>
        public void Jump()
        {
            if (this.falling == false)
            {
                this.Fall();
                if (this.superJump)
                {
                    this.verticalVelocity = maxJump * superJumpModifier;
                }
                else
                {
                    this.verticalVelocity = maxJump;
                }
            }
        }

        public void Fall()
        {
            this.falling = true;
        }

        public void DefeatEnemy()
        {
            this.verticalVelocity = -10;
        }

       
        public void Land(double sufaceY)
        {
            this.falling = false;
            this.y = sufaceY - height;
            this.verticalVelocity = 0;
        }


        /// <summary>
        /// Called once per frame. It ticks invulnerability, applies run speed (6 × 1.5 = 9 max),
        /// updates velocities from surface friction, and records the previous position before
        /// moving.
        /// </summary>
        public void Update(double friction)
        {
            if (invulnerable)
            {
                currentInvulnerableTime--;
                if (currentInvulnerableTime <= 0)
                {
                    invulnerable = false;
                }
            }


            double maxVelocity;
            if (running)
            {
                maxVelocity = baseMaxHorzVelocity * 1.5;
            }
            else
            {
                maxVelocity = baseMaxHorzVelocity;
            }

            horizontalVelocity = physics.updateHorzMovement(horizontalVelocity, friction, 
                this.facing, this.keyPress, maxVelocity);
            verticalVelocity = physics.updateVertMovement(verticalVelocity, falling, maxVertVelocity);
           
            previousX = x;
            previousY = y;

            x += horizontalVelocity;
            y += verticalVelocity;
        }

        public void LeftEdge()
        {
            this.x = 0;
            this.horizontalVelocity = 0;
        }

        /// <summary>
        /// Keeps the hero's right edge one pixel inside the level width.
        /// </summary>
        public void RightEdge(int levelWidth)
        {
            this.x = levelWidth - width - 1;
            this.horizontalVelocity = 0;
        }


        /// <summary>
        /// Returns true only when the overlap was resolved vertically and the hero started above
        /// the element's top, meaning a landing. A failed search restores the previous position and
        /// returns false.
        /// </summary>
        public bool LevelElementResolution(int elementX, int elementY, int elementWidth, 
            int elementHeight)
        {
            bool landed = false;
            double nextSubX = this.x;
            double nextSubY = this.y;
            double deltaX = -(this.x - this.previousX);
            double deltaY = -(this.y - this.previousY);

            bool verticalCollisionResolution = true;
            bool horizontalCollisionResolution = true;
            int steps = 0; 
            //We try up to numSteps slight mods. to see if we can a conflict-free spot
            //if not, it then defaults to how it was before the update.
            while(verticalCollisionResolution || horizontalCollisionResolution)
            {
                if(steps > numSteps)
                {
                    this.x = previousX;
                    this.y = previousY;
                    return false;
                }
                //we test the x coordinate (and all y,width,height, being the 
                //same as this sprite's
                nextSubX = this.x + deltaX * ((double)steps / (double)numSteps);
                if(!collision.collision(nextSubX, nextSubY, width, height, 
                    elementX, elementY, elementWidth, elementHeight))
                {
                    horizontalCollisionResolution = false;
                    break;
                }

                //Then the y coordinate (we try x first so that the hero doesn't
                //randomly get inside the ceiling when he's on a ledge
                nextSubY = this.y + deltaY * ((double)steps / (double)numSteps);
                if (!collision.collision(nextSubX, nextSubY, width, height,
                    elementX, elementY, elementWidth, elementHeight))
                {
                    verticalCollisionResolution = false;
                    break;
                }

                steps++;


            }//end of resolution while
            if(horizontalCollisionResolution)
            {
                // A vertical hit from below (a ceiling) zeroes the velocity but is not a landing.
                if(this.y < elementY)
                {
                    landed = true;
                }
                this.verticalVelocity = 0;
                this.y = nextSubY;
            }
            else
            {
                this.horizontalVelocity = 0;
                this.x = nextSubX;
            }

            return landed;

        }//end of LevelElementResolution function

        /// <summary>
        /// Only classifies the hit and never moves the hero. It returns true for a stomp, meaning a
        /// vertical hit while the hero's top is above the enemy's top.
        /// </summary>
        public bool EnemyResolution(double enemyX, double enemyY, int enemyWidth, int enemyHeight)
        {
            bool defeatedEnemy = false;
            double nextSubX = this.x;
            double nextSubY = this.y;
            double deltaX = -(this.x - this.previousX);
            double deltaY = -(this.y - this.previousY);

            bool verticalCollisionResolution = true;
            bool horizontalCollisionResolution = true;
            int steps = 0; 
            //We try up to twice numSteps slight mods. to see if we can a conflict-free spot
            while(verticalCollisionResolution || horizontalCollisionResolution)
            {
                // Allows 41 steps, so the interpolation runs up to twice the last movement back
                // along the path.
                if(steps > 2 * numSteps)
                {
                    return false;
                }
                //we test the x coordinate (and all y,width,height, being the 
                //same as this sprite's
                nextSubX = this.x + deltaX * ((double)steps / (double)numSteps);
                if(!collision.collision(nextSubX, nextSubY, width, height, 
                    enemyX, enemyY, enemyWidth, enemyHeight))
                {
                    horizontalCollisionResolution = false;
                    break;
                }

                //Then the y coordinate (we try x first so that the hero doesn't
                //randomly get inside the ceiling when he's on a ledge
                nextSubY = this.y + deltaY * ((double)steps / (double)numSteps);
                if (!collision.collision(nextSubX, nextSubY, width, height,
                    enemyX, enemyY, enemyWidth, enemyHeight))
                {
                    verticalCollisionResolution = false;
                    break;
                }

                steps++;


            }//end of resolution while
            //NOTE: there is no *updating* of the resolution location.
            //Once a conflict is found, it means ~20ish updates of
            //no conflict, but the enemy (if variable), can't be
            //trusted to constantly be there, so only the events
            //are determined as damage or squish. No resolution gets done
            if(horizontalCollisionResolution  && this.y < enemyY)
            {
                    defeatedEnemy = true;
            }

            return defeatedEnemy;

        }//end of resolution function

        public void IncrementHealth()
        {
            if(this.health < maxHealth)
            {
                health++;
            }
        }

        /// <summary>
        /// One hit point per hit, followed by 120 frames of immunity and a knockback away from the
        /// facing direction.
        /// </summary>
        public void TakeDamage()
        {
            if (!invulnerable)
            {
                this.health -= 1;
                invulnerable = true;
                this.Knockback();
                currentInvulnerableTime = maxInvulnerableTime;
            }

        }

        private void Knockback()
        {
            int knockbackDir = -this.facing;
            this.verticalVelocity = -5;
            Fall();
            this.horizontalVelocity = 5 * knockbackDir;
        }

        public void SuperJump()
        {
            this.superJump = true;
        }

        public bool IsDead()
        {
            return (y > 600 || health <= 0);
        }
      
        public void SetFrame(int animFramNum)
        {
            currentFrame = animFramNum % maxFrames;
        }

        public void GoForwardOnly()
        {
            horizontalVelocity = 5;
        }




        public int CurrentFrameXStart
        {
            get
            {
                if (this.facing == -1)
                {
                    return 0;
                }
                else
                {
                    return width;
                }
            }//End of CXFS getter
        }//End CXFS property

        public int CurrentFrameYStart
        {
            get
            {
                if (falling)
                {
                    // Rows 6 and 7 of the sheet are the airborne and standing poses. Running
                    // frames use rows 0–5.
                    return height * 6;
                }
                if (horizontalVelocity < 0.5 && horizontalVelocity > -0.5)
                {
                    return height * 7;
                }
                return this.currentFrame * height;
            }
        }

        public double X
        {
            get { return this.x; }
        }

        public double Y
        {
            get { return this.y; }
        }

        //The int version of X. Used for drawing to the screen
        public int DrawX
        {
            get { return (int)this.x; }
        }

        //The int version of Y. Used for drawing to the screen
        public int DrawY
        {
            get { return (int) this.y; }
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public int Health
        {
            get { return this.health; }
        }

        public bool Jumping
        {
            get { return verticalVelocity < 0 ; }
        }

        /// <summary>
        /// Derived from velocity, not the falling flag, so a grounded hero with zero velocity also
        /// reads as Falling.
        /// </summary>
        public bool Falling
        {
            get { return !Jumping ; }
        }

        public bool Invulnerable
        {
            get { return this.invulnerable; }
        }

        public bool GoingFast
        {
            get 
            {
                 return this.horizontalVelocity > 5 || this.horizontalVelocity < -5;
            }
        }
      
    }//end of Hero
}
