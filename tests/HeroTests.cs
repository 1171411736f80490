/*
 * Tests Hero, HeroPhysics and Collision directly, without a game loop. Each Update call is one
 * frame with the given friction. Land(y) sets the hero's Y to y - 54, so Land(54) keeps Y at 0.
 * The expected numbers trace back to values seen in the asserts: 0.08 acceleration per frame, a
 * walk cap of 6 and a run cap of 9, 0.64 gravity, a jump speed of 15, 120 frames of immunity and 5
 * health.
 */
using Xunit;
using superNonInfringementBros;

namespace Tests
{
    public class HeroTests
    {
        static Hero Grounded()
        {
            Hero hero = new Hero(0, 0);
            hero.Land(54);
            return hero;
        }

        static double Step(Hero hero, double friction)
        {
            double x = hero.X;
            hero.Update(friction);
            return hero.X - x;
        }

        static void Updates(Hero hero, int frames, double friction)
        {
            for (int i = 0; i < frames; i++)
            {
                hero.Update(friction);
            }
        }

        static double BrakingDistance(double friction)
        {
            Hero hero = Grounded();
            hero.MoveRight();
            Updates(hero, 100, 1);
            hero.Brakes();
            double x = hero.X;
            Updates(hero, 1000, friction);
            // A step of exactly 0 shows that braking ends at rest and does not swing the speed
            // past zero.
            Assert.Equal(0, Step(hero, friction));
            return hero.X - x;
        }

        [Fact]
        public void WalksRunsAndBrakesToAStopSlidingOnLowFriction()
        {
            Hero hero = Grounded();
            hero.MoveRight();
            Updates(hero, 100, 1);
            // A frame's acceleration may pass the cap once before the next frame clamps it.
            Assert.InRange(Step(hero, 1), 6, 6.08 + 1e-9);
            hero.Run();
            Updates(hero, 100, 1);
            Assert.InRange(Step(hero, 1), 9, 9.12 + 1e-9);
            hero.NotRunning();
            // Once running stops, the next step is back at exactly 6.
            Assert.Equal(6, Step(hero, 1), 6);
            // At friction 0.3 the slide is more than twice as long as at friction 1.
            Assert.True(BrakingDistance(0.3) > 2 * BrakingDistance(1));
        }

        [Fact]
        public void PhysicsBrakesToZeroBrakesHarderOnReversalAndCapsSpeed()
        {
            HeroPhysics physics = new HeroPhysics();
            // With the fourth argument false, speed 3 drops by 0.016 * 8 = 0.128, and a speed of
            // ±0.6 snaps to exactly 0.
            Assert.Equal(3 - 0.016 * 8, physics.updateHorzMovement(3, 1, 1, false, 6), 6);
            Assert.Equal(0, physics.updateHorzMovement(0.6, 1, 1, false, 6));
            Assert.Equal(0, physics.updateHorzMovement(-0.6, 1, 1, false, 6));
            // With it true, a direction that matches the speed's sign adds 0.08, and the opposite
            // direction takes off four times that, 0.32; speeds beyond 6 are clamped to ±6.
            Assert.Equal(2 + 0.016 * 5, physics.updateHorzMovement(2, 1, 1, true, 6), 6);
            Assert.Equal(2 - 0.016 * 5 * 4, physics.updateHorzMovement(2, 1, -1, true, 6), 6);
            Assert.Equal(-2 + 0.016 * 5 * 4, physics.updateHorzMovement(-2, 1, 1, true, 6), 6);
            Assert.Equal(6, physics.updateHorzMovement(7, 1, 1, true, 6));
            Assert.Equal(-6, physics.updateHorzMovement(-7, 1, -1, true, 6));
            // Vertical speed gains 0.64 per call up to the cap of 30, and is 0 when the second
            // argument is false.
            Assert.Equal(0.64, physics.updateVertMovement(0, true, 30), 6);
            Assert.Equal(30, physics.updateVertMovement(30, true, 30));
            Assert.Equal(0, physics.updateVertMovement(0, false, 30));
        }

        [Fact]
        public void JumpsOnlyFromTheGround()
        {
            Hero hero = new Hero(0, 0);
            // In the air the jump does nothing, so Y only falls by 0.64.
            hero.Jump();
            hero.Update(1);
            Assert.Equal(0.64, hero.Y, 6);
            hero.Land(100);
            hero.Jump();
            hero.Update(1);
            // Land(100) puts Y at 46, and the first jump frame moves it by -15 + 0.64.
            Assert.Equal(46 - 14.36, hero.Y, 6);
            Assert.True(hero.Jumping);
            // A second jump in mid-air doesn't restart the jump; the rise slows to 15 - 2 * 0.64 =
            // 13.72.
            hero.Jump();
            hero.Update(1);
            Assert.Equal(46 - 14.36 - 13.72, hero.Y, 6);
        }

