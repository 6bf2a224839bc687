/*
 * Implements a monthly Civic that sets each agent's given motivation as a weighted blend of
 * sovereign, prefect and minister motivations. Three weights, Regionalism, Prefecture and
 * Dictatorship, scale a minister's own values, the settlement prefect's values and the
 * faction-wide totals. updateFaction builds the totals from the sovereign once and updates them
 * per settlement from the sovereign's military plan. It then walks every agent of every settlement
 * and picks the blend by the agent's role.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Mandate.World.Value_Logic;
using Mandate.World.Agent_Logic;
using Mandate.World.Settlement_Logic;

namespace Mandate.World.Faction_Logic.Civics
{
    class CommandChain : Civic
    {
        /// <summary>
        /// The default chain is pure dictatorship: only sovereign values reach ministers and
        /// prefects.
        /// </summary>
        public CommandChain() : base()
        {
            type = "command";
            interval = "month";
            intensity = new Dictionary<string, float>();
            intensity.Add("Regionalism", 0);
            intensity.Add("Prefecture", 0);
            intensity.Add("Dictatorship", 1);
        }

        /// <summary>
        /// Draws three integers from 0 to 99 and divides each by their sum, so the weights add up
        /// to 1; draws of 20, 30 and 50 give 0.2, 0.3 and 0.5.
        /// </summary>
        public CommandChain(Random r) : base()
        {
            type = "command";
            interval = "month";
            intensity = new Dictionary<string, float>();

            float t1 = r.Next(0, 100);
            float t2 = r.Next(0, 100);
            float t3 = r.Next(0, 100);
            float sum = t1+t2+t3;

            intensity.Add("Regionalism", t1/sum);
            intensity.Add("Prefecture", t2 / sum);
            intensity.Add("Dictatorship", t3 / sum);
        }

        public override void updateFaction(Faction faction, TimeUnit timeDifference)
        {
            MotivationValue totValues = new MotivationValue(null);

            // With a Dictatorship weight of zero the totals start empty, so agents receive no
            // sovereign values.
            if (intensity["Dictatorship"] > 0)
            {
                Agent sovereign = faction.getSovereign();
                totValues.findBeliefValueSum(sovereign.getAgentMotivation());
            }           


            for (int i = 0; i < faction.getSettlementList().Count; i++)//settlement
            {
                MotivationValue prefectValues = new MotivationValue(null);
                Settlement tempSet = faction.getSettlementList().ElementAt(i);

                PolicySet plist = tempSet.getPolicySet();

                // The sovereign's role must be a SovereignRole, or this cast throws.
                SovereignRole sR = (SovereignRole)faction.getSovereign().getAgentRole();

                // Runs before this settlement's agents are processed, so they see the totals as
                // updated for their own settlement.
                totValues.changeInternalValue("Militarization", sR.getSettlementMilitaryPlan(tempSet).getInternalValue("Defend"));


                // Prefect values are gathered only when the Prefecture weight is positive;
                // otherwise prefectValues stays empty.
                if (intensity["Prefecture"] > 0)
                {
                    Agent prefect = tempSet.getPrefect();
                    prefectValues.findBeliefValueSum(prefect.getAgentMotivation());
                }

                for (int j = 0; j < tempSet.getAgents().Count; j++)//person
                {

                    MotivationValue minValues = new MotivationValue(null);
                    Agent agnt = tempSet.getAgents().ElementAt(j);
                    MotivationValue newMotivation = new MotivationValue(null);
                    // A sovereign receives the totals unweighted, and an agent matching none of
                    // the three roles gets an empty motivation.
                    if (agnt.getAgentRole() is SovereignRole)
                    {
                        newMotivation.findBeliefValueSum(totValues);
                    }
                    if (agnt.getAgentRole() is MinisterRole)
                    {
                        minValues.findBeliefValueSum(agnt.getAgentMotivation());

                        // Every entry of each source is multiplied by its weight and truncated, so
                        // 40 at weight 0.5 gives 20, and the three results are then summed. The
                        // scaling is applied to getClone results rather than to totValues and
                        // prefectValues, which later agents also read.
                        Func<int, float, int> mult = (a, b) => (int)(a * b);
                        MotivationValue temp = totValues.getClone();
                       
                        temp.changeAllValues(mult, intensity["Dictatorship"]);
                        MotivationValue temp2 = prefectValues.getClone();
                        temp2.changeAllValues(mult, intensity["Prefecture"]);
                        MotivationValue temp3 = minValues.getClone();
                        temp3.changeAllValues(mult, intensity["Regionalism"]);

                        newMotivation.findBeliefValueSum(temp);
                        newMotivation.findBeliefValueSum(temp2);
                        newMotivation.findBeliefValueSum(temp3);

                        int totIntensity = 0;
                        
                        if(intensity["Dictatorship"] > 0)
                            totIntensity++;
                       
                        if(intensity["Prefecture"] > 0)
                            totIntensity++;

                        if (intensity["Regionalism"] > 0)
                            totIntensity++;

                        mult = (a, b) => (int)(a /b);
                    }
                    if(agnt.getAgentRole() is PrefectRole)
                    {
                        Func<int, float, int> mult = (a, b) => (int)(a * b);

                        // A prefect's weights are renormalized over Dictatorship and Prefecture
                        // alone, ignoring Regionalism, so 0.5 and 0.3 become 0.625 and 0.375.
                        float weightR = intensity["Dictatorship"];
                        float weightP = intensity["Prefecture"];
                        float tot = weightR + weightP;
                        weightR = weightR / tot;
                        weightP = weightP / tot;

                        MotivationValue temp = totValues.getClone();
                        temp.changeAllValues(mult, weightR);
                        MotivationValue temp2 = prefectValues.getClone();
                        temp2.changeAllValues(mult, weightP);

                        newMotivation.findBeliefValueSum(temp);
                        newMotivation.findBeliefValueSum(temp2);

                        int totIntensity = 0;

                        if (intensity["Dictatorship"] > 0)
                            totIntensity++;

                        if (intensity["Prefecture"] > 0)
                            totIntensity++;

                        mult = (a, b) => (int)(a / b);
                    }
                    // Runs for every agent, so the given motivation is replaced even when the role
                    // matched nothing.
                    agnt.setGivenMotivation(newMotivation);
                }
            }
        }
    }
}
