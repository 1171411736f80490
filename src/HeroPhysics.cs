using Microsoft.Xna.Framework.Input;

namespace superNonInfringementBros
{
    /// <summary>
    /// Velocities are in pixels per frame. Each update adds delay (0.016) × rate, scaled by the
    /// friction of the surface below.
    /// </summary>
    class HeroPhysics
    {
        private const double gravity = 40;
        private const double baseAcceleration = 5; //Acceleration for horizontal movement
        private const double reversalFriction = 4; //The "sliding friction" we face when going in the
                                                   // opposite direction
        private const double decelerationFriction = 8; //The "friction" we face when braking
        private const double delay = 0.016;
        private double acceleration = baseAcceleration; //We speed up when running. This is current acceleration.

        public void IncreaseAcceleration()
        {
            this.acceleration = 7.5;
        }

        public void DecreaseAcceleration()
        {
            this.acceleration = baseAcceleration;
        }

        //Returns the velocity of a player with a velocity, 
        //that tries to move left, or right, accounting for friction 
        //of the element it is standing atop
        public double updateHorzMovement(double velocity, double friction, int direction, bool moving,
            double maxVelocity)
        {
            // Over-limit velocities (after knockback or a change from running to walking) are
            // clamped first and skip acceleration that frame.
            if (velocity > maxVelocity) { return maxVelocity; }
            if (velocity < -maxVelocity) { return -maxVelocity; }
            if (moving)
            {
                //We slow us down faster if we are sliding (changing direction) on a surface (4x faster)
                if (direction == 1 && velocity < 0)
                {
                    // Reversing brakes 4× harder. For example, 0.016 × 5 × 1 × 4 = 0.32 per frame
                    // on friction 1.
                    velocity += ((delay * acceleration * friction) * reversalFriction);
                }
                else if (direction == -1 && velocity > 0)
                {
                    velocity -= ((delay * acceleration * friction) * reversalFriction);

                }

                //We increase our velocity (accelerating in a direction)
                else if (direction == 1)
                {
                    velocity += (delay * acceleration * friction);
                }
                else // direction == -1
                {
                    velocity -= (delay * acceleration * friction);
                }
            }//End of if moving
            else //if not moving, we slow down to a stop
            {
                if (velocity > 0)
                {
                    velocity -= (delay * friction * decelerationFriction);
                }
                else
                {
                    velocity += (delay * friction * decelerationFriction);
                }

                //we cap out ats speed, to make sure he doesn't go backwards when we slow him down
                if (velocity < .5 && velocity > -.5)
                {
                    velocity = 0;
                }
            }

            return velocity;
        }//End of UpdateHorzMovement

        //Returns the velocity of a player with a velocity, 
        //who in the air.
        public double updateVertMovement(double velocity, bool falling, double maxVertVelocity)
        {
            // Gravity adds 0.64 per frame until the velocity reaches 30, so the final value may
            // exceed 30 by up to 0.64.
            if (falling && velocity < maxVertVelocity)
            {
                return (velocity + (gravity * delay));
            }
            else
            {
                return velocity;
            }

        }//End of UpdateVertMovement
    }//End of HeroPhysics
}
