/*
 * Tests axis-aligned boxes given as top-left corner and size: collision reports strict overlap,
 * where boxes that only touch do not count, and StandingOn reports whether the first box rests on
 * the second box's top.
 */
namespace superNonInfringementBros
{
    class Collision
    {
        private const double epsilon = 0.8;

        public bool collision(double x1, double y1, int width1, int height1, 
            double x2, double y2, int width2, int height2)
        {
            if(x1 + width1 <= x2 ||
                x1 >= x2 + width2 ||
                y1 + height1 <= y2 ||
                y1 >= y2 + height2)
            {
                return false;
            }

            return true;

        }

        public bool StandingOn(double x1, double y1, int width1, int height1,
            double x2, double y2, int width2, int height2)
        {
            // The first box's bottom must be level with the top or at most 0.8 above it, with some
            // horizontal overlap; a bottom at 99.5 against a top at 100 counts, 99.1 does not.
            if (x1 + width1 <= x2 ||
                x1 >= x2 + width2 ||
                y1 + height1 > y2 ||
                y1 + height1 + epsilon < y2)
            {
                return false;
            }

            return true;

        }

    }
}
