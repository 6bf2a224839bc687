/*
 * Runs one fuzzy inference pass. executeRules feeds input values into the registered variables by
 * position, executes every rule in the order added, then clears the variables' fuzzy values.
 * getDeffuzification afterwards reads a crisp value from the output variable and clears it.
 * Variables, rules and the output are registered first through the builder methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Fuzzy_Logic
{
    class FuzzyController
    {
        private FuzzyVariable outputVariable;
        private List<FuzzyRule> fuzzyRules = new List<FuzzyRule>();
        private List<FuzzyVariable> fuzzyVariables = new List<FuzzyVariable>();
        /// <summary>
        /// Counts only non-intermediate variables, which is the exact number of inputs executeRules
        /// expects.
        /// </summary>
        private int variableCount = 0;

        public FuzzyController()
        {
            fuzzyRules = new List<FuzzyRule>();
            fuzzyVariables = new List<FuzzyVariable>();
        }

        public void executeRules(List<float> values)
        {
            // Values map by position onto fuzzyVariables, so input variables must be added before
            // any intermediate one. For example, with inputs A and B and an intermediate C added
            // last, two values fill A and B.
            if (!(values.Count == variableCount))
                throw new Exception("Incorrect number of fuzzy inputs given.");

            for (int i = 0; i < values.Count; i++)
            {
                fuzzyVariables.ElementAt(i).updateFuzzyValue(values.ElementAt(i));
            }

            for (int i = 0; i < fuzzyRules.Count; i++)
            {
                fuzzyRules.ElementAt(i).executeRule();
            }

            // Clearing happens after the rules run. The output variable is cleared only by
            // getDeffuzification, unless it was also added to this list.
            for (int i = 0; i < fuzzyVariables.Count; i++)
            {
                fuzzyVariables.ElementAt(i).clearFuzzyValues();
            }
        }

        /// <summary>
        /// This array overload runs the same three steps as the list overload.
        /// </summary>
        public void executeRules(float[] values)
        {
            if (!(values.Count() == variableCount))
                throw new Exception("Incorrect number of fuzzy inputs given.");

            for (int i = 0; i < values.Count(); i++)
            {
                fuzzyVariables.ElementAt(i).updateFuzzyValue(values.ElementAt(i));
            }

            for (int i = 0; i < fuzzyRules.Count; i++)
            {
                fuzzyRules.ElementAt(i).executeRule();
            }

            for (int i = 0; i < fuzzyVariables.Count; i++)
            {
                fuzzyVariables.ElementAt(i).clearFuzzyValues();
            }
        }

        public float getDeffuzification()
        {
            // Throws a NullReferenceException if addOutputVariable was never called.
            float returnValue = outputVariable.defuzzifyVariable();
            outputVariable.clearFuzzyValues();

            return returnValue;
        }

        //Builder Functions
        public void addRule(FuzzyRule r)
        {
            fuzzyRules.Add(r);
        }

        public void addFuzzyVariable(FuzzyVariable v)
        {
            if(!v.isIntermediate())
                variableCount += 1;

            fuzzyVariables.Add(v);
        }

        public void addOutputVariable(FuzzyVariable oV)
        {
            outputVariable = oV;
        }
    }
}
