/*
 * Defines the Privatized Land policy, a monthly root policy with an empty IdeologyValue and the
 * inherited no-op update.
 */
using Mandate.World.Value_Logic;

namespace Mandate.World.Settlement_Logic.Policies
{
    class PrivatizedLand : LandDistribution
    {
        public PrivatizedLand() : base()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "land";
            name = "Privatized Land";
            interval = "month";
            rootPolicy = true;
        }

    }
}
