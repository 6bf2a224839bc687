using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Fuzzy_Logic {
    /// <summary>
    /// One fuzzy rule. Antecedent memberships are scaled by the rule intensity and combined by min
    /// (AND) or max (OR). The result can only raise the consequent set's value.
    /// </summary>
    class FuzzyRule {
        private string name;
        private float intensity;

        private List<FuzzyVariable> ruleAntecedents;
        private List<FuzzyMemberSet> ruleAntecedentSets;

        private FuzzyVariable ruleConsequent;
        private FuzzyMemberSet ruleConsequentSet;

        private bool isAndRule;

        // The default constructor.
        public FuzzyRule(string n) {
            this.name = n;
            // Defaults to AND. Intensity stays 0 unless set, and then every scaled antecedent is
            // 0.
            this.isAndRule = true;
            ruleAntecedents = new List<FuzzyVariable>();
            ruleAntecedentSets = new List<FuzzyMemberSet>();
        }

        // The constructor.
        public FuzzyRule(string n, float i, List<FuzzyVariable> antecedent, List<FuzzyMemberSet> antSet, FuzzyVariable consequent,
            FuzzyMemberSet conSet, bool isAndOr) {

            this.name = n;
            this.intensity = i;
            this.ruleAntecedents = antecedent;
            this.ruleAntecedentSets = antSet;
            this.ruleConsequent = consequent;
            this.ruleConsequentSet = conSet;
            this.isAndRule = isAndOr;
        }

        // Get the name.
        public string getName() {
            return name;
        }

        // Sets the rule intensity.
        public void setIntensity(float f) {
            intensity = f;
        }

        // Gets the rule intensity.
        public float getIntensity() {
            return intensity;
        }

        // Sets the antecedents.
        public void setAntecedents(List<FuzzyVariable> a) {
            ruleAntecedents = a;
        }

        // Executes the rule.
        public void executeRule() {
            // Get the fuzzy value of the antecedents.
            float antecedentFuzzValue = 0f;
            float fuzzValue;
            // With no antecedents the combined value stays 0.
            for (int i = 0; i < ruleAntecedents.Count; i++) {
                if (i == 0) {
                    fuzzValue = ruleAntecedents.ElementAt(i).getFuzzyValue(ruleAntecedentSets.ElementAt(i));
                    // Example: memberships 0.8 and 0.4 with intensity 0.5 give 0.2 under AND and
                    // 0.4 under OR.
                    antecedentFuzzValue = fuzzValue * intensity;
                }
                else {
                    // Get the fuzzy value of the next antecedent.
                    fuzzValue = ruleAntecedents.ElementAt(i).getFuzzyValue(ruleAntecedentSets.ElementAt(i));

                    // Certain rules.
                    if (isAndRule && fuzzValue * intensity < antecedentFuzzValue)
                        antecedentFuzzValue = fuzzValue * intensity;

                    // Uncertain rules.
                    else if (!isAndRule && fuzzValue * intensity > antecedentFuzzValue)
                        antecedentFuzzValue = fuzzValue * intensity;
                }
            }

            // Is the present fuzzy value of the consequent smaller than the intersecting regions against fuzzy antecendent membership sets?
            float consequentFuzzVal = ruleConsequent.getFuzzyValue(ruleConsequentSet);

            // Keeps the largest value from all rules firing into this set; nothing here lowers it.
            if (antecedentFuzzValue < consequentFuzzVal)
                return;

            // Else, modify the fuzzy value.
            ruleConsequent.setFuzzyValue(antecedentFuzzValue, ruleConsequent.getSetIndex(ruleConsequentSet));
        }

        // Returns defuzzificatino for this rule.
        public float getDeffuzification() {
            // Defuzzifies the whole consequent variable, not only this rule's set.
            return this.ruleConsequent.defuzzifyVariable();
        }

        // Add a consequent.
        public void addConsequent(FuzzyVariable conVar, FuzzyMemberSet conSet) {
            ruleConsequent = conVar;
            ruleConsequentSet = conSet;
        }

        // Add a consequent.
        public void addConsequent(FuzzyVariable conVar, int index) {
            ruleConsequent = conVar;
            ruleConsequentSet = conVar.getMemberSet(index);
        }

        // Add an antecedent.
        public void addAntecedent(FuzzyVariable antVar, FuzzyMemberSet antSet) {
            ruleAntecedents.Add(antVar);
            ruleAntecedentSets.Add(antSet);
        }

        // Add an antecedent.
        public void addAntecent(FuzzyVariable antVar, int index) {
            ruleAntecedents.Add(antVar);
            ruleAntecedentSets.Add(antVar.getMemberSet(index));
        }

        // Sets the rule to and rule.
        public void setAndRule() {
            isAndRule = true;
        }

        // Sets the rule to or rule.
        public void setOrRule() {
            isAndRule = false;
        }

        public void setConsequent(FuzzyVariable c) {
            ruleConsequent = c;
        }

        public FuzzyVariable getConsequent() {
            return ruleConsequent;
        }
    }
}
