/*
 * An immutable pair of vectors, a parent coordinate and a child coordinate, fixed in the
 * constructor and read back through getters.
 */
using Microsoft.Xna.Framework;

namespace Mandate.World_Movement
{
    class PathNode
    {
        private Vector2 parentCoord;
        private Vector2 childCoord;

        public PathNode(Vector2 p, Vector2 c)
        {
            parentCoord = p;
            childCoord = c;
        }

        public Vector2 getParent()
        {
            return parentCoord;
        }

        public Vector2 getChild()
        {
            return childCoord;
        }
    }
}
