using System;
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

//abstract class which represents the laws a settlement is operating under
namespace Mandate.World.Settlement_Logic.Policies
{
    abstract class Law : Policy
    {
        //all laws will effect the settlements order
        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            //do not do anything globally
        }

        protected void calculateBaseOrder(Settlement home, TileMap tileMap, TimeUnit timeDifference)
        {
            int newOrder = home.getOrder();

            // Rate is 1.1 minus (population/250000) squared. It is above 1 only below about 79,000
            // people and negative above about 262,000, so 500000 gives -2.9 and order clamps to 0.
            float modifier = home.getPopulation()/250000.0f;
            home.setOrderRate(1.1f - modifier * modifier);

            float orderRate = home.getOrderRate();

            // Ceiling rounds any fraction up, and an order of 0 always stays 0.
            newOrder = (int)Math.Ceiling(newOrder * orderRate);

            if (newOrder > 100)
            {
                newOrder = 100;
            }

            if(newOrder < 0)
            {
                newOrder = 0;
            }

            //base order will stay the virtually same, and will change gradually to match their policy's
            home.setOrder(newOrder);           
        }
    }
}