        [Fact]
        public void ElementResolutionTellsALandingFromAWallAndACeiling()
        {
            Hero falling = new Hero(100, 40);
            falling.Update(1);
            // With the hero's bottom at 94.64 and the block's top at 94, this counts as a landing:
            // the call returns true and Y goes back to 40.
            Assert.True(falling.LevelElementResolution(90, 94, 64, 64));
            Assert.Equal(40, falling.Y, 6);

            Hero walking = Grounded();
            walking.MoveRight();
            walking.Update(1);
            // The hero's right edge at 31.08 enters the block at X 31 from the side, so the call
            // returns false and X goes back to 0.
            Assert.False(walking.LevelElementResolution(31, -10, 64, 100));
            Assert.Equal(0, walking.X, 6);
            // The wall stopped him, so he accelerates again from a standstill.
            Assert.Equal(0.08, Step(walking, 1), 6);

            Hero jumping = new Hero(0, 100);
            jumping.Land(154);
            jumping.Jump();
            jumping.Update(1);
            // The hero's top at 85.64 is inside a block whose bottom is at 90, so this counts as a
            // ceiling: the hero is pushed below it and the jump ends.
            Assert.False(jumping.LevelElementResolution(0, 40, 64, 50));
            Assert.True(jumping.Y >= 90);
            Assert.False(jumping.Jumping);
        }

        [Fact]
        public void EnemyResolutionTellsAStompFromASideHit()
        {
            Hero falling = new Hero(0, 0);
            falling.Update(1);
            // The hero falls 0.64 past the enemy's top at 54, which counts as a stomp.
            Assert.True(falling.EnemyResolution(0, 54, 32, 32));

            Hero walking = Grounded();
            walking.MoveRight();
            walking.Update(1);
            Assert.False(walking.EnemyResolution(31, 20, 32, 32));

            Hero standing = Grounded();
            standing.Update(1);
            // A hero standing still does not stomp an enemy beside him.
            Assert.False(standing.EnemyResolution(10, 20, 32, 32));
        }

        [Fact]
        public void ImmunityFollowsAHitAndHealthIsCapped()
        {
            Hero hero = Grounded();
            hero.TakeDamage();
            // A hit 119 frames after the first one is ignored; one more frame ends the immunity.
            Updates(hero, 119, 1);
            hero.TakeDamage();
            Assert.Equal(4, hero.Health);
            hero.Update(1);
            Assert.False(hero.Invulnerable);
            // Health is capped at 5.
            hero.IncrementHealth();
            hero.IncrementHealth();
            Assert.Equal(5, hero.Health);
            // Five hits, each 120 frames apart, take away all five health.
            for (int hit = 0; hit < 5; hit++)
            {
                hero.TakeDamage();
                Updates(hero, 120, 1);
            }
            hero.Land(54);
            Assert.True(hero.IsDead());
        }

        [Fact]
        public void TouchingEdgesDoNotCollideAndStandingAllowsEightTenths()
        {
            Collision collision = new Collision();
            // Edges that only touch don't count as a collision.
            Assert.False(collision.collision(0, 0, 10, 10, 10, 0, 10, 10));
            Assert.False(collision.collision(0, 0, 10, 10, 0, 10, 10, 10));
            Assert.True(collision.collision(0, 0, 10, 10, 9.9, 9.9, 10, 10));
            Assert.True(collision.StandingOn(0, 0, 10, 10, 5, 10, 10, 10));
            // Standing allows a gap of up to 0.8 between the bottom and the top: 0.7 passes and
            // 0.9 fails.
            Assert.True(collision.StandingOn(0, 0, 10, 10, 5, 10.7, 10, 10));
            Assert.False(collision.StandingOn(0, 0, 10, 10, 5, 10.9, 10, 10));
            // A bottom 0.1 below the top, or boxes that only touch at the side, do not count as
            // standing.
            Assert.False(collision.StandingOn(0, 0.1, 10, 10, 5, 10, 10, 10));
            Assert.False(collision.StandingOn(0, 0, 10, 10, 10, 10, 10, 10));
        }
    }
}
