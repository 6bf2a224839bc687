using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.World;
using Mandate.Map_Creation;
using Microsoft.Xna.Framework;

namespace Mandate.World_Movement {
    /// <summary>
    /// Follows a stack of path nodes toward either a tile or another object; the unused target is
    /// (-1,-1) or null.
    /// </summary>
    class Navigator {

        private Stack<PathNode> path;
		private WorldObject destObject;
		private Vector2 destVector;

        public Navigator() {

        }

        /// <summary>
        /// Before any setDestination, destVector is the default (0,0), not (-1,-1).
        /// </summary>
        public Vector2 getDestinationVector() {
            if (destVector != new Vector2(-1, -1)) {
                return destVector;
            } else {
                return new Vector2(-1, -1);
            }
        }

        public WorldObject getDestinationObject() {
            if (destObject != null) {
                return destObject;
            } else {
                return null;
            }
        }

        public void setDestination(WorldObject movable, Vector2 destination) {
            // Calc path to dest.
            int tileSize = TileMap.getTileSize();
            Vector2 origin = movable.getOrigin();
            // Pixel origin to tile index: tileSize 32 and origin (70, 40) give tile (2, 1).
            Vector2 startTile = new Vector2(
                (float)Math.Floor(origin.X / tileSize),
                (float)Math.Floor(origin.Y / tileSize)
            );
            Path idealPath = new Path(startTile, destination);
            idealPath.findPath();
            path = idealPath.getPath();

			destVector = destination;
			destObject = null;
        }

        public void setDestination(WorldObject movable, WorldObject targetObject) {
            // Calc path for moving to a moving object, based on curr pos.
            int tileSize = TileMap.getTileSize();
            Vector2 origin = movable.getOrigin();
            // Find tiles for myself, and moving target.
            Vector2 myCurrTile = new Vector2(
                (float)Math.Floor(origin.X / tileSize),
                (float)Math.Floor(origin.Y / tileSize)
            );
            // The target's tile is taken once; the path does not follow the target until
            // setDestination is called again.
            Vector2 targetTile = new Vector2(
                (float)Math.Floor(targetObject.getOrigin().X / tileSize),
                (float)Math.Floor(targetObject.getOrigin().Y / tileSize)
            );
            Path idealPath = new Path(myCurrTile, targetTile);
            idealPath.findPath();
            path = idealPath.getPath();

			destObject = targetObject;
			destVector = new Vector2(-1, -1);
        }
		/* Asks the pathInfo what direction it should move to and returns it 
         * that way this isn't all taken up by the agent
         */
		public Vector2 decideDirection(WorldObject movable, //The object
			List<WorldObject> collidingObjects) //The objests it could colled with (empty is fine)
		{
			Vector2 velocity;
			
			//Get the movable's origin
			Vector2 origin = movable.getOrigin();
			//Get the size of the object
			Rectangle dimensions = movable.getTexture().Bounds;
			//load in the tilearray to get the size of each tile to make calculations easier
            if (path == null) throw new System.Exception("Path not set");
			int tileSize = TileMap.getTileSize();

			//Check if the agent is at destination
            if (path.Count == 0) {
                velocity = Vector2.Zero;
                return velocity;
            }
			//Otherwise, if the agent still has a ways to go

			//Check to see if the agent here needs to go to the center to switch direction
            Vector2 nextTile = path.Peek().getChild();
            Rectangle agentBounds = new Rectangle((int)origin.X,
                (int)origin.Y, dimensions.Width, dimensions.Height);
            //Add a bit of a buffer to how close it needs to be to the next tile to switch to the next path
            Rectangle tileSwitch = new Rectangle((int)(tileSize*nextTile.X - 1),
                (int)(tileSize*nextTile.Y - 1), tileSize + 2, tileSize + 2);

            //Check to see if reaching the next tile and not the destination
            if (tileSwitch.Intersects(agentBounds) && path.Count > 1) {
                // Intermediate tiles are popped on overlap with a one-pixel margin; the last one
                // only once the agent lies fully inside it, so it stops within the final tile.
                path.Pop();
            } else {
                if (tileSwitch.Contains(agentBounds)) path.Pop();
            }

            if (path.Count == 0) {
                velocity = Vector2.Zero;
                return velocity;
            }

            // nextTile was read before popping, so this call still steers to the top-left corner
            // of the tile just reached.
            velocity = (tileSize * nextTile - origin);

            if (velocity == Vector2.Zero) {
                velocity = Vector2.Zero;
                return velocity;
            }
            // Normalized to length 1: (3, 4) becomes (0.6, 0.8).
            double distance = Math.Sqrt(velocity.X * velocity.X + velocity.Y * velocity.Y);
            velocity.X = velocity.X / (float)distance;
            velocity.Y = velocity.Y / (float)distance;

            return velocity;
        }
    }
}
