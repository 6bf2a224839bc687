/*
 * Defines the Harsh Law policy, a monthly law whose settlement update hands off entirely to the
 * order calculation shared by all laws.
 */
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic.Policies
{
    class HarshLaw : Law
    {
        public HarshLaw() : base()
        {
            policyBeliefs = new IdeologyValue(null);

            type = "law";

            name = "Harsh Law";

            interval = "month";

            rootPolicy = true;
        }

        //the harsh law recalculates the settlement's base order
        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            // Order is scaled by 1.1 minus the square of population over 250000, then rounded up.
            calculateBaseOrder(home, tileMap, timeDifference);
        }
    }
}
