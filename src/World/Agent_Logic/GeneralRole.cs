/*
 * Drives a general agent through three stages, rallying to a friendly settlement, raising an army
 * there and then moving with that army. It picks both targets from the plan kept by the faction
 * sovereign. decideAction picks the friendly settlement with the highest "Rally" score and the
 * foreign one with the highest "Attack" score. The agent then travels to the rally point, waits
 * until the garrison is strong enough, splits off an army toward the attack target and afterwards
 * follows that army's position. Saved games restore the army and target through the two load
 * methods.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Mandate.Save_System;
using Mandate.World.Value_Logic;
using Mandate.World.Settlement_Logic;

namespace Mandate.World.Agent_Logic
{
    class GeneralRole : AgentRole
    {
        /// <summary>
        /// Once this is true, the rally and attack stages are skipped and only the position sync at
        /// the end of decideAction runs.
        /// </summary>
        private bool leadingArmy;
        private Settlement target; // For the role being on the map - not the settlement has been targeted!

        private Faction homeFaction;

        private Army ledArmy;

        public GeneralRole (Faction f) : base()
        {
            roleName = "General";
            homeFaction = f;
            leadingArmy = false;
            ledArmy = null;
        }

        /// <summary>
        /// Called when the agent changes faction, so that decideAction reads the new faction's
        /// sovereign plan.
        /// </summary>
        public override void updateFaction(Faction f)
        {
            this.homeFaction = f;
        }

        public Army getLedArmy(){
            return ledArmy;
        }

        public Settlement getArmyTarget(){
            return target;
        }

        public bool getLeadingArmy()
        {
            return leadingArmy;
        }

        public void setLeadingArmy(bool b)
        {
            leadingArmy = b;
        }

        /// <summary>
        /// The SaveLoader argument is not read; only the army reference is stored.
        /// </summary>
        public void loadLedArmy(SaveLoader saveLoader, Army a)
        {
            ledArmy = a;
        }

        public void loadArmyTarget(SaveLoader saveLoader, Settlement s)
        {
            target = s;
        }

        /**
         * Updates the general's specific needs
         */
        public override MotivationValue updateMotivation(MotivationValue motivation, TimeUnit timeDifference)
        {
            // The motivation is passed back unchanged, since generals have no needs of their own
            // here.
            return motivation;
        }

        public override void decideAction(MotivationValue motivation, Mission mission, Settlement home)
        {
            // Get the sovereign plan
            SovereignRole sovRole = (SovereignRole)homeFaction.getSovereign().getAgentRole();
            var fullPlan = sovRole.getSovereignPlan();

            // When the sovereign has made no plan yet, the general does nothing this turn.
            if (fullPlan == null)
            {
                return;
            }

            // If the general isn't in an army, decide whether to rally or to attack
            Settlement attackConsideration = null;
            Settlement rallyConsideration = null;
            float attackValue = 0;
            float rallyValue = 0;

            int c = 0;
            // The comparisons are strict, so a settlement scoring 0 or less is never chosen, and
            // on ties the earlier entry in the plan is kept.
            while (c < fullPlan.Count)
            {
                if (fullPlan.ElementAt(c).Key.getFaction() == childAgent.getFaction())
                {
                    // Rallying!
                    if (rallyValue < fullPlan.ElementAt(c).Value.getInternalValue("Rally"))
                    {
                        rallyConsideration = fullPlan.ElementAt(c).Key;
                        rallyValue = fullPlan.ElementAt(c).Value.getInternalValue("Rally");
                    }
                }
                else if (fullPlan.ElementAt(c).Key.getFaction() != childAgent.getFaction())
                {
                    // Attacking!
                    if (attackValue < fullPlan.ElementAt(c).Value.getInternalValue ("Attack"))
                    {
                        attackConsideration = fullPlan.ElementAt(c).Key;
                        attackValue = fullPlan.ElementAt(c).Value.getInternalValue("Attack");
                    }
                }
                c++;
            }

            
            // Rallying the General!
            if (childAgent.getSettlement() != rallyConsideration && rallyValue > 0 && !leadingArmy)
            {
                // Go to it, if we're not already making our way to it
                if (target != rallyConsideration)
                    childAgent.setDestination(rallyConsideration.getTileCoord());
                // The general leaves its current settlement before setting out, which sends it to
                // the first check below on this same call.
                if (home != null)
                {
                    home.removeAgent(childAgent);
                    childAgent.removeHomeSettlement();
                }

                childAgent.setOnMap(true);
            }

            if (childAgent.getSettlement() == null && childAgent.getOnMap() && !leadingArmy && rallyValue > 0)
            {
                // See if we've arrived
                Rectangle settlementOrigin = new Rectangle((int)rallyConsideration.getOrigin().X, (int)rallyConsideration.getOrigin().Y, Map_Creation.TileMap.getTileSize(), Map_Creation.TileMap.getTileSize());
                // Arrival means the agent's 32-pixel box overlaps the rally settlement's tile box.
                Rectangle agentOrigin = new Rectangle((int)childAgent.getOrigin().X, (int)childAgent.getOrigin().Y, 32, 32);
                target = rallyConsideration;

                if (settlementOrigin.Intersects(agentOrigin))
                {
                    childAgent.setOnMap(false);
                    rallyConsideration.addAgent(childAgent);
                    childAgent.setHomeSettlement(rallyConsideration);
                    // Updating the local home lets the attack check below use the rally settlement
                    // on this same call.
                    home = rallyConsideration;
                    target = null;
                }
            }

            // If the attack value is still worth going for, then lead the army
            if (childAgent.getSettlement() == rallyConsideration && !childAgent.getOnMap() && !leadingArmy && attackValue > 0)
            {
                // Establish the army
                if (home.getGarrison().getTotalQuantity() < (attackConsideration.getGarrison().getTotalQuantity() * 2.1) 
                    || home.getGarrison().getTotalQuantity() < 100){
                    // Wait to attack when ready
                    return;
                }
                

                // The garrison must be at least 100 and at least 2.1 times the target's garrison;
                // an enemy garrison of 60 needs 126.
                Troop leadtrp = new Troop();

                leadtrp.addTroop (childAgent.getSettlement().getGarrison());

                // The army takes attackValue percent of the infantry, plus all archers and
                // cavalry, since the whole garrison was copied in the line above.
                leadtrp.setInfantryQuan((int)(leadtrp.getInfantryQuan() * (attackValue / 100f)));

                // The garrison keeps the rest; with 200 infantry and an attackValue of 40, the
                // army gets 80 and 120 stay behind.
                childAgent.getSettlement().getGarrison().setArcherQuan(0);
                childAgent.getSettlement().getGarrison().setInfantryQuan((int)(childAgent.getSettlement().getGarrison().getInfantryQuan() * ((100 - attackValue) / 100f)));
                childAgent.getSettlement().getGarrison().setCavalryQuan(0);

                ledArmy = new Army(leadtrp, childAgent, childAgent.getOrigin());
                ledArmy.setHomeFaction(childAgent.getFaction());
                ledArmy.setDestination(attackConsideration.getTileCoord());

                home.removeAgent(childAgent); // We're out of here!

                childAgent.removeHomeSettlement(); // No longer at the home settlement.

                leadingArmy = true;

                // The army is registered with ArmyManager here, and this role keeps its own
                // reference to it in ledArmy.
                ArmyManager.addArmy(ledArmy);

                target = attackConsideration;
            }

            if (leadingArmy)
            {
                // While leading, the general's position is copied from the army on every call, so
                // the agent moves with its army.
                childAgent.setOrigin(ledArmy.getOrigin());
            }
        }
    }
}
