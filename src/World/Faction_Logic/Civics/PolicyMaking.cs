/*
 * Once a year, for each settlement of a faction, this civic blends three ideology sources into one
 * value and applies the policy set that the policy tree reports as closest to it. The sources are
 * the sovereign's motivation, the prefect's motivation and the average motivation of the
 * settlement's ministers. Each is scaled by its weight in the intensity dictionary that the
 * constructors fill. A source whose weight is zero is never read, so that agent is not looked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.World.Agent_Logic;
using Mandate.World.Settlement_Logic;
using Mandate.World.Settlement_Logic.Policies;
using Mandate.World.Value_Logic;

//a civic which determines a factions ideological bend


namespace Mandate.World.Faction_Logic.Civics
{
    class PolicyMaking : Civic
    {
        /// <summary>
        /// All three weights start at zero, so updateFaction looks up no agents and every scaled
        /// term is multiplied by zero.
        /// </summary>
        public PolicyMaking()
            : base()
        {
            type = "administration";

            interval = "year";

            intensity = new Dictionary<String, float>();

            intensity.Add("Regionalism", 0.0f);
            intensity.Add("Prefecture", 0.0f);
            intensity.Add("Dictatorship", 0.0f);
        }

        public PolicyMaking(Random r)
            : base()
        {
            type = "administration";

            interval = "year";

            intensity = new Dictionary<String, float>();

            // Each raw weight is a whole number from 0 to 99.
            float regionalism = r.Next(0, 100);
            float prefecture = r.Next(0, 100);
            float dictator = r.Next(0, 100);

            // Dividing by the sum makes the three weights add up to 1; for example, raw
            // regionalism 20, prefecture 30 and dictatorship 50 give 0.2, 0.3 and 0.5.
            float sum = dictator + prefecture + regionalism;

            intensity.Add("Regionalism", regionalism / sum);
            intensity.Add("Prefecture", prefecture / sum);
            intensity.Add("Dictatorship", dictator / sum);
        }

        public override void updateFaction(Faction faction, TimeUnit timeDifference)
        {
            IdeologyValue sovereignValues = new IdeologyValue(null);

            //dictator ideals will match the sovereigns
            if (intensity["Dictatorship"] > 0)
            {
                //get the sovereigns ideals
                Agent sovereign = faction.getSovereign();

                // The sovereign's values are summed once, before the settlement loop, and reused
                // in every settlement's blend.
                sovereignValues.findBeliefValueSum(sovereign.getAgentMotivation());
            }

            //go through each settlement our faction has
            for (int i = 0; i < faction.getSettlementList().Count; ++i)
            {
                //regionalist is based upon the ministers average motivation
                IdeologyValue averageValues = new IdeologyValue(null);

                //prefecture is based upon the prefect
                IdeologyValue prefectValues = new IdeologyValue(null);

                Settlement set = faction.getSettlementList().ElementAt(i);

                //get the minister's average ideals
                if (intensity["Regionalism"] > 0)
                {
                    int ministers = 0;
                    for (int j = 0; j < set.getAgents().Count; ++j)
                    {
                        Agent agent = set.getAgents().ElementAt(j);

                        if (agent.getAgentRole() is MinisterRole)
                        {
                            ministers++;
                            averageValues.findBeliefValueSum(agent.getAgentMotivation());
                        }
                    }

                    // The divisor truncates toward zero, so a summed value of 250 across 3
                    // ministers averages to 83.
                    Func<int, float, int> func = (int a, float b) => (int)(a / b);

                    // With no ministers the division is skipped, and averageValues stays as it was
                    // created.
                    if (ministers > 0)
                    {
                        averageValues.changeAllValues(func, ministers);
                    }
                }

                //get the prefect's ideals
                if (intensity["Prefecture"] > 0)
                {
                    Agent prefect = set.getPrefect();

                    prefectValues.findBeliefValueSum(prefect.getAgentMotivation());
                }

                //now 'scale' the ideals by their intensity, and then add them together to find our sum
                Func<int, float, int> intense = (int a, float b) => (int)(a * b);

                IdeologyValue i1 = sovereignValues.getClone();
                i1.changeAllValues(intense, intensity["Dictatorship"]);
                IdeologyValue i2 = prefectValues.getClone();
                i2.changeAllValues(intense, intensity["Prefecture"]);
                IdeologyValue i3 = averageValues.getClone();
                i3.changeAllValues(intense, intensity["Regionalism"]);

                BeliefValue sum = new IdeologyValue(null);

                // With the random constructor's weights adding up to 1, the three scaled terms
                // together form a weighted blend of the sources.
                sum.findBeliefValueSum(i1);
                sum.findBeliefValueSum(i2);
                sum.findBeliefValueSum(i3);

                //search the policy tree for a policy set closest to the above value
                PolicyTree policyTree = PolicyTree.getPolicyTree();

                List<Policy> policySet = policyTree.findClosestPolicySet(sum);

                foreach (Policy policy in policySet)
                {
                    set.swapPolicy(policy);
                }
            }
        }
    }
}
