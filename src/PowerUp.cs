/*
 * Holds a collectible's world rectangle and texture index, all fixed at construction. GameLoop
 * tests the hero against this rectangle, draws it at X minus the scroll, and uses TextureID to
 * pick the effect: health when it equals healthID, otherwise super jump.
 */
namespace superNonInfringementBros
{
    public class PowerUp
    {
        int x;
        int y;
        int width;
        int height;
        int textureID;

        public PowerUp(int x, int y, int width, int height, int textureID)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.textureID = textureID;
        }

        public int X
        {
            get { return x; }
        }

        public int Y
        {
            get { return y; }
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public int TextureID
        {
            get { return textureID; }
        }
    }
}
