/*
 * Holds a mutable pair of float coordinates, x and y.
 */
namespace Mandate.World.Fuzzy_Logic {
    class Point {
        public float x;
        public float y;

        public Point(float x, float y) {
            this.x = x;
            this.y = y;
        }
    }
}
