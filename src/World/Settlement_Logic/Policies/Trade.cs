using System.Linq;
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic.Policies
{
    /// <summary>
    /// The four subclasses below differ only in name. Each one runs the same calculateBaseTrade, so
    /// tariff level changes nothing within this file.
    /// </summary>
    abstract class Trade : Policy
    {
        //trade calculations
        //very similar to taxation, but it deals with accumulating local resources
        //  and creating wealth from their sale

        //because each Trade policy can do it with a balancing component
        public override void updateSettlement(Settlement home, SettlementUpdater updater,
            TileMap tileMap, TimeUnit timeDifference)
        {

        }

        //cannot be instantiated
        protected Trade()
        {

        }

        //this determines the baseValue of trade (the accumulated value of all resources in the Settlement) 
        //  and modifies it according to higher-level tariffs
        public void calculateBaseTrade(Settlement home, SettlementUpdater updater, 
            TileMap tileMap, TimeUnit timeDifference)
        {
            //accumulated base trade value of all resources in all tiles of the Settlement
            int baseValue = 0;

            //calculates a base multiplier from tariff policies, manipulating current value,
            //  and whatever Ritual is enacted affecting luxury
            float multValue = updater.getTradeMultiplier();
            //allowing luxurious or frugal Rituals to intervene
            string ritualName = updater.getPolicySet().retrievePolicy("ritual").getName();
            // The ritual shifts the multiplier additively. A multiplier of 1.0 under "Imperial
            // Ritual" becomes 0.8. retrievePolicy("ritual") must return a policy, since getName is
            // called on it.
            if (ritualName == "Imperial Ritual")
                multValue += -0.2f;
            else if(ritualName == "Zhou Ritual")
                multValue += -0.1f;
            else if(ritualName == "Frugal Ritual")
                multValue += 0.05f;

            //loops through all resources, collects tradeable ones, and accumulates their value

            //loops through tiles
            for (int i = 0; i < home.getTiles().Count; i++)
            {
                Tile nextTile = home.getTiles().ElementAt(i);

                //loops through resources in each tile
                for (int j = 0; j < nextTile.getResources().Count; j++)
                {
                    Resource nextResource = nextTile.getResources().ElementAt(j);

                    //if the resource is tradeable
                    if (nextResource.isTradeable())
                    {
                        // Each resource is truncated on its own: 3 × 5 × 0.9 = 13.5 adds 13.
                        // Fractions lost this way add up across many resources.
                        baseValue = baseValue + (int)(nextResource.getQuantity()
                            * nextResource.getValue() * multValue);
                    }
                }//end inner for
            }//end outer for

            //setting wealth and installing military upkeep
            home.setWealth(home.getWealth() + baseValue);
            // Integer division: a garrison of 7 costs 3.
            int upkeep = (home.getGarrison().getTotalQuantity()) / 2;
            // These subtractions can take wealth below zero for a moment. Clamping to zero happens
            // only after both upkeeps, so the check has to stay last.
            home.setWealth(home.getWealth() - upkeep);

            //subtracting building upkeep last
            home.setWealth(home.getWealth() - updater.getBuildingUpkeep());

            //preventing negative wealth
            if (home.getWealth() < 0)
                home.setWealth(0);

            //END CALCULATIONS
        }
    }//end Trade

    //close to Protectionism
    //subtractive trade multiplier
    class HighTariffs : Trade
    {
        public HighTariffs()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "trade";
            name = "High Tariffs";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater,
            TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseTrade(home, updater, tileMap, timeDifference);
        }
    }

    //close to Mixed market
    //low-negative trade multiplier
    class MediumTariffs : Trade
    {
        public MediumTariffs()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "trade";
            name = "Medium Tariffs";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater,
            TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseTrade(home, updater, tileMap, timeDifference);
        }
    }

    //close to Socialism
    //low-positive trade multiplier
    class LowTariffs : Trade
    {
        public LowTariffs()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "trade";
            name = "Low Tariffs";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater,
            TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseTrade(home, updater, tileMap, timeDifference);
        }
    }

    //close to Free Market
    //none at all
    class FreeTrade : Trade
    {
        public FreeTrade()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "trade";
            name = "Free Trade";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater,
            TileMap tileMap, TimeUnit timeDifference)
        {
            calculateBaseTrade(home, updater, tileMap, timeDifference);
        }
    }
}
