/*
 * Checks one update of each enemy kind: a grounded walker turns at a wall, a grounded hopper
 * rises, and a flier chases a nearby target and flies back when the target is far.
 */
using Xunit;
using superNonInfringementBros;

namespace Tests
{
    public class EnemyTests
    {
        [Fact]
        public void WalkersTurnAtWallsHoppersBounceAndFliersChaseAndFlyHome()
        {
            Enemy walker = new Enemy(0, 0, 32, 32, 1, 0, 1, 1, 2);
            walker.Land(32);
            walker.Update(0, 0);
            walker.LevelElementResolution(32, 0, 64, 64);
            Assert.Equal(-1, walker.Facing);
            walker.Update(0, 0);
            Assert.Equal(-0.5, walker.X, 6);

            Enemy hopper = new Enemy(0, 0, 32, 32, 1, 2, 2, 1, 1);
            hopper.Land(32);
            hopper.Update(0, 0);
            Assert.Equal(-8, hopper.Y, 6);

            Enemy flier = new Enemy(500, 300, 32, 32, 1, 4, 3, 1, 4);
            flier.Update(600, 350);
            Assert.Equal(501.5, flier.X, 6);
            Assert.Equal(301.5, flier.Y, 6);
            // With the target at X 2000 the flier returns from 501.5,301.5 to its start at
            // 500,300, and the next update moves it 0.5 to the right again.
            flier.Update(2000, 350);
            Assert.Equal(500, flier.X, 6);
            Assert.Equal(300, flier.Y, 6);
            flier.Update(2000, 350);
            Assert.Equal(500.5, flier.X, 6);
        }
    }
}
