using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.World.Settlement_Logic.Policies  {
    sealed class PolicyTree {
        private static PolicyTree singleton;

        private Dictionary<string, List<Policy>> tree = null;

        /// <summary>
        /// Built on the first call; later calls return that same instance.
        /// </summary>
        public static PolicyTree getPolicyTree() {
            if (PolicyTree.singleton == null)
                return PolicyTree.singleton = new PolicyTree();
            else
                return PolicyTree.singleton;
        }

        private PolicyTree() {
            // Add policy types.
            List<Policy> foodPolicyTypes = new List<Policy>();
            foodPolicyTypes.Add(new CentralHarvest());
            foodPolicyTypes.Add(new DistributedHarvest());
            foodPolicyTypes.Add(new WelfareHarvest());

            List<Policy> landPolicyTypes = new List<Policy>();
            landPolicyTypes.Add(new PrivatizedLand());
            landPolicyTypes.Add(new ShareCropping());
            landPolicyTypes.Add(new Plantations());

            List<Policy> lawPolicyTypes = new List<Policy>();
            lawPolicyTypes.Add(new LenientLaw());
            lawPolicyTypes.Add(new HarshLaw());
            lawPolicyTypes.Add(new MartialLaw());

            List<Policy> healthPolicyTypes = new List<Policy>();
            healthPolicyTypes.Add(new HealthDefault());

            List<Policy> tradePolicyTypes = new List<Policy>();
            tradePolicyTypes.Add(new HighTariffs());
            tradePolicyTypes.Add(new MediumTariffs());
            tradePolicyTypes.Add(new LowTariffs());
            tradePolicyTypes.Add(new FreeTrade());

            List<Policy> taxPolicyTypes = new List<Policy>();
            taxPolicyTypes.Add(new NobilityTax());
            taxPolicyTypes.Add(new PropertyTax());

            List<Policy> ritualPolicyTypes = new List<Policy>();
            ritualPolicyTypes.Add(new ImperialRitual());
            ritualPolicyTypes.Add(new ZhouRitual());
            ritualPolicyTypes.Add(new FrugalRitual());

            List<Policy> educationPolicyTypes = new List<Policy>();

            List<Policy> recruitPolicyTypes = new List<Policy>();
            recruitPolicyTypes.Add(new AristocraticElite());
            recruitPolicyTypes.Add(new LevySoldiers());
            recruitPolicyTypes.Add(new ProfessionalArmy());

            // Category names must be unique; Dictionary.Add throws on a duplicate key.
            tree = new Dictionary<string, List<Policy>>();
            tree.Add("Food Distribution", foodPolicyTypes);
            tree.Add("Land Distribution", landPolicyTypes);
            tree.Add("Law", lawPolicyTypes);
            tree.Add("Health", healthPolicyTypes);
            tree.Add("Trade", tradePolicyTypes);
            tree.Add("Tax", taxPolicyTypes);
            tree.Add("Ritual", ritualPolicyTypes);
            // Education has no policies, so findClosestPolicy returns null for it and
            // findClosestPolicySet skips it.
            tree.Add("Education", educationPolicyTypes);
            tree.Add("Recruitment", recruitPolicyTypes);
        }

        /// <summary>
        /// Searches through the policy tree and finds the closest matching value set for the given policy values.
        /// </summary>
        /// <param name="comparisonVal">The given policy value set.</param>
        /// <returns>The closest matching policy value set.</returns>
        public List<Policy> findClosestPolicySet(BeliefValue comparisonVal) {
            // Holds at most one policy per category, and none for an empty category.
            List<Policy> policySetToDevelop = new List<Policy>();

            // For each policy type, get the member whose policy set most matches the given value set.
            for (int i = 0; i < tree.Count; i++) {
                // Result order follows the dictionary's enumeration order rather than any explicit
                // category order.
                Policy closestPolicy = findClosestPolicy(tree.ElementAt(i).Value, comparisonVal);
                if (closestPolicy != null)
                    policySetToDevelop.Add(closestPolicy);
            }

            return policySetToDevelop;
        }

        /// <summary>
        /// Finds the policy whose value is closest to the given value.
        /// </summary>
        /// <param name="policyList">The list of policies to search through.</param>
        /// <param name="comparisonVal">The policy value being compared.</param>
        /// <returns>The policy whose value is closest to the given val.</returns>
        private Policy findClosestPolicy(List<Policy> policyList, BeliefValue comparisonVal) {
            // Return null if the policy list is empty.
            if (policyList.Count == 0)
                return null;

            // Get the smallest difference in values.
            int smallestValueDiff = Int32.MaxValue;
            // Starts from the first policy, so it is returned even if every difference equals
            // Int32.MaxValue.
            Policy bestPolicy = policyList.ElementAt(0);
            for (int i = 0; i < policyList.Count; i++) {
                // A lower total difference means a closer match to the given beliefs.
                int difference = comparisonVal.findTotalDifference(policyList.ElementAt(i).getPolicyBeliefs());
                // Strict comparison keeps the earlier policy on ties; differences 5, 3, 3 select
                // the second policy.
                if (smallestValueDiff > difference) {
                    smallestValueDiff = difference;
                    bestPolicy = policyList.ElementAt(i);
                }
            }

            return bestPolicy;
        }
    }
}
