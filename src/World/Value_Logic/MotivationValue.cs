using System;
using System.Linq;
using System.Collections.Generic;

using Mandate.Save_System;
/**
 * The Motivation value is the central decision-making element of an agent's decision to validating the desireability of a certain
 * action. Much of the algorithms used in the decision system derive from the Motivation Values understanding both the "Agent's Beliefs", most of them
 * that are on a spectrum of 0-100, and the "Objective's" values, that are attributes of an object that an agent can take an action on (for example, a building giving
 * a large amount of economy as an objective value). These values are understood by slightly different perspectives, but can also be widely used against 
 * one another through mathematical comparisons.
 * 
 * Since MotivationValues are the basis for much of the Agent Logic, they include a few specially-designed methods
 * that lets them interpret objects in certain ways. For example, they use a "findLargestIdealogy" to choose the ideology that the
 * developed agent's motivation favors the most. They are the only class that can make it's dictionary useful down to a limited knowledge set.
 * 
 * All of the Motivation Value key's are defined in the constructor. This was done deliberately, as certain definitions in the engine's
 * operations rely on Motivation Values having a set amount of agent values, and of course, the engine's operation depend on the 
 * existence of 11 operations at all. 
 * 
 */
namespace Mandate.World.Value_Logic
{
    /// <summary>
    /// Every instance adds the same 11 keys with an identical Add sequence. The positional methods
    /// in BeliefValue rely on this to pair up the same keys between two MotivationValues.
    /// </summary>
    class MotivationValue : BeliefValue
    {
        public MotivationValue(Random randomizer)
        {
            valueDictionary = new Dictionary<string, int>();

            // A null randomizer gives all zeros; getClone relies on this to get the keys before
            // copying values.
            if (randomizer != null)
            {
                // The upper bound of Next is exclusive, so random values fall in 0–99 and never
                // reach 100.
                valueDictionary.Add("Confucianism", randomizer.Next(0, 100));
                valueDictionary.Add("Mohism", randomizer.Next(0, 100));
                valueDictionary.Add("Daoism", randomizer.Next(0, 100));
                valueDictionary.Add("Legalism", randomizer.Next(0, 100));

                valueDictionary.Add("Development", randomizer.Next(0, 100));
                valueDictionary.Add("Militarization", randomizer.Next(0, 100));

                valueDictionary.Add("Agriculture", randomizer.Next(0, 100));
                valueDictionary.Add("Demographics", randomizer.Next(0, 100));
                valueDictionary.Add("Economy", randomizer.Next(0, 100));
                valueDictionary.Add("Military", randomizer.Next(0, 100));
                valueDictionary.Add("Culture", randomizer.Next(0, 100));
            }
            else
            {
                valueDictionary.Add("Confucianism", 0);
                valueDictionary.Add("Mohism", 0);
                valueDictionary.Add("Daoism", 0);
                valueDictionary.Add("Legalism", 0);

                valueDictionary.Add("Development", 0);
                valueDictionary.Add("Militarization", 0);

                valueDictionary.Add("Agriculture", 0);
                valueDictionary.Add("Demographics", 0);
                valueDictionary.Add("Economy", 0);
                valueDictionary.Add("Military", 0);
                valueDictionary.Add("Culture", 0);
            }

        }

        /// <summary>
        /// Finds the largest "ideology" that falls under the realm of the agent's belief values. These are used in objective comparisons, typically than not.
        /// </summary>
        /// <returns></returns>
        public string findLargestIdeology()
        {
            return findLargestValue(new string[] { "Confucianism", "Mohism", "Daoism", "Legalism" });
        }

        /// <summary>
        /// The goal is probably the most useful dictionary id in the entire functions of the Value_Logic. It returns that overall goal that the agent is attempting to fulfill based on
        /// most of its reasoning and averaged beliefs.
        /// </summary>
        /// <returns></returns>
        public string findLargestGoal()
        {
            return findLargestValue(new string[] { "Agriculture", "Demographics", "Economy", "Military", "Culture" });
        }

        /// <summary>
        /// This is a utility function that is used in both the finding of goals and ideologies. You input
        /// an array of keys that you want to search for the most overwhelming belief, and from there it will search
        /// through the array and looking for the key of the overwhelming value.
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        protected string findLargestValue(string[] keys)
        {
            // temp starts at 0 and the test is strict, so an empty string comes back when every
            // candidate is 0. Ties go to the earliest key, e.g. Confucianism 40 and Mohism 40
            // gives Confucianism. Every key must exist, or the indexer throws.
            int temp = 0;
            string target = "";
            for (int i = 0; i < keys.Count(); ++i)
            {
                
                if (valueDictionary[keys[i]] > temp)
                {
                    temp = valueDictionary[keys[i]];
                    target = keys[i];
                }
            }
            return target;
        }
        
        /// <summary>
        /// This function is typically used for creating replica belief values, which simply sets all of the values of the created motivation value
        /// to that of the caller.
        /// </summary>
        /// <returns></returns>
        public MotivationValue getClone()
        {
            // The clone owns a separate dictionary of copied ints, so later changes to either side
            // do not affect the other.
            MotivationValue clone = new MotivationValue(null);

            for (int i = 0; i < valueDictionary.Count; ++i)
            {
                string k = valueDictionary.ElementAt(i).Key;
                clone.valueDictionary[k] = valueDictionary[k];
            }

            return clone;
        }
    }
}
