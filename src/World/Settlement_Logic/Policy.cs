/*
 * Holds the descriptive fields every policy exposes through getters; subclasses set them in their
 * constructors and supply the per-settlement update.
 */
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic
{
    abstract class Policy
    {
        /// <summary>
        /// type is the key PolicySet files a policy under, so policies with the same type compete
        /// for one slot.
        /// </summary>
        protected string type;

        protected string name;

        protected string interval;

        protected bool rootPolicy;

        protected BeliefValue policyBeliefs;

        public Policy()
        {
        }

        public string getType()
        {
            return type;
        }

        public string getName()
        {
            return name;
        }

        public string getInterval()
        {
            return interval;
        }

        public bool isRoot()
        {
            return rootPolicy;
        }

        public BeliefValue getPolicyBeliefs()
        {
            return policyBeliefs;
        }

        public abstract void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference);
    }
}
