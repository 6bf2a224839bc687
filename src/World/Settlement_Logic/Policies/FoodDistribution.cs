using System;
using System.Collections.Generic;
using System.Linq;

using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic.Policies
{
    /* FoodDistribution Policy
     * Parent class for the harvest policies.  Creates base harvest
     */
    abstract class FoodDistribution : Policy
    {
        /* Should find the food for the settlement and give it to the city.  This should represent
         * the level of organization a society has with handling food
         */
        protected void calculateBaseHarvest(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            int tempPopOut = 0;
            int pop = home.getPopulation();
            int surplus = home.getFoodSurplus();
            List<Tile> tiles = home.getTiles();
            //Go through each tile to see how much food is on it
            for (int i = 0; i < tiles.Count(); i++)
            {
                // Updater multipliers add to the base of 1, so a terrain bonus of 0.5 harvests at
                // 1.5.
                float harvestModifier = 1f;
                float healthModifier = 1.03f; //Base health recovery, just enough to exceed food loss
                String terrainType = tiles.ElementAt(i).getTerrainName();
                //Look at updater modifiers
                if (updater.getTileHarvestMultipliers().ContainsKey(terrainType))
                    harvestModifier += updater.getTileHarvestMultipliers()[terrainType];
                //Check updater modifers for Health improvements
                if (updater.getTileHealthMultipliers().ContainsKey(terrainType))
                    healthModifier += updater.getTileHealthMultipliers()[terrainType];
                //Find the food based off the tile modifiers
                tempPopOut += tiles.ElementAt(i).calculateMonthlySurplus(harvestModifier, healthModifier);
            }
            //Age and outside factors multiplier
            tempPopOut = (int)(tempPopOut * updater.getHarvestMultiplier());

            // Determine whether or not there is enough food for the population
            int popDif = tempPopOut - pop;

            //First off, go for a deficit if there is one (note: deficits are intentially heavy)
            if (popDif < 0)
            {
                // Each person eats one food. Output 80 for 100 people gives -20; a store of 30
                // covers it and leaves 10, while a store of 5 leaves a deficit of 15 and an empty
                // store.
                int tempFoodSurplus = surplus + popDif;
                if (tempFoodSurplus >= 0)
                {
                    //Not enough to accound for the bad harvest, but some food left
                    surplus += popDif;
                    popDif = 0;
                }
                //Not enough food even after finding new farms, just give it all to make up for the bad things that happened
                else
                {
                    //There is still a deficit
                    popDif += surplus;
                    surplus = 0;
                }
            }

            //Next up, handle any remaining deficit
            if (popDif < 0)
            {
                //1 food short = 1 less population/10
                pop += popDif/10;
                // The remaining deficit costs one person per 10 food, truncated toward zero, so a
                // shortfall of 15 costs 1 and under 10 costs none; a population reaching zero or
                // below is reset to 10.
                if (pop <= 0)
                    pop = 10;
            }
            //Then find the surplus and add it to the food surplus
            else if (popDif > 0)
            {
                // Any positive difference, however small, grows the population by the growth
                // factor, floored, and the full difference goes to the store.
                pop = (int)Math.Floor(pop * home.getPopGrowth());
                //Surplus available (its a modiefier since its so high)
                surplus += popDif;
            }

            //Assign the new population and food surplus
            home.setPopulation(pop);
            // The cap is applied after storing, at the settlement maximum plus the updater's
            // surplus modifier.
            home.setFoodSurplus(surplus);

            //Contain the food surplus
            if (home.getFoodSurplus() > home.getMaxSurplus() + updater.getSurplusModifier())
                home.setFoodSurplus(home.getMaxSurplus() + updater.getSurplusModifier());
        }

        // Empty function for update, needs to exist for base harvest method to be callable
        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        { }
    }
    /// <summary>
    /// The three harvest policies each run the same base harvest monthly and differ only in name.
    /// </summary>
    class CentralHarvest : FoodDistribution
    {
        public CentralHarvest()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "harvest";
            name = "Centralized Harvest";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseHarvest(home, updater, tileMap, timeDifference);
        }
    }

    class DistributedHarvest : FoodDistribution
    {
        public DistributedHarvest()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "harvest";
            name = "Distributed Harvest";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseHarvest(home, updater, tileMap, timeDifference);
        }
    }

    class WelfareHarvest : FoodDistribution
    {
        public WelfareHarvest()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "harvest";
            name = "Welfare Harvest";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseHarvest(home, updater, tileMap, timeDifference);
        }
    }
}
