/*
 * Defines the default monthly health policy: it sets a settlement's health to the updater's health
 * multiplier, and population growth to that multiplier minus the square of population over
 * 300,000.
 */
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic.Policies {
    class HealthDefault : Policy {
        public HealthDefault() {
            policyBeliefs = new IdeologyValue(null);
            type = "health";
            name = "City Health";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference) {
            float ratioToMax = home.getPopulation() / 300000f;
            float multiplier = updater.getHealthMultiplier();

            home.setHealth(multiplier);
            // With a multiplier of 1 and 150,000 people, the ratio is 0.5, so growth is 1 - 0.25 =
            // 0.75.
            home.setPopGrowth(multiplier - ((ratioToMax) * (ratioToMax)));
        }
    }
}
