/*
 * Moves one enemy each frame, and movementID picks how: 1 and 2 walk under gravity, and any other
 * value flies. Update saves the previous position before it moves. LevelElementResolution uses
 * that saved position to back the enemy out of an element it overlaps, so it must run after Update
 * in the same frame. A flyer chases the hero while InSight holds, then flies home to its start
 * point, then patrols back and forth around it. The remaining members report position, sprite
 * frame and state for drawing and game logic.
 */
using System.Linq;

namespace superNonInfringementBros
{
    public class Enemy
    {
        private double x;
        private double y;
        private int width;
        private int height;
        /// <summary>
        /// 1 means right and -1 means left; the sprite column and the sign of horzVelocity follow
        /// it.
        /// </summary>
        private int facing;
        private int textureID;
        private int movementID;
        private int damage;

        private double vertVelocity;
        /// <summary>
        /// Walkers move by this much per Update; EnemyWalkingPhysics adds zero acceleration, so
        /// only its sign ever changes.
        /// </summary>
        private double horzVelocity = .5;
        private double prevX;
        private double prevY;
        /// <summary>
        /// Snap distance for a flyer: once it is within 2 units of its target, it jumps exactly
        /// onto it.
        /// </summary>
        private double epsilon = 2;

        private bool visible = false;
        private bool dead = false;
        /// <summary>
        /// LevelElementResolution splits the way back to the previous position into this many
        /// fractions.
        /// </summary>
        private int numSteps = 20;
        //Flying variables

        private int maxFrames;
        private int currentFrame;
        private bool falling = true;

        private EnemyWalkingPhysics physics = new EnemyWalkingPhysics();
        private Collision collision = new Collision();

        /// <summary>
        /// Spawn point: the centre of the patrol and the place a flyer returns to after a chase.
        /// </summary>
        private double flyingStartX; private double flyingStartY;
        /// <summary>
        /// Patrol half-width: x turns around at flyingStartX plus or minus 75.
        /// </summary>
        private int maxDistance = 75;
        private double maxVertVelocity = 1.5;
        private double maxHorzVelocity = 1.5;
        /// <summary>
        /// Set by a chase and cleared only when the flyer is back exactly on its start point.
        /// </summary>
        private bool track = false;

        //Flying constants
        private const double heroSight = 90000;
        /// <summary>
        /// Both constants are compared with squared distances in InSight, so they stand for 300 and
        /// 400 units.
        /// </summary>
        private const double TrackingRange = 160000;


        /// <summary>
        /// maxFrames must not be zero, because SetFrame takes the frame modulo it.
        /// </summary>
        public Enemy(int startX, int startY, int width, int height, int facing, int textureID, int movementID, int damage, int maxFrames)
        {
            this.x = startX;
            this.y = startY;
            this.flyingStartX = startX;
            this.flyingStartY = startY;

            this.width = width;
            this.height = height;
            this.facing = facing;
            this.maxFrames = maxFrames;
            if(this.facing == -1)
            {
                this.horzVelocity = -this.horzVelocity;
            }
            this.textureID = textureID;
            this.movementID = movementID;
            this.damage = damage;
        }

