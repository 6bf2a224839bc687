/*
 * Defines a general tax policy and two named kinds, nobility tax and property tax. Each kind sets
 * the type "tax", a monthly interval, the root flag and a belief value, and their settlement
 * updates do nothing.
 */
using Mandate.Map_Creation;
using Mandate.World.Value_Logic;

namespace Mandate.World.Settlement_Logic.Policies
{
    class Tax : Policy
    {
        #region Constructor

        public Tax() : base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Plain Tax sets no fields, so its type, name and interval stay null.
        /// </summary>
        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
        }

        #endregion
    }

    class NobilityTax : Tax
    {
        #region Constructor

        public NobilityTax() : base()
        {
            policyBeliefs = new IdeologyValue(null);

            // Both taxes share the type "tax", and PolicySet is keyed by type, so a set holds at
            // most one of them at a time.
            type = "tax";

            name = "Nobility Tax";

            interval = "month";

            rootPolicy = true;
        }

        #endregion

        #region Methods

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
        }

        #endregion
    }

    class PropertyTax : Tax
    {
        #region Constructor

        public PropertyTax()
            : base()
        {
            policyBeliefs = new IdeologyValue(null);

            type = "tax";

            name = "Property Tax";

            interval = "month";

            rootPolicy = true;
        }

        #endregion

        #region Methods

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
        }

        #endregion
    }
}
