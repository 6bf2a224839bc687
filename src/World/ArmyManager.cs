/*
 * Holds armies in one static list and forwards update and draw calls to each army in list order.
 * Before drawing, it passes its own position and scale down to every army.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

using Mandate.World.Settlement_Logic;
namespace Mandate.World
{
    class ArmyManager : WorldObject
    {
        /// <summary>
        /// The list is static but is recreated by every constructor. The static add and remove
        /// therefore act on the list of the most recently built manager, and they need one to have
        /// been built first.
        /// </summary>
        static List<Army> armyList;
        private PartitionManager partitionManager;
        
        public ArmyManager(PartitionManager pManager)
        {
            armyList = new List<Army>();
            partitionManager = pManager;
        }

        public List<Army> getArmies()
        {
            return armyList;
        }

        public void addArmy(Troop t, Agent g, Vector2 start)
        {
            Army newArmy = new Army(t, g, start);
            armyList.Add(newArmy);
        }

        /// <summary>
        /// Unlike the instance addArmy, this version skips an army that is already in the list.
        /// </summary>
        public static void addArmy(Army a)
        {
            if (!armyList.Contains(a)) armyList.Add(a);
        }

        public static void removeArmy(Army a)
        {
            if (armyList.Contains(a)) armyList.Remove(a);
        }

        public void setArmyDestination(Army a, Vector2 end)
        {
            a.setDestination(end);
        }

        public override void drawWorldObject(Window_System.WorldMapItem window)
        {
            for (int i = 0; i < armyList.Count(); ++i)
            {
                // Each army is placed relative to this manager's home origin plus its own origin,
                // and takes its scale, which setScale keeps within 0.3 to 1.3.
                armyList.ElementAt(i).setHomeOrigin(homeOrigin + originCoord);
                armyList.ElementAt(i).setScale(scale);
                armyList.ElementAt(i).drawWorldObject(window);
            }
        }

        public override void updateWorldObject(TimeUnit timeDifference)
        {
            for (int i = 0; i < armyList.Count(); ++i)
            {
                armyList.ElementAt(i).updateWorldObject(timeDifference);
            }
        }
    }
}
