/*
 * Defines three recruitment policies that share one base, whose monthly update does nothing, so in
 * the code shown they differ only in name. Each one is a root policy with an identical all-zero
 * belief profile from IdeologyValue(null).
 */
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic.Policies {
    class Recruitment : Policy {
        /// <summary>
        /// This empty override leaves the settlement untouched on every update for all three
        /// subclasses.
        /// </summary>
        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {}
    }

    class AristocraticElite : Recruitment {
        // The constructor.
        public AristocraticElite() {
            policyBeliefs = new IdeologyValue(null);
            type = "recruitment";
            name = "Aristocratic Elite Army";
            interval = "month";
            rootPolicy = true;
        }
    }

    class LevySoldiers : Recruitment {
        // The constructor.
        public LevySoldiers() {
            policyBeliefs = new IdeologyValue(null);
            type = "recruitment";
            name = "Levy Soldier Army";
            interval = "month";
            rootPolicy = true;
        }
    }

    class ProfessionalArmy : Recruitment {
        // The constructor.
        public ProfessionalArmy() {
            policyBeliefs = new IdeologyValue(null);
            type = "recruitment";
            name = "Professional Army";
            interval = "month";
            rootPolicy = true;
        }
    }
}
