using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;

using Mandate.Map_Creation;
using Mandate.Save_System;
using Mandate.Window_System;

namespace Mandate.World
{
    /// <summary>
    /// Singleton. The getSingleton overload that first runs while none exists decides between the
    /// seven default factions and an empty list for loading. Later calls return that instance
    /// whichever overload is used, so eraseSingleton must run before switching.
    /// </summary>
    sealed class FactionManager : WorldObject
    {
        private static FactionManager singleton;
        private List<Faction> factionList;

        /***
         * Private constructor for the FactionManager; instantiates a new factionList.
         * 
         * @param SaveLoader saveLoader -> Reference to the save/load class.
         */
        private FactionManager(SaveLoader saveLoader)
        {
            // Starts empty; a load fills it through addFaction.
            factionList = new List<Faction>();
        }

        /***
         * Private constructor that creates the default set of factions.
         * 
         */
        private FactionManager()
        {
            factionList = new List<Faction>();
            // One Random shared by all factions gives each its own draws. Separate instances
            // created in quick succession can share a time-based seed and produce identical
            // values.
            Random randomizer = new Random();

            // Insertion order fixes the indices used by getFactionAtIndex.
            factionList.Add(new Faction("Qin", Color.Red, randomizer));
            factionList.Add(new Faction("Zhao", Color.LightGoldenrodYellow, randomizer));
            factionList.Add(new Faction("Yan", Color.Green, randomizer));
            factionList.Add(new Faction("Wei", Color.MediumTurquoise, randomizer));
            factionList.Add(new Faction("Hann", Color.Brown, randomizer));
            factionList.Add(new Faction("Chu", Color.DarkSeaGreen, randomizer));
            factionList.Add(new Faction("Qi", Color.MediumSlateBlue, randomizer));
        }

        // Required to reset singleton.
        public static void eraseSingleton()
        {
            singleton = null;
        }

        /***
         * Getter for the singleton FactionManager. If one does not exist, it is 
         * created by calling the constructor.
         * 
         * @return singleton -> The singleton for the FactionManager.
         */
        public static FactionManager getSingleton()
        {
            if (singleton == null)
            {
                singleton = new FactionManager();
                return singleton;
            }

            return singleton;
        }

        public static FactionManager getSingleton(SaveLoader saveLoader)
        {
            if (singleton == null)
            {
                singleton = new FactionManager(saveLoader);
                return singleton;
            }

            return singleton;
        }

        /***
         * Mutator for the faction manager if a new faction has been created.
         * 
         * @param faction -> The faction to be added to the faction manager.
         */
        public void addFaction(Faction faction)
        {
            factionList.Add(faction);
        }

        /***
         * Destructor for the faction manager in case a faction has been 
         * eliminated.
         * 
         * @param faction -> The faction that has been eliminated and will be
         *                   removed from the faction manager.
         */
        public void removeFaction(Faction faction)
        {
            // Removes the first match only; a faction not in the list is ignored.
            factionList.Remove(faction);
        }

        /***
         * Accessor for the number of factions that exits within the game.
         * 
         * @return -> the number of factions
         */
        public int getFactionCount()
        {
            return factionList.Count();
        }

        /***
         * Accessor for the faction that has a string variable that matches the 
         * string variable
         * 
         * Pre: Assumes that the string variable exists within the factionList.
         * 
         * @par name -> It is the name of the faction that the function is 
         *              looking for
         * 
         * @return -> the faction object that is associated with the name
         */
        public Faction getFaction(string name)
        {
            for (int i = 0; i < factionList.Count(); ++i)
            {
                // Exact, case-sensitive comparison. If no name matches, the method returns null.
                if (factionList[i].getFactionName() == name)
                    return factionList[i];
            }

            return null;
        }

        /***
         * Accessor for the faction at a certain index in the factionList.
         * 
         * @param index -> The index of the factionList to be returned.
         * 
         * @return -> the faction at the index of the factionList.
         */
        public Faction getFactionAtIndex(int index)
        {
            // Throws ArgumentOutOfRangeException for an index outside the list.
            return factionList.ElementAt(index);
        }

        /***
         * Clocking function for the Faction that updates the state of each faction
         * in the game.
         * 
         * @param timeDifference -> The timeDifference between the states of the 
         *                          game.
         */
        public override void updateWorldObject(TimeUnit timeDifference)
        {
            for (int i = 0; i < factionList.Count(); ++i)
            {
                factionList[i].updateWorldObject(timeDifference);
            }
        }

        /***
         * Displays all of the factions where they belong on the world map.
         * 
         * @param mapWindowItem -> The map window where the factions will be
         *                         displayed.
         */
        public override void drawWorldObject(WorldMapItem mapWindowItem)
        {
            for (int i = 0; i < factionList.Count(); ++i)
            {
                // Each faction is placed relative to the manager's own position and drawn at its
                // scale.
                factionList.ElementAt(i).setHomeOrigin(homeOrigin + originCoord);
                factionList[i].setScale(scale);
                factionList[i].drawWorldObject(mapWindowItem);
            }
        }
    }
}
