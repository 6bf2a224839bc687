/*
 * Defines the Share Cropping land policy, a monthly root policy with an empty IdeologyValue and
 * the inherited no-op update.
 */
using Mandate.World.Value_Logic;

namespace Mandate.World.Settlement_Logic.Policies
{
    class ShareCropping : LandDistribution
    {
        public ShareCropping() : base()
        {
            policyBeliefs = new IdeologyValue(null);
            type = "land";
            name = "Share Cropping";
            interval = "month";
            rootPolicy = true;
        }
    }
}
