/*
 * Base for land policies; its settlement update does nothing, so subclasses supply only
 * identifying fields.
 */
using Mandate.Map_Creation;
using Mandate.World.Value_Logic;

namespace Mandate.World.Settlement_Logic.Policies
{
    abstract class LandDistribution : Policy
    {
        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {}
    }
}
