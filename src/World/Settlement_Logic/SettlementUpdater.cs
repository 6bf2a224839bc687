/*
 * Keeps a settlement's policy set and the running totals of every bonus its buildings grant, and
 * drives the settlement's periodic updates. Settlement.addBuilding and removeBuilding call in here
 * so each building's values are added or subtracted once, and policies receive this object in
 * updateSettlement so they can read those totals through the accessors. updateSettlement takes the
 * elapsed time and decides, from which time units changed, whether agent missions run and which
 * policies run.
 */
using System.Collections.Generic;
using System.Linq;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic
{
    class SettlementUpdater
    {
        //policies and buildings are objects that contain multipliers
        //any modifier that is not food surplus or culture is stored in the updater
        //they only store updater multipliers - master multipliers are located in updater
        private BuildingSet buildingSet;
        private PolicySet policySet;
        private Settlement homeSettlement;
        private TileMap tileMap;

        //master multipiers
        protected Dictionary<string, float> tileHarvestMultipliers; //multiplies food surplus of base tile
        /// <summary>
        /// Keyed by terrain name as given in each building's tile maps; a terrain no added building
        /// has mentioned has no entry at all.
        /// </summary>
        protected Dictionary<string, float> tileHealthMultipliers; //multiplies health of city
        /// <summary>
        /// The master multipliers start at 1 (health at 1.1) and the int modifiers at 0, and each
        /// building shifts them by adding its own values.
        /// </summary>
        protected float harvestMultiplier; //multiply food surplus
        protected float orderMultiplier;
        protected float healthMultiplier;
        protected float productionMultiplier;
        protected float cultureMultiplier; //modifies the culture modifier
        protected float tradeMultiplier;
        //modifiers
        protected int surplusModifier; //food surplus
        protected int cultureModifier; //accumulates culture and pushes settlement borders
        protected int moraleModifier; //restores morale to troops via veterancy loss
        protected int experienceModifier; //allows troops to gain more veterancy
        protected int techModifier; //research capacity
        //costs
        protected int buildingUpkeep; //accumulative upkeep

        public SettlementUpdater(Settlement home, TileMap map)
        {
            homeSettlement = home;
            tileMap = map;
            policySet = new PolicySet(home);
            buildingSet = new BuildingSet(home);
            tileHarvestMultipliers = new Dictionary<string,float>();
            tileHealthMultipliers = new Dictionary<string, float>();
            harvestMultiplier = 1;
            orderMultiplier = 1;
            healthMultiplier = 1.1f;
            productionMultiplier = 1;
            cultureMultiplier = 1;
            tradeMultiplier = 1;
            surplusModifier = 0;
            cultureModifier = 0;
            moraleModifier = 0;
            experienceModifier = 0;
            techModifier = 0;       
            buildingUpkeep = 0;
        }

        /// <summary>
        /// Negative time components are clamped to zero first, so a negative field can never
        /// trigger an update.
        /// </summary>
        public void updateSettlement(TimeUnit timeDifference) //updates the settlement in terms of the time difference
        {
            //hard checks
            if (timeDifference.year < 0) timeDifference.year = 0;
            if (timeDifference.season < 0) timeDifference.season = 0;
            if (timeDifference.month < 0) timeDifference.month = 0;
            if (timeDifference.day < 0) timeDifference.day = 0;
            if (timeDifference.daySegment < 0) timeDifference.daySegment = 0;

            // Nothing runs unless at least one day passed; a difference made only of day segments
            // is ignored.
            if (timeDifference.day != 0 || timeDifference.month != 0 || timeDifference.season != 0 || timeDifference.year != 0)
            {
                //update agent missions
                for (int i = 0; i < homeSettlement.getAgents().Count; i++)
                {
                    // Each agent's mission is updated once per call, however many days the
                    // difference spans.
                    Agent agent = homeSettlement.getAgents().ElementAt(i);
                    agent.getMission().updateMission(homeSettlement);
                }
                //update policies
                for (int i = 0; i < policySet.getPolicyList().Count; i++)
                {
                    Policy temp = policySet.getPolicy(i);
                    // Only root policies are run here.
                    if (temp.isRoot())
                    {
                        // Intervals cascade: a year change runs month, season and year policies, a
                        // season change runs month and season ones, a month change runs month ones
                        // only. Example: season 1 and year 0 runs month and season policies but
                        // not year ones, and a change of days alone runs none.
                        if (temp.getInterval() == "month" && (timeDifference.month != 0 || timeDifference.season != 0 || timeDifference.year != 0))
                            temp.updateSettlement(homeSettlement, this, tileMap, timeDifference);
                        if (temp.getInterval() == "season" && (timeDifference.season != 0 || timeDifference.year != 0))
                            temp.updateSettlement(homeSettlement, this, tileMap, timeDifference);
                        if (temp.getInterval() == "year" && timeDifference.year != 0)
                            temp.updateSettlement(homeSettlement, this, tileMap, timeDifference);
                    }
                }
            }
        }

        //ACCESSORS AND MUTATORS
        public PolicySet getPolicySet()
        {
            return policySet;
        }

        public void addPolicy(Policy policy)
        {
            policySet.addPolicy(policy);
        }

        public void removePolicy(Policy policy)
        {
            policySet.removePolicy(policy);
        }

        public void swapPolicy(Policy policy)
        {
            policySet.swapPolicy(policy);
        }

        public Dictionary<string, float> getTileHarvestMultipliers()
        {
            return tileHarvestMultipliers;
        }

        public Dictionary<string, float> getTileHealthMultipliers()
        {
            return tileHealthMultipliers;
        }

        public float getHarvestMultiplier()
        {
            return harvestMultiplier;
        }

        public float getOrderMultiplier()
        {
            return orderMultiplier;
        }

        public float getHealthMultiplier()
        {
            return healthMultiplier;
        }

        public float getProductionMultiplier()
        {
            return productionMultiplier;
        }

        public float getCultureMultiplier()
        {
            return cultureMultiplier;
        }

        public float getTradeMultiplier()
        {
            return tradeMultiplier;
        }

        public int getSurplusModifier()
        {
            return surplusModifier;
        }

        public int getCultureModifier()
        {
            return cultureModifier;
        }

        public int getMoraleModifier()
        {
            return moraleModifier;
        }

        public int getExpModifier()
        {
            return experienceModifier;
        }

        public int getTechModifier()
        {
            return techModifier;
        }

        public int getBuildingUpkeep()
        {
            return buildingUpkeep;
        }

        //BUILDING SET OPERATIONS
        public void addBuilding(Building b)
        {
            // A building already in the set is skipped, so its bonuses are never counted twice.
            if (buildingSet.containsBuilding(b))
                return;
            if (b.getTileHarvestMultipliers() != null)
            {
                // GetValueOrDefault gives 0 for a terrain seen for the first time, so the first
                // building sets the entry and later ones add to it, e.g. 0.2 then 0.1 gives 0.3.
                foreach (KeyValuePair<string, float> terrain in b.getTileHarvestMultipliers())
                    tileHarvestMultipliers[terrain.Key] = tileHarvestMultipliers.GetValueOrDefault(terrain.Key) + terrain.Value;
            }

            if (b.getTileHealthMultipliers() != null) 
            {
                foreach (KeyValuePair<string, float> terrain in b.getTileHealthMultipliers())
                    tileHealthMultipliers[terrain.Key] = tileHealthMultipliers.GetValueOrDefault(terrain.Key) + terrain.Value;
            }

            // Every multiplier and modifier grows by the building's own value; e.g. a building
            // with a health multiplier of 0.2 lifts the starting 1.1 to 1.3.
            harvestMultiplier += b.getHarvestMultiplier();
            orderMultiplier += b.getOrderMultiplier();
            healthMultiplier += b.getHealthMultiplier();
            productionMultiplier += b.getProductionMultiplier();
            cultureMultiplier += b.getCultureMultiplier();
            tradeMultiplier += b.getTradeMultiplier();
            surplusModifier += b.getSurplusModifier();
            cultureModifier += b.getCultureModifier();
            moraleModifier += b.getMoraleModifier();
            experienceModifier += b.getExpModifier();
            techModifier += b.getTechModifier();
            buildingUpkeep += b.getBuildingUpkeep();
            // Defense is stored on the settlement rather than here, so it is adjusted there
            // through its accessors.
            homeSettlement.setDefense(homeSettlement.getDefense() + b.getDefenseMultiplier());
            // The building joins the set only after all of its values are applied.
            buildingSet.addBuilding(b);
        }

        public void removeBuilding(Building b)
        {
            // Subtracts exactly what addBuilding added, and only for a building in the set, so
            // adding and then removing the same building returns every total to its earlier value
            // as long as the building reports the same values both times.
            if (!buildingSet.containsBuilding(b))
                return;
            if (b.getTileHarvestMultipliers() != null)
            {
                foreach (KeyValuePair<string, float> terrain in b.getTileHarvestMultipliers())
                    tileHarvestMultipliers[terrain.Key] -= terrain.Value;
            }

            if (b.getTileHealthMultipliers() != null)
            {
                foreach (KeyValuePair<string, float> terrain in b.getTileHealthMultipliers())
                    tileHealthMultipliers[terrain.Key] -= terrain.Value;
            }

            harvestMultiplier -= b.getHarvestMultiplier();
            orderMultiplier -= b.getOrderMultiplier();
            healthMultiplier -= b.getHealthMultiplier();
            productionMultiplier -= b.getProductionMultiplier();
            cultureMultiplier -= b.getCultureMultiplier();
            tradeMultiplier -= b.getTradeMultiplier();
            surplusModifier -= b.getSurplusModifier();
            cultureModifier -= b.getCultureModifier();
            moraleModifier -= b.getMoraleModifier();
            experienceModifier -= b.getExpModifier();
            techModifier -= b.getTechModifier();
            buildingUpkeep -= b.getBuildingUpkeep();
            // Defense is taken back off the settlement by the same amount addBuilding put on.
            homeSettlement.setDefense(homeSettlement.getDefense() - b.getDefenseMultiplier());
            // The building leaves the set last, after all of its values are subtracted.
            buildingSet.removeBuilding(b);
        }
    }
}
