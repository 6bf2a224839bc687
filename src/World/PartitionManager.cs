/*
 * Holds a lazily created single instance that splits the map's pixel area into a two-level grid:
 * four top partitions, each holding four child partitions. partitionObject inserts an object into
 * the first top partition that accepts it and then into the first accepting child. findPartition
 * collects the matching leaf partitions. eraseSingleton drops the instance, so the next
 * getSingleton rebuilds from the current TileMap size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Mandate.Map_Creation;

namespace Mandate.World
{
    class PartitionManager
    {
        private static PartitionManager singleton;
        private List<Partition> partitionList;

        private PartitionManager()
        {
            int mapSize = TileMap.getMapSize();

            partitionList = new List<Partition>();
            // Example: 100 tiles of 32 pixels gives 3200 / 2 = 1600 pixels per top partition and
            // 800 per child. Integer division discards an odd pixel.
            int partitionSize = (mapSize * TileMap.getTileSize())/2;

            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    // i steps down the rows (y) and j across the columns (x), giving the quadrants
                    // in the order top-left, top-right, bottom-left, bottom-right.
                    Rectangle span = new Rectangle(partitionSize * j, partitionSize * i, partitionSize, partitionSize);

                    Partition newParent = new Partition(span);

                    for(int h=0; h<2; h++)
                    {
                        for(int l=0; l<2; l++)
                        {
                            int childPartitionSize = partitionSize/2;
                            Rectangle newSpan = new Rectangle(span.Left+l*childPartitionSize, span.Top+h*childPartitionSize,childPartitionSize, childPartitionSize);

                            newParent.addPartition(new Partition(newSpan));
                        }
                    }


                    partitionList.Add(newParent);
                }
            }

        }

        public static void eraseSingleton()
        {
            singleton = null;
        }

        public static PartitionManager getSingleton()
        {
            if (singleton == null)
                singleton = new PartitionManager();

            return singleton;
        }


        /// <summary>
        /// First entry point of the two parts of the partition function.  This function
        /// initliazes the entire function chain.
        /// </summary>
        /// <param name="o">The world object to insert</param>
        public void partitionObject(WorldObject o)
        {
            partitionRecurse(partitionList, o, 0);
        }

        protected void partitionRecurse(List<Partition> pList, WorldObject o, int count)
        {
            // Running past the end of the list ends the search, so an object no partition accepts
            // is stored nowhere.
            if (pList.Count <= count)
                return;

            Partition temp = pList.ElementAt(count);

            // Once a partition accepts the object, its later siblings are never tried, so the
            // object lands in at most one partition per level.
            if (temp.checkObject(o))
            {
                // The object is added to the parent before recursing, so it is held at both the
                // top and the child level.
                temp.addObject(o);

                if (temp.hasChildren())
                    partitionRecurse(temp.getChildPartitions(), o, 0);
            }
            else
            {
                partitionRecurse(pList, o, count + 1);
            }
        }

        public List<Partition> findPartition(WorldObject o)
        {
            List<Partition> foundList = new List<Partition>();
            
            // Returns the shared list, which stays empty if nothing accepts the object. It returns
            // null only when partitionList itself is empty.
            return findRecurse(partitionList, o, 0, ref foundList);
        }

        private List<Partition> findRecurse(List<Partition> pList, WorldObject o, int count, ref List<Partition> tempList)
        {
            if (pList.Count <= count)
                return null;

            Partition temp = pList.ElementAt(count);

            if (temp.checkObject(o))
            {
                // Only leaves are recorded, so parent partitions that accepted the object are not
                // in the result.
                if (temp.hasChildren())
                    findRecurse(temp.getChildPartitions(), o, 0, ref tempList);
                else
                    tempList.Add(temp);
            }
            else
            {
                findRecurse(pList, o, count + 1, ref tempList);
            }

            return tempList;
        }

        public List<Partition> getPartitions()
        {
            return partitionList;
        }

        public void setPartitions(List<Partition> l)
        {
            // Replaces the grid wholesale. Later inserts, lookups and removals all work on this
            // list.
            partitionList = l;
        }

        public void removeObject(WorldObject o)
        {
            // removeObject is called on every top-level partition, not only the one that accepted
            // the object.
            for (int i = 0; i < partitionList.Count; i++)
            {
                Partition temp = partitionList.ElementAt(i);

                temp.removeObject(o);
            }
        }
    }
}
