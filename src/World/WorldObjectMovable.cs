using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Mandate.World_Movement;

namespace Mandate.World
{
    /// <summary>
    /// A world object that walks the map along a Navigator path and collides with what it meets.
    /// </summary>
    abstract class WorldObjectMovable : WorldObject
    {
        protected Navigator navigator;
        protected CollisionDetector collisionDetector;
        protected List<Partition> currentPartitions;
        protected List<WorldObject> collidingObjects;

        private bool hasDestination = false;
        private bool movementStopped;

        protected abstract void handleCollision(WorldObject collider, TimeUnit timeDifference);

        /// <summary>
        /// Sets a path to a tile coordinate of the map
        /// </summary>
        public void setDestination(Vector2 tile)
        {
            navigator.setDestination(this, tile);
            hasDestination = true;
        }

        /// <summary>
        /// Sets a path to the tile of another world object
        /// </summary>
        public void setDestination(WorldObject target)
        {
            navigator.setDestination(this, target);
            hasDestination = true;
        }

        public WorldObject getDestination()
        {
            return navigator.getDestinationObject();
        }

        public Vector2 getDestinationCoord()
        {
            return navigator.getDestinationVector();
        }

        /// <summary>
        /// Halts the object for this update; its route stays.
        /// </summary>
        protected void stopMovement()
        {
            movementStopped = true;
        }

        /// <summary>
        /// Handles what the object collides with, then takes a step along its path
        /// </summary>
        protected void updateMovement(TimeUnit timeDifference)
        {
            PartitionManager partitionManager = PartitionManager.getSingleton();
            movementStopped = false;

            collidingObjects = collisionDetector.detectCollision(partitionManager, this);
            for (int i = 0; i < collidingObjects.Count; i++)
            {
                handleCollision(collidingObjects[i], timeDifference);

                // removed from the world (or from the map) by its collision
                if (!partitionManager.getPartitions().Exists(p => p.getObjects().Contains(this)))
                    return;
            }

            if (movementStopped || !hasDestination || timeDifference.isZero())
                return;

            Vector2 direction = navigator.decideDirection(this, collidingObjects);
            if (direction == Vector2.Zero)
                return;

            partitionManager.removeObject(this);
            originCoord += direction * Clock.getSegmentsPerUpdate();
            partitionManager.partitionObject(this);
        }
    }
}
