using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.Save_System;
using Mandate.Map_Creation;
using Mandate.World.Fuzzy_Logic;
using Mandate.World.Value_Logic;
using Microsoft.Xna.Framework;

namespace Mandate.World.Agent_Logic
{
    /// <summary>
    /// Keeps one SettlementPlan per settlement: "Attack" for other factions' settlements, "Defend"
    /// and "Rally" for the home faction's, all rebuilt on each monthly decision.
    /// </summary>
    class SovereignRole : AgentRole {
        private Dictionary<Settlement, SettlementPlan> sovereignPlan;
        private Faction homeFaction; //Used to store who owns them
        private FuzzyController attackAI;
        private FuzzyController defenseAI;
        private FuzzyController rallyAI;

        public SovereignRole(Faction f) {
            roleName = "Sovereign";
            //Initialize dictionary
            sovereignPlan = new Dictionary<Settlement, SettlementPlan>();
            //Save faction information
            homeFaction = f;
            attackAI = new FuzzyController();
            defenseAI = new FuzzyController();
            rallyAI = new FuzzyController();

            // Each controller receives its inputs in the order its variables are added here, so
            // keep these orders matched with the values decideMilitaryAction adds to fuzzyInput.
            FuzzyReader fuzzyRead = new FuzzyReader("Sovereign Fuzzy");
            attackAI.addFuzzyVariable(fuzzyRead.getFuzzyVariable("City Proximity"));
            attackAI.addFuzzyVariable(fuzzyRead.getFuzzyVariable("City Defenses"));
            attackAI.addRule(fuzzyRead.getFuzzyRule("Low Priority"));
            attackAI.addRule(fuzzyRead.getFuzzyRule("Medium Priority"));
            attackAI.addRule(fuzzyRead.getFuzzyRule("High Priority"));
            attackAI.addOutputVariable(fuzzyRead.getFuzzyVariable("City Priority Output"));

            defenseAI.addFuzzyVariable(fuzzyRead.getFuzzyVariable("Threat Proximity"));
            defenseAI.addFuzzyVariable(fuzzyRead.getFuzzyVariable("Garrison Percentage")); //Garrison/Pop
            defenseAI.addRule(fuzzyRead.getFuzzyRule("Low Defense"));
            defenseAI.addRule(fuzzyRead.getFuzzyRule("Medium Defense"));
            defenseAI.addRule(fuzzyRead.getFuzzyRule("High Defense"));
            defenseAI.addOutputVariable(fuzzyRead.getFuzzyVariable("City Defense Output"));

            rallyAI.addFuzzyVariable(fuzzyRead.getFuzzyVariable("City Faction Defense Ratio"));
            rallyAI.addFuzzyVariable(fuzzyRead.getFuzzyVariable("Defense Priority"));
            rallyAI.addRule(fuzzyRead.getFuzzyRule("Low Rally"));
            rallyAI.addRule(fuzzyRead.getFuzzyRule("Medium Rally"));
            rallyAI.addRule(fuzzyRead.getFuzzyRule("High Rally"));
            rallyAI.addOutputVariable(fuzzyRead.getFuzzyVariable("City Rally Output"));
        }

        public Dictionary<Settlement, SettlementPlan> getSovereignPlan() {
            return sovereignPlan;
        }

        //Returns a settlement plan from the given settlement if it exists
        public SettlementPlan getSettlementMilitaryPlan(Settlement s) {
            // A missing settlement gets a new empty plan that is not stored, so changes made to it
            // are lost.
            if (sovereignPlan.ContainsKey(s))
                return sovereignPlan[s]; 
            else
                return new SettlementPlan(); //Output empty if goes wrong..
        }

        //Loads another sovereign's decisions (currently unused)
        public void loadSettlementPlan(SaveLoader saveLoader, Dictionary<Settlement, SettlementPlan> sP) {
            // The dictionary is kept by reference, and the next monthly decision clears it.
            sovereignPlan = sP;
        }

        public override void updateFaction(Faction f) {
            homeFaction = f;
        }

        /* Updates the leader's needs and plans for the faction 1 month at a time
         */
        public override MotivationValue updateMotivation(MotivationValue motivation, TimeUnit timeDifference) {
            // Any nonzero month difference triggers exactly one decision, however many months
            // passed.
            if(timeDifference.month != 0) {
                decideMilitaryAction(motivation);
            }
            return motivation;
        }

        //The Sovereign isn't concered with missions but needs to have this function
        public override void decideAction(MotivationValue motivation, Mission mission, Settlement home) {
        }

