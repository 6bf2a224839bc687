using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.World;
using Mandate.Map_Creation;
using Mandate.Save_System;

/**
 * The Civic Set is the policy setter of a faction. It is the set of all policies that find themselves within the national jurisdiction,
 * and it uses them to serve as instructive commands that agents typically decide from. The Civics are also used to buffer outcomes of local settlements, for example
 * the outcome of a War. Civics decide the distribution of rewards at the end of the conflict based on a set formula.
 * 
 */
namespace Mandate.World.Faction_Logic
{
    /// <summary>
    /// Civics are keyed by getType(), so the set holds at most one civic per type.
    /// </summary>
    class CivicSet
    {
        private Dictionary<String, Civic> CivicList;
        private Faction homeFaction;

        /// <summary>
        /// Creates an empty civic set for the given faction.
        /// </summary>
        /// <param name="home"></param>
        public CivicSet(Faction home)
        {
            homeFaction = home;
            CivicList = new Dictionary<String, Civic>();
        }

        /// <summary>
        /// Keeps the caller's dictionary itself rather than a copy, so later changes through either
        /// reference are shared.
        /// </summary>
        public CivicSet(Faction home, Dictionary<String, Civic> set)
        {
            homeFaction = home;
            CivicList = set;
        }

        /// <summary>
        /// Add a civic to the dictionary. Note that civics are a "single item per dictionary" object, meaning that a civic that already exists
        /// in terms name cannot be added to the set.
        /// </summary>
        /// <param name="Civic"></param>
        public void addCivic(Civic Civic)
        {
            // A second civic of an existing type is silently ignored and the stored one stays; use
            // swapCivic to replace it.
            if (CivicList.ContainsKey(Civic.getType()))
                return;
            CivicList.Add(Civic.getType(), Civic);
        }

        /// <summary>
        /// Removes a civic from the set, making it unable to be looked upon, inspiring overthrows of the civic if the civic being removed
        /// were to be Sovereign.
        /// </summary>
        /// <param name="Civic"></param>
        public void removeCivic(Civic Civic)
        {
            // Removes only if this exact civic is stored; a different civic of the same type is
            // left in place. ContainsValue scans every entry.
            if (CivicList.ContainsValue(Civic))
                CivicList.Remove(Civic.getType());
        }

        /// <summary>
        /// If two civics exist under the same dictionary but can't contain the same value, then the function simply changes a civic
        /// to keep the same key but be associated with an entirely different value.
        /// </summary>
        /// <param name="Civic"></param>
        public void swapCivic(Civic Civic)
        {
            // Replaces only an existing type; if none is stored, nothing is added.
            if (CivicList.ContainsKey(Civic.getType()))
            {
                CivicList.Remove(Civic.getType());
                CivicList.Add(Civic.getType(), Civic);
            }

        }

        /// <summary>
        /// Returns the set of civics that the civic set maintains.
        /// </summary>
        /// <returns></returns>
        public Dictionary<String, Civic> getCivicList()
        {
            return CivicList;
        }

        /// <summary>
        /// Gets the ith civic in the indexed dictionary.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public Civic getCivic(int i)
        {
            // Position follows dictionary enumeration order, which adds, removals and swaps can
            // change. An index outside 0..Count-1 throws.
            return CivicList.ElementAt(i).Value;
        }

        /// <summary>
        /// Searches the dictionary for a policy value based on the string input, a value which is essentially the name of the policy.
        /// Returns that value if found, and returns null otherwise.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public Civic retrieveCivic(String type)
        {
            // Returns null for an unknown type, so callers must check before use.
            if (CivicList.ContainsKey(type))
            {
                Civic targetCivic;
                CivicList.TryGetValue(type, out targetCivic);
                return targetCivic;
            }
            return null;
        }

    }
}
