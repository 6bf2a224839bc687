using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Settlement_Logic
{
    class BuildingSet
    {
        /// <summary>
        /// Keyed by building name, so two buildings with the same name can never both be stored.
        /// </summary>
        private Dictionary<string, Building> buildingList;

        private Settlement homeSettlement;

        //the default constructor for the buildingset, which will need to be loaded from file
        public BuildingSet(Settlement settlement)
        {
            homeSettlement = settlement;

            buildingList = new Dictionary<string, Building>();
        }

        //the constructor overload used while loading from file
        public BuildingSet(Settlement settlement, Dictionary<string, Building> set)
        {
            homeSettlement = settlement;

            // The given dictionary is kept by reference, not copied, so the caller's later changes
            // show up here.
            buildingList = set;
        }

        //this method adds a building to our settlement
        public void addBuilding(Building building)
        {
            // A building whose name is already present is ignored and the first one stays.
            if (!buildingList.ContainsKey(building.getName()))
            {
                buildingList.Add(building.getName(), building);
            }
        }

        //this method removes the target building from our buildingSet if it is present
        public void removeBuilding(Building building)
        {
            if (buildingList.ContainsKey(building.getName()))
            {
                buildingList.Remove(building.getName());
            }
        }

        //this method determines whether a building is in the buildinglist
        public bool containsBuilding(Building building)
        {
            if (buildingList.ContainsKey(building.getName()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// this method gets all the building variants our BuildingSet has
        /// <returns> the BuildingVariant set </returns>
        /// </summary>
        public List<Building> getAllChildren()
        {
            Building currentBuilding;

            List<Building> buildingVariants = new List<Building>();

            // Children of every building are flattened into one list with duplicates kept; an
            // empty set gives an empty list.
            for (int i = 0; i < buildingList.Count; ++i)
            {
                //get building
                currentBuilding = buildingList.ElementAt(i).Value;

                //get children
                for (int j = 0; j < currentBuilding.getChildren().Count; ++j)
                {
                    buildingVariants.Add(currentBuilding.getChildren().ElementAt(j));
                }
            }

            return buildingVariants;
        }

        //this function will get a building at a specified index, in the dictionary
        public Building getBuilding(int i)
        {
            // Index follows dictionary enumeration order, which is not guaranteed to match
            // insertion order; an out-of-range index throws.
            return buildingList.ElementAt(i).Value;
        }
    }
}