        //Decides the attack, defense and rally plans for each settlement
        private void decideMilitaryAction(MotivationValue motivation) {

            //Clear the plans for the settlements
            sovereignPlan.Clear();
            List<float> fuzzyInput = new List<float>();

            List<Settlement> cityList = SettlementManager.getList();
            List<Settlement> friendlyCityList = new List<Settlement>(); //The settlements that are the sovereign's faction
            List<Settlement> enemyCityList = new List<Settlement>(); //Settlements under a different faction
            Queue<Vector2> strongestDefenses = new Queue<Vector2>(); //The top 5 military bases of the enemy faction

            Vector2 friendlyFactionCenter = new Vector2(0, 0);
            int strongestDefense = 0;
            int friendlyFactionGarrisonTotal = 0;
            int friendlyFactionDefenseTotal = 0;

            foreach (Settlement s in cityList)
            {
                if (s.getFaction() == homeFaction)
                {
                    friendlyCityList.Add(s); //Find all settlements under home faction
                    friendlyFactionCenter += s.getTileCoord();
                    friendlyFactionGarrisonTotal += s.getGarrison().getTotalQuantity();
                }
                else
                {
                    enemyCityList.Add(s); //Findd settlements under a different faction
                    //Track the best military bases
                    if(s.getGarrison().getTotalQuantity() >= strongestDefense){
                        // Reached only at or above the running maximum, so the queue holds the
                        // latest record-setters in list order; garrisons 10, 50, 30 queue 10 and
                        // 50 but not 30.
                        strongestDefense = s.getGarrison().getTotalQuantity();
                        // Dropping the oldest entry once five are held keeps the queue at five at
                        // most.
                        if (strongestDefenses.Count > 4)
                            strongestDefenses.Dequeue();
                        strongestDefenses.Enqueue(s.getTileCoord());
                    }
                }
            }
            // With no friendly settlements the division is skipped and the center stays (0,0).
            if (friendlyCityList.Count > 0)
                friendlyFactionCenter /= friendlyCityList.Count; //Turn the summation of each settlement into a central point
            // The total is taken before averaging; garrisons 30, 50 and 40 give a defense total of
            // 120 and an integer average of 40.
            friendlyFactionDefenseTotal = friendlyFactionGarrisonTotal; //Total for the defense should not be effected by the settlemnts it looks at
            if (friendlyCityList.Count > 0)
                friendlyFactionGarrisonTotal /= friendlyCityList.Count; //find the average

            float tempProx;
            float tempGarr;

            //Choose the settlements that the sovereign can attack
            foreach (Settlement city in enemyCityList)
            {
                tempProx = 0; //The proximity of the target to the faction's center
                fuzzyInput.Clear();
                // Manhattan distance in tiles from the friendly center.
                tempProx = Math.Abs(city.getTileCoord().X - friendlyFactionCenter.X) + Math.Abs(city.getTileCoord().Y - friendlyFactionCenter.Y);
                // Enemy garrison as a percentage of the average friendly garrison: 60 against an
                // average of 40 gives 150; a zero average uses 200.
                if(friendlyFactionGarrisonTotal != 0)
                    tempGarr = 100f * ((float)city.getGarrison().getTotalQuantity()/friendlyFactionGarrisonTotal); //The defenses of the enemy related to the friendly forces
                else
                    tempGarr = 200; //If the faction is already wiped out

                fuzzyInput.Add(tempProx);
                fuzzyInput.Add(tempGarr);
                attackAI.executeRules(fuzzyInput);
                float targetPriority = attackAI.getDeffuzification();
                //Save the plan
                SettlementPlan plan = new SettlementPlan();
                // The defuzzified value is truncated toward zero when stored.
                plan.changeInternalValue("Attack", (int)targetPriority);
                // Dictionary.Add throws on a duplicate key; the Clear at the start keeps each
                // settlement to one entry per decision.
                sovereignPlan.Add(city, plan);
            }

            //Choose the settlements that are weakly defended and need more defenses
            foreach (Settlement city in friendlyCityList)
            {
                // tempFactor uses float division, so a population of 0 yields Infinity, or NaN
                // with an empty garrison, rather than throwing.
                fuzzyInput.Clear();
                //Find the garrison ratio to the population (determines if its weakly defended or not)
                float tempFactor = 100f * ((float)city.getGarrison().getTotalQuantity() / city.getPopulation());
                //Find the proximity to enemy military settlements
                tempProx = 130; //Start with a highly unlikely number

                // Otherwise tempProx becomes the smallest Manhattan distance to any queued enemy
                // base.
                foreach (Vector2 loc in strongestDefenses)
                {
                    float x = Math.Abs(loc.X - city.getTileCoord().X);
                    float y = Math.Abs(loc.Y - city.getTileCoord().Y);
                    if (x + y < tempProx)
                        tempProx = x + y;
                }

                //If tempProx is still 130, there are no enemy settlements nearby and thus no strong military settlements identified

                fuzzyInput.Add(tempProx);
                fuzzyInput.Add(tempFactor);
                defenseAI.executeRules(fuzzyInput);
                float targetPriority = defenseAI.getDeffuzification();
                //Save the plan
                SettlementPlan plan = new SettlementPlan();
                plan.changeInternalValue("Defend", (int)targetPriority);
                //Determine whether the settlement should call other settlements to reinforce
                fuzzyInput = new List<float>();
                float tempRatio = 0f;
                // Percentage of the whole faction's garrison held here: 30 of 120 gives 25; it
                // stays 0 when the faction has no garrison.
                if(friendlyFactionDefenseTotal > 0)
                    tempRatio = 100f * ((float)city.getGarrison().getTotalQuantity()/friendlyFactionDefenseTotal);
                // The rally controller takes the defense output as an input, so defense must be
                // evaluated first.
                float tempPriority = targetPriority;
                fuzzyInput.Add(tempRatio); //Ratio of city defense forces to the faction as a whole
                fuzzyInput.Add(tempPriority); //The defense priority towards the settlement (see above)
                rallyAI.executeRules(fuzzyInput);
                targetPriority = rallyAI.getDeffuzification();
                plan.changeInternalValue("Rally", (int)targetPriority);
                //Save the plan
                sovereignPlan.Add(city, plan);
            }
        }
    }
}
