/*
 * Holds a belief profile as a dictionary of nine named scores, four of them ideologies and five of
 * them constructs. Each score is drawn from a supplied Random, or set to 0 when none is given.
 * getClone builds a zeroed instance and copies each score across by key, so the clone and the
 * original never share a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mandate.World.Value_Logic {
    class IdeologyValue : BeliefValue {
        public IdeologyValue(Random randomizer) {
            valueDictionary = new Dictionary<string, int>();

            // Passing null gives a neutral, all-zero profile, which is the form the policies use.
            if (randomizer != null) {
                // Add depictions for all ideologies in the game.
                valueDictionary.Add("Confucianism", randomizer.Next(0, 100));
                valueDictionary.Add("Mohism", randomizer.Next(0, 100));
                valueDictionary.Add("Daoism", randomizer.Next(0, 100));
                valueDictionary.Add("Legalism", randomizer.Next(0, 100));

                // Add depictions for constructs.
                valueDictionary.Add("Agriculture", randomizer.Next(0, 100));
                valueDictionary.Add("Demographics", randomizer.Next(0, 100));
                valueDictionary.Add("Economy", randomizer.Next(0, 100));
                valueDictionary.Add("Military", randomizer.Next(0, 100));
                valueDictionary.Add("Culture", randomizer.Next(0, 100));
            }
            else {
                // Add depictions for all ideologies in the game.
                valueDictionary.Add("Confucianism", 0);
                valueDictionary.Add("Mohism", 0);
                valueDictionary.Add("Daoism", 0);
                valueDictionary.Add("Legalism", 0);

                // Add depictions for constructs.
                valueDictionary.Add("Agriculture", 0);
                valueDictionary.Add("Demographics", 0);
                valueDictionary.Add("Economy", 0);
                valueDictionary.Add("Military", 0);
                valueDictionary.Add("Culture", 0);
            }
        }

        /// <summary>
        /// Creates a clone of this IdeologyValue
        /// </summary>
        /// <returns>The clone of this value.</returns>
        public IdeologyValue getClone() {
            IdeologyValue clone = new IdeologyValue(null);
            // Setting through the indexer overwrites the zero already present, and it would add
            // any key the source holds beyond the nine instead of throwing.
            for (int i = 0; i < valueDictionary.Count; i++) {
                string key = valueDictionary.ElementAt(i).Key;
                clone.valueDictionary[key] = valueDictionary[key];
            }
            return clone;
        }
    }
}