        public void Update(double heroX, double heroY)
        {
            // Both walking kinds share this motion; they differ only in Land.
            if (movementID == 1 || movementID == 2)
            {
                //movementID = 1 -> normal patroller
                horzVelocity = physics.updateHorzMovement(horzVelocity, facing);
                vertVelocity = physics.updateVertMovement(vertVelocity, falling);
                // The position is saved before the move, so that collision resolution can step
                // back toward it.
                prevX = x;
                prevY = y;
                x += horzVelocity;
                y += vertVelocity;

            }
            else //movementID = 3 -> flying thing
            {
                if (InSight(heroX, heroY))
                {
                    //Moves this overnow
                    prevX = x;
                    if (heroX > x)
                    {
                        x += maxHorzVelocity;
                        facing = 1;
                    }
                    else
                    {
                        x -= maxHorzVelocity;
                        facing = -1;
                    }
                    //NASTY BUG FIXING THAT NO ONE WILL EVER SEE!
                    if (x < heroX + epsilon && x > heroX - epsilon)
                    {
                        x = heroX;
                    }
                    if (y < heroY + epsilon && y > heroY - epsilon)
                    {
                        y = heroY;
                    }


                    prevY = y;
                    // When y already equals heroY, neither branch runs and the flyer holds its
                    // height.
                    if (heroY > y)
                    {
                        y += maxVertVelocity;
                    }
                    else if (heroY < y)
                    {
                        y -= maxVertVelocity;
                    }
                    // When the hero later leaves sight, this makes the next Update head home
                    // instead of patrolling from wherever the chase ended.
                    track = true;

                    //I take no responsibility for this spagehetti code!



                }
                else if(track)
                {
                  prevX = x;
                    if (flyingStartX > x)
                    {
                        x += maxHorzVelocity;
                        this.facing = 1;
                    }
                    else
                    {
                        x -= maxHorzVelocity;
                        this.facing = -1;
                    }

                    prevY = y;
                    if (flyingStartY > y)
                    {
                        y += maxVertVelocity;
                    }
                    else
                    {
                        y -= maxVertVelocity;
                    }

                    if (x < flyingStartX + epsilon && x > flyingStartX - epsilon)
                    {
                        x = flyingStartX;
                    }
                    if (y < flyingStartY + epsilon && y > flyingStartY - epsilon)
                    {
                        this.y = flyingStartY;
                    }
                    // The snaps above make exact equality reachable; only then does patrolling
                    // resume.
                    if (x == flyingStartX && y == flyingStartY)
                    {
                        track = false;
                    }
                }
                    
                else
                {
                    if (horzVelocity >= 0)
                    {
                        this.facing = 1;
                    }
                    else
                    {
                        this.facing = -1;
                    }
                    x += horzVelocity;
                    // With start x 200 and speed 0.5, x reaches 275 after 150 updates and turns
                    // back toward 125.
                    if (x <= flyingStartX - maxDistance || x >= flyingStartX + maxDistance)
                    {
                        this.facing = -this.facing;
                        horzVelocity = -horzVelocity;
                    }
                }
            }
        }

        /// <summary>
        /// Backs the enemy out of an element in fractions of this frame's move, testing first a
        /// reverted x and then a reverted y. If x alone clears, the hit is taken as a wall and the
        /// enemy turns around; if y clears, it is taken as ground and falling stops. At step 0 the
        /// current position is tested, so calling this without an overlap counts as a wall hit.
        /// Example: a move from x 100 to 100.5 gives deltaX -0.5, and step k tries x = 100.5 -
        /// 0.5·k/20.
        /// </summary>
        public void LevelElementResolution(int elementX, int elementY, int elementWidth,
            int elementHeight)
        {
            double nextSubX = this.x;
            double nextSubY = this.y;
            double deltaX = -(this.x - this.prevX);
            double deltaY = -(this.y - this.prevY);

            bool verticalCollisionResolution = true;
            bool horizontalCollisionResolution = true;
            int steps = 0; 
            while(verticalCollisionResolution || horizontalCollisionResolution)
            {
                // After 21 tries (steps 0 to 20) with no clear spot, the whole move is undone.
                if(steps > this.numSteps)
                {
                    this.x = prevX;
                    this.y = prevY;
                    return;
                }

                nextSubX = this.x + deltaX * ((double)steps / (double)this.numSteps);
                if (!collision.collision(nextSubX, nextSubY, this.width, this.height, elementX, elementY, elementWidth, elementHeight))
                {
                    horizontalCollisionResolution = false;
                    break;
                }

                // nextSubY carries over, so the x test at each step uses the y reverted on the
                // step before.
                nextSubY = this.y + deltaY * ((double)steps / (double)this.numSteps);
                if (!collision.collision(nextSubX, nextSubY, this.width, this.height, elementX, elementY, elementWidth, elementHeight))
                {
                    verticalCollisionResolution = false;
                    break;
                }

                steps++;
            }
            // The y test cleared first, so the clash was vertical: the enemy is put down on the
            // element.
            if(horizontalCollisionResolution)
            {
                this.vertVelocity = 0;
                this.falling = false;
                this.y = nextSubY;
            }
            else
            {
                // The x test cleared first, so the clash was horizontal: the walker turns around
                // at the wall.
                this.facing = -this.facing;
                this.horzVelocity = -this.horzVelocity;
                this.x = nextSubX;
            }


        }

