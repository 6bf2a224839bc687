/*
 * Finds the collidable world objects that overlap a moving object, using a cached list of
 * partitions. Each call first drops cached partitions that no longer report the object, and
 * refills the list from the partition manager if none remain. It then tests the object against
 * every object in the remaining partitions.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

using Mandate.World;

namespace Mandate.World_Movement{
    class CollisionDetector
    {
        private List<Partition> currentPartitions;

        public CollisionDetector(List<Partition> p)
        {
            currentPartitions = p;

        }

        public List<WorldObject> detectCollision(PartitionManager p, WorldObject obj)
        {
            for (int i = 0; i < currentPartitions.Count; i++)
            {
                if (!(currentPartitions.ElementAt(i).checkObject(obj)))
                {
                    // Decrementing i after the removal means the partition that shifts into this
                    // slot is not skipped.
                    currentPartitions.Remove(currentPartitions.ElementAt(i));
                    i--;
                }
            }

            if (currentPartitions.Count == 0)
            {
                currentPartitions = p.findPartition(obj);

                if (currentPartitions.Count == 0)
                {
                    currentPartitions = p.findPartition(obj);
                }
            }

            return checkPartitions(p, obj);
        }



        private List<WorldObject> checkPartitions(PartitionManager p, WorldObject obj)
        {
            List<WorldObject> collisionList = new List<WorldObject>();

            // The moving object's box is sized from its texture, while the other objects' boxes
            // use getSize.
            Rectangle objRect = new Rectangle((int)obj.getOrigin().X, (int)obj.getOrigin().Y, obj.getTexture().Bounds.Width, obj.getTexture().Bounds.Height);

            for (int i = 0; i < currentPartitions.Count; i++)
            {
                Partition part = currentPartitions.ElementAt(i);

                for(int k = 0; k < part.getObjects().Count; k++){
                    WorldObject objComp = part.getObjects().ElementAt(k);

                    // Other objects' boxes are shrunk by 2 pixels on each side, so touching edges
                    // do not count. For example, size 32 at (100, 50) becomes 28 by 28 at (102,
                    // 52).
                    Rectangle compRect = new Rectangle((int)objComp.getOrigin().X + 2, (int)objComp.getOrigin().Y + 2, (int)objComp.getSize() - 4, (int)objComp.getSize() - 4);

                    // An object found in two cached partitions is added once for each partition.
                    if (objComp.isCollidableObject() && objRect.Intersects(compRect)  && objComp != obj)
                    {
                        collisionList.Add(objComp);
                    }
                }
            }
            return collisionList;
        }
    }
}
