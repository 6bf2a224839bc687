using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.Save_System;
using Mandate.World.Settlement_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Agent_Logic
{
    /// <summary>
    /// Tracks one objective for a settlement. The add methods accept a new objective only while
    /// neither is set. updateMission clears the objective once the settlement no longer lists it as
    /// a project.
    /// </summary>
    class Mission
    {
        //Both a Troop and a Building cannot be a Mission Objective

        //A Troop Objective takes Wealth away from the Settlement and apportions it to the building of Troops.

        //A Mission will remove itself once the desired outcome is reached.

        Building buildingObjective;
        Troop troopObjective;

        Troop currentTroop;

        //Default Constructor
        public Mission()
        {
            
        }

        //Adding new Objective
            public void addBuildingObjective(Building b, Settlement s)
            {
                if (troopObjective == null && buildingObjective == null)
                {
                    // A settlement that cannot cover the whole build cost gets no objective and is
                    // charged nothing.
                    if (s.getWealth() < b.getBuildCost())
                        return;

                    // The full cost is paid once, here. Updates only reduce build time, and
                    // loading a saved objective does not charge again.
                    s.setWealth(s.getWealth() - b.getBuildCost());

                    buildingObjective = b;
                    s.addBuildProject(b);
                }
            }

            /// <summary>
            /// Nothing is charged up front for troops; updateMission spends 10 wealth per soldier
            /// as they are raised.
            /// </summary>
            public void addTroopObjective(Troop t, Settlement s)
            {
                    if (buildingObjective == null && troopObjective == null)
                    {
                        troopObjective = t;
                        // Progress restarts from an empty Troop with every new troop objective.
                        currentTroop = new Troop();
                        s.addTroopProject(t);
                    }
            }

            //Removing new Objective
            public void removeBuildingObjective(Settlement s)
            {
                s.removeBuildProject(buildingObjective);
                buildingObjective = null;
            }

            public void removeTroopObjective(Settlement s)
            {
                s.removeTroopProject(troopObjective);
                troopObjective = null;
            }

            //Update Mission - Essentially like a TargetUpdater that duplicates the Settlement's motivations
            public void updateMission(Settlement s)
            {
                //The Mission shouldn't ever be updated with both a troop and building objective.  If that happens throw an exception
                if (troopObjective != null && buildingObjective != null)
                    throw new Exception("Agent has mission conflict.");

                //Dealing with troop missions
                if (troopObjective != null)
                {
                    //If the quantity of the current Troop matches the one designated as an objective, move it to the Garrison
                    if (currentTroop.compareQuantity(troopObjective) > 0)
                    {
                        // The objective Troop itself goes to the garrison. It leaves the troop
                        // projects here, so the check below clears the objective in the same
                        // update.
                        s.removeTroopProject(troopObjective);
                        s.getGarrison().addTroop(troopObjective);
                    }
                    else
                    {
                        //Calculate how many can be built this turn
                        int production = s.getProductionRate();
                        // Example: rate 500, population 300, wealth 1000, objective 50. The rate
                        // exceeds population, so production is 30. That is under 50 and under
                        // 1000/10, so 30 infantry are raised, population drops by 30 and wealth by
                        // 300. Below 100 population or wealth, nothing is raised.
                        if (s.getPopulation() < 100 || s.getWealth() < 100)
                        {
                            production = 0;
                        }
                        else if (production > s.getPopulation())
                        {
                            production = s.getPopulation() / 10;
                        }
                        if (production > troopObjective.getTotalQuantity())
                            production = troopObjective.getTotalQuantity();
                        // Capping at a tenth of wealth keeps the charge of 10 per soldier within
                        // the wealth on hand.
                        if (production > s.getWealth() / 10)
                            production = s.getWealth() / 10;

                        currentTroop.setInfantryQuan(currentTroop.getInfantryQuan() + production);

                        //The population goes down (for the sake of eventual combat) because of the increased military
                        //	Wealth goes down because money is being spent
                        s.setPopulation(s.getPopulation() - production);
                        s.setWealth(s.getWealth() - (production * 10));
                    }

                    List<Troop> troopMissions = s.getTroopProjects();

                    if (!troopMissions.Contains(troopObjective))
                        removeTroopObjective(s);
                }

                //Dealing with Building Missions
                //	Buildings are finished once their required build time hits 0
                else if (buildingObjective != null)
                {
                    //Once build time is finished, remove from Settlement's BuildingProjects and add to the Building List
                    //The Mission is removed once its Building is no longer among the Settlement's BuildingProjects
                    if (buildingObjective.getBuildTime() <= 0)
                    {
                        s.removeBuildProject(buildingObjective);
                        s.addBuilding(buildingObjective);
                    }
                    //Decrements the remaining build time by the Settlement's production rate
                    else
                    {
                        // With build time 10 and rate 4 this gives 6, 2, then -2. Completion is
                        // found on the next update, one update after the time runs out.
                        buildingObjective.setBuildTime(buildingObjective.getBuildTime() - s.getProductionRate());
                    }

                    //Removing the Building Mission
                    Dictionary<string, Building> buildingMissions = s.getBuildingProjects();

                    // Building projects are keyed by name, so the lookup goes through the
                    // objective's name.
                    if (!buildingMissions.ContainsKey(buildingObjective.getName()))
                        removeBuildingObjective(s);
                }
        }  //End of Update

            //Check if Mission exists
            public bool hasMission()
            {
                if (troopObjective != null || buildingObjective != null)
                    return true;
                else
                    return false;
            }


            public bool hasBuildingMission()
            {
                // Each check requires the other objective to be empty, so with both set hasMission
                // is true while neither of these is.
                if (buildingObjective != null && troopObjective == null)
                    return true;
                else
                    return false;
            }

            public bool hasTroopMission()
            {
                if (buildingObjective == null && troopObjective != null)
                    return true;
                else
                    return false;
            }

            //returns objective items
            public Building getBuildingObjective()
            {
                if (buildingObjective != null)
                    return buildingObjective;
                else
                    return null;
            }

            public Troop getTroopObjective()
            {
                if (troopObjective != null)
                    return troopObjective;
                else
                    return null;
            }

        public Troop getCurrentTroop()
        {
            // Progress set by loadCurrentTroop stays hidden here until a troop objective exists.
            if (troopObjective != null)
                return currentTroop;
            else
                return null;
        }

        public void loadCurrentTroop(SaveLoader saveLoader, Troop current)
        {
            currentTroop = current;
        }

        //a building objective read from a save was paid for when it was begun
        public void loadBuildingObjective(SaveLoader saveLoader, Building b, Settlement s)
        {
            // Unlike addBuildingObjective, this neither checks for an existing objective nor
            // charges wealth.
            buildingObjective = b;
            s.addBuildProject(b);
        }

    }//End Mission.cs
}
