/*
 * Chooses a minister's next objective, but only when its mission holds none yet. A random draw
 * weighted by the motivation's Development and Militarization values decides between building in
 * the home settlement and raising troops there. findClosestBuilding supplies the building whose
 * values are nearest the motivation. updateMotivation returns the motivation unchanged.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Mandate.World.Value_Logic;
using Mandate.World.Settlement_Logic;

namespace Mandate.World.Agent_Logic
{
    class MinisterRole : AgentRole
    {
        public MinisterRole()
        {
            roleName = "Minister";
        }
        public override MotivationValue updateMotivation(MotivationValue motivation, TimeUnit timeDifference)
        {
            return motivation;
        }

        public override void decideAction(MotivationValue motivation, Mission mission, Settlement home)
        {
            if (mission.hasMission()) return;

            SovereignRole fac = (SovereignRole)home.getFaction().getSovereign().getAgentRole();
            SettlementPlan plan = fac.getSettlementMilitaryPlan(home);

            Random rand = new Random();

            int runningTotal = 0;
            runningTotal += motivation.getInternalValue("Development") + motivation.getInternalValue("Militarization");

            // pri falls in [0, runningTotal). With Development 30 and Militarization 20, draws 0
            // to 29 (30 of 50) lead to a building and draws 30 to 49 lead to troops.
            int pri = rand.Next(0, runningTotal);

            // When both values are zero, the draw is 0 and the minister sets no objective this
            // turn.
            if (runningTotal == 0) return;

            // If determined that the settlement needs buildings
            if (pri < motivation.getInternalValue("Development"))
            {
                // Find the available building whose values are closest to the agent's
                Building targetBuilding = findClosestBuilding(home.getAvailableBuildings(), motivation);

                // With no available buildings, no objective is set.
                if (targetBuilding == null) return;

                // otherwise build it
                targetBuilding = targetBuilding.createClone();

                // If a building with a value closer to agent has been found,
                // have minister complete objective to build the building in the settlement
                if (targetBuilding.getBuildCost() < home.getWealth())
                {
                    // The cost must be strictly below the settlement's wealth. The clone, not the
                    // listed entry, is both added to the mission and queued in the settlement.
                    mission.addBuildingObjective(targetBuilding, home);
                    home.addBuildProject(targetBuilding);
                }
            }
            else
            {
                // The troop branch also needs Militarization above 10, so a draw that lands here
                // can still end with no objective.
                if (motivation.getInternalValue("Militarization") > 10)
                {
                    Troop army = new Troop();
                    army.setInfantryQuan(40);

                    mission.addTroopObjective(army, home);
                }
            }

        }

        /// <summary>
        /// Returns the building with the smallest summed absolute difference from beliefVal. The
        /// strict comparison keeps the earliest building on a tie, and the result is null only for
        /// an empty list.
        /// </summary>
        private Building findClosestBuilding(List<Building> availableBuildings, BeliefValue beliefVal)
        {
            if (availableBuildings.Count == 0) return null;

            int min = Int32.MaxValue;
            Building minB = availableBuildings.ElementAt(0);

            for (int i = 0; i < availableBuildings.Count; ++i)
            {
                int dif = beliefVal.findTotalDifference(availableBuildings.ElementAt(i).getBuildingValue());
                if (min > dif)
                {
                    min = dif;
                    minB = availableBuildings.ElementAt(i);
                }
            }
            return minB;
        }
    }
}
