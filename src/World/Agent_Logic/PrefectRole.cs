/*
 * Defines the Prefect agent role, which returns motivation unchanged on each update and does
 * nothing when asked to decide an action.
 */
using Mandate.World.Value_Logic;
using Mandate.World.Fuzzy_Logic;

namespace Mandate.World.Agent_Logic {
    class PrefectRole : AgentRole {
        public PrefectRole() {
            roleName = "Prefect";
        }

        public override MotivationValue updateMotivation(MotivationValue motivation, TimeUnit timeDifference) {
            return motivation;
        }

        public override void decideAction(MotivationValue motivation, Mission mission, Settlement home) {
        }
    }
}
