/*
 * Advances an enemy's velocities by one frame. Horizontal speed changes by a zero acceleration, so
 * it comes back unchanged. While the enemy is falling, vertical speed gains gravity times delay,
 * 20 × 0.016 = 0.32 per call, with no cap.
 */
using Microsoft.Xna.Framework.Input;

namespace superNonInfringementBros
{
    class EnemyWalkingPhysics
    {
        private const double gravity = 20;
        private const double acceleration = 0; //Acceleration for horizontal movement
        private const double delay = 0.016;

        public double updateHorzMovement(double velocity, int direction)
        {
            if (direction == 1)
            {
                return (velocity + acceleration);
            }
            else
            {
                return (velocity - acceleration);
            }
        }

        public double updateVertMovement(double velocity, bool falling)
        {
            if (falling)
            {
                return (velocity + (gravity * delay));
            }
            else
            {
                return velocity;
            }
        }
    }
}