        /// <summary>
        /// Puts the enemy's bottom edge on sufaceY; with height 32 and a surface at 400, y becomes
        /// 368.
        /// </summary>
        public void Land(double sufaceY)
        {
            this.falling = false;
            this.y = sufaceY - this.height;
            if (this.movementID == 1)
            {
                this.vertVelocity = 0;
            }
            else if (this.movementID == 2)
            {
                 // Because falling is cleared, updateVertMovement adds no gravity, so this upward
                 // -8 is kept on every Update until Fall is called.
                 this.vertVelocity = -8;
            }
           

        }//end of land function

        /// <summary>
        /// True only when the hero is within 300 units of the enemy and within 400 units of its
        /// start point, so a chase never follows the hero far from home.
        /// </summary>
        public bool InSight(double heroX, double heroY)
        {
            //Dist from dragon to hero
            bool inHeroSight = ((this.x - heroX) * (this.x - heroX) + (this.y - heroY) * (this.y - heroY)) < heroSight;
            //Dist from dragon to start
            bool inTracking = ((this.flyingStartX - heroX) * (this.flyingStartX - heroX) 
                + (this.flyingStartY - heroY) * (this.flyingStartY - heroY)) < TrackingRange;
            return inHeroSight && inTracking;

        }//End of InSight


        public void Fall()
        {
            this.falling = true;
        }

        public void SetFrame(int animFramNum)
        {
            // Wraps a running animation counter; with maxFrames 4, a counter of 10 gives frame 2.
            currentFrame = animFramNum % maxFrames;
        }

        
        public double X
        {
            get { return this.x; }
        }

        public void Killed()
        {
            this.dead = true;
        }

        public void NowVisible()
        {
            this.visible = true;
        }

        public double Y
        {
            get { return this.y; }
        }

        public int drawX
        {
            get { return (int) this.x; }
        }

        public int drawY
        {
            get { return (int) this.y; }
        }

        public int Width
        {
            get { return this.width; }
        }

        public int Height
        {
            get { return this.height; }
        }

        public int Facing
        {
            get { return this.facing; }
        }

        public int TextureID
        {
            get
            {
                // Texture IDs come in pairs that share one sheet: 0 and 1 give 0, 2 and 3 give 1,
                // and any other value gives 2.
                if (this.textureID == 0 || this.textureID == 1)
                {
                    return 0;
                }
                else if (this.textureID == 2 || this.textureID == 3)
                {
                    return 1;
                }
                else // if textureID = 4 or 5
                {
                    return 2;
                }
            }//End of textureID getter
        }//End of textureID property

        public int MovementID
        {
            get { return this.movementID; }
        }

        public int Damage
        {
            get { return this.damage; }
        }

        public bool IsDead()
        {
            // Falling below y 600 also counts as dead.
            return dead ||  y > 600;
        }

        public bool Activated
        {
            get { return this.visible; }
        }

        public int CurrentFrameXStart
        {
            get
            {
                // The sheet has two columns: left-facing frames start at x 0, and right-facing
                // frames start one width to the right.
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
                // Frames are stacked in rows one enemy-height tall.
                return this.currentFrame * this.height;
            }
        }
    }
}
