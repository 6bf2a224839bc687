/*
 * A partition is a rectangular region of the world holding its own list of world objects and a
 * list of child partitions. Objects are added to one partition at a time without duplicates,
 * removal walks down through every child, and checkObject tests whether an object's texture-sized
 * box overlaps the region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mandate.World
{
    class Partition
    {
        private Rectangle partitionBorder;
        private List<WorldObject> partitionObjects;
        private List<Partition> childPartitions;

        public Partition(Rectangle r)
        {
            partitionBorder = r;
            partitionObjects = new List<WorldObject>();
            childPartitions = new List<Partition>();
        }

        public Rectangle getBorder()
        {
            return partitionBorder;
        }

        public List<WorldObject> getObjects()
        {
            return partitionObjects;
        }

        public List<Partition> getChildPartitions()
        {
            return childPartitions;
        }

        public void addObject(WorldObject o)
        {
            // Duplicates are ignored, so adding the same object twice leaves one entry.
            if(!partitionObjects.Contains(o))
                partitionObjects.Add(o);
        }

        public void removeObject(WorldObject o)
        {
            if( partitionObjects.Contains(o)) 
                partitionObjects.Remove(o);
            // Removal recurses into each child, so removing from a parent clears the object from
            // the whole subtree.
            for (int i = 0; i < childPartitions.Count; i++)
            {
                childPartitions.ElementAt(i).removeObject(o);
            }
        }

        public void addPartition(Partition p)
        {
            childPartitions.Add(p);
        }

        public bool hasChildren()
        {
            if (childPartitions.Count > 0)
                return true;
            else
                return false;
        }

        public bool checkObject(WorldObject o)
        {
            // The object's box starts at its origin with its texture's width and height;
            // Intersects needs an overlap of positive area, so a box only touching the border
            // counts as outside.
            Rectangle objectSpace = new Rectangle((int)o.getOrigin().X, (int)o.getOrigin().Y, o.getTexture().Bounds.Width,o.getTexture().Bounds.Height);
            bool isInPartition = partitionBorder.Intersects(objectSpace);
            return isInPartition;
        }
    }
}
