/*
 * A belief value whose dictionary starts with five settlement actions, each set to zero.
 */
using System;
using System.Collections.Generic;

namespace Mandate.World.Value_Logic
{
    class SettlementPlan : BeliefValue
    {
        public SettlementPlan()
        {
            // A fresh dictionary replaces any earlier one, and each key is added exactly once.
            valueDictionary = new Dictionary<String, int>();
            valueDictionary.Add("Attack", 0);
            valueDictionary.Add("Defend", 0);
            valueDictionary.Add("Rally", 0);
            valueDictionary.Add("Militarize", 0);
            valueDictionary.Add("Development", 0);
        }
    }
}
