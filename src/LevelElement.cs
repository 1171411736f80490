namespace superNonInfringementBros
{
    /// <summary>
    /// A static block in world coordinates. Its position never changes after construction.
    /// </summary>
    public class LevelElement
    {
        //x and y correspond to the absolute world position, i.e. where the ele starts
        //imagine moving the camera, then drawing the tops of boxes moving left.
        // I will set their starting points as integers to world.
        // x  and y are instance variables to this class, Width is the width
        // of the element in the sheet, 64x64
        int x;
        int y;
        int width;
        int height;
        int textureID;
        /// <summary>
        /// Non-collidable elements are drawn but skipped by every ground and collision check.
        /// </summary>
        bool collidable; // because some things are going to appear to be in the way, 
                        // but are not actually in the way, like water or something.
        
        // I'm including friction in this one, so the ice element has 0.5 or something, over on the Hero, we detect what element he's on
        // via collision, then set the friction so he skids off to the left.

        float friction;
        /// <summary>
        /// Any value above 0 makes the element hurt the hero, whether he stands on it or runs into
        /// it; the amount itself is not used.
        /// </summary>
        int damage;

        public LevelElement(int x, int y, int width, int height, int textureID, bool collidable, float friction, int damage)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.textureID = textureID;
            this.collidable = collidable;
            this.friction = friction;
            this.damage = damage;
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

        public bool Collidable
        {
            get { return collidable; }
        }
        public float Friction
        {
            get { return friction; }
        }
        public int Damage
        {
            get { return damage; }
        }
    }
}
