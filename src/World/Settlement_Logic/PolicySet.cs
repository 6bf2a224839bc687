/*
 * Keeps at most one policy per policy type for a settlement, keyed by the type string. Adding is
 * ignored when the type is already present, swapping only replaces an existing type, and lookups
 * go by type, by policy object or by position in the dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Settlement_Logic
{
    class PolicySet
    {
        #region Data

        /// <summary>
        /// A Dictionary containing the values each settlement beleifs policy should be
        /// </summary>
        private Dictionary<string, Policy> policyList;

        /// <summary>
        /// The home settlement that this policy set resides in
        /// </summary>
        private Settlement homeSettlement;

        #endregion

        #region Constructors

        public PolicySet(Settlement home)
        {
            homeSettlement = home;

            policyList = new Dictionary<string, Policy>();
        }

        public PolicySet(Settlement home, Dictionary<string, Policy> set)
        {
            homeSettlement = home;

            // The given dictionary is kept by reference, so changes made through either the
            // caller's reference or this set show in both.
            policyList = set;
        }

        #endregion

        #region Policy List Actions

        public bool containsPolicy(string policy)
        {
            return policyList.ContainsKey(policy);
        }

        public bool containsPolicy(Policy policy)
        {
            return policyList.ContainsValue(policy);
        }

        public void addPolicy(Policy policy)
        {
            if (policyList.ContainsKey(policy.getType()))
                return;

            policyList.Add(policy.getType(), policy);
        }

        public void removePolicy(Policy policy)
        {
            // Checks by value but removes by the policy's type key, so passing a policy held in
            // the set removes that type's entry.
            if( policyList.ContainsValue(policy) )
                policyList.Remove(policy.getType());
        }

        public void swapPolicy(Policy policy)
        {
            if (policyList.ContainsKey(policy.getType()))
            {
                // Removing then adding on the same key leaves the new policy in place; a type not
                // yet present is not added.
                policyList.Remove(policy.getType());

                policyList.Add(policy.getType(), policy);
            }
        }

        public Dictionary<string, Policy> getPolicyList()
        {
            return policyList;
        }

        /// <summary>
        /// Retrieves the policy at the given position in the list
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public Policy getPolicy(int i)
        {
            // Position follows the dictionary's enumeration order, which is not a defined
            // ordering; an index outside 0 to Count-1 throws.
            return policyList.ElementAt(i).Value;
        }

        public Policy retrievePolicy(string type)
        {
            // An unknown type returns null instead of throwing.
            if (policyList.ContainsKey(type))
            {
                Policy value;

                policyList.TryGetValue(type, out value);

                return value;
            }
            else
                return null;
        }

        #endregion
    }
}
