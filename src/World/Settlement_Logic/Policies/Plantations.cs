/*
 * Defines the Plantations land policy, a monthly root policy with an empty IdeologyValue and the
 * inherited no-op update.
 */
using Mandate.World.Value_Logic;

namespace Mandate.World.Settlement_Logic.Policies
{
    class Plantations : LandDistribution
    {
        public Plantations() : base()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "land";
            name = "Plantations";
            interval = "month";
            rootPolicy = true;
        }
    }
}
