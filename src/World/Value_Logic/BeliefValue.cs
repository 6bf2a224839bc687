using System;
using System.Linq;
using System.Collections.Generic;
using Mandate.Save_System;
/**
 * The Belief Value class is an abstract class that is used as a base for setting interval-values across
 * different childrens. Typically, the child of the BeliefValue will typically use strings as a key, but
 * it can use integers also, along with any generic data type that is the value.
 * 
 * Current list of children include the Egocentric, Motivation, and Objective Belief Value classes, all of which aren't
 * actually used in favor of separating the values in different logic sets.
 * 
 * The belief value also has basic functions that can find the sum of interval-values, find the difference between the
 * object calling the function and an object passed in via parameter, and change the object's interval value via different
 * input techniques.
 * 
 */
namespace Mandate.World.Value_Logic
{
    /// <summary>
    /// Subclasses must assign valueDictionary in their constructor; every method here dereferences
    /// it.
    /// </summary>
    abstract class BeliefValue
    {
        protected Dictionary<string, int> valueDictionary;

        /// <summary>
        /// Change the interval value associated with a string input. You will have to find the string
        /// that corresponds to the value you wish to change. Also, there are bounds by which you cannot change beyond: greater than 100, and less than 0.
        /// </summary>
        /// <param name="set"></param>
        /// <param name="newVal"></param>
        public void changeInternalValue(string set, int newVal)
        {
            // Clamped to 0–100, e.g. 130 becomes 100 and -5 becomes 0. An unknown key is ignored,
            // so this never adds keys.
            if (newVal > 100) newVal = 100;
            if (newVal < 0) newVal = 0;

            if (valueDictionary.ContainsKey(set))
            {
                valueDictionary[set] = newVal;
            }
        }

        /// <summary>
        /// This is mostly used for testing. It is meant to fix the values of any two object's interval values that are outside
        /// of the 0 - 100 range.
        /// </summary>
        /// <param name="b"></param>
        public void setInternalBounds(BeliefValue b)
        {
            // Values are matched by position, not by key: this dictionary needs at least
            // b.valueSize() entries, in the same key order as b.
            for (int i = 0; i < b.valueSize(); ++i)
            {
                int val = b.getInternalValue(i);

                if (val > 100)
                    valueDictionary[valueDictionary.ElementAt(i).Key] = 100;
                else if (val < 0)
                    valueDictionary[valueDictionary.ElementAt(i).Key] = 0;
                else
                    valueDictionary[valueDictionary.ElementAt(i).Key] = val;
            }

        }

        /// <summary>
        /// Sets the values of this belief value to the given dictionary, typically one read from a save file.
        /// </summary>
        /// <param name="saveLoader"></param>
        public void loadValues(SaveLoader saveLoader, Dictionary<string, int> vals)
        {
            // Stores the given dictionary itself, so later changes are shared with the caller. The
            // saveLoader argument is not read.
            valueDictionary = vals;
        }

        /// <summary>
        /// Changes the value associated with the string key, but doesn't use any bounds that are heavily enforced in some of the functions.
        /// This is used to calculate any diminishing values (typically done through a subclass), or in order to create operations that the changeInternalValue
        /// function is not used in.
        /// </summary>
        /// <param name="set"></param>
        /// <param name="newVal"></param>
        public void changeValueBoundless(string set, int newVal)
        {
            // No clamping here, so values can leave 0–100 or go negative. An unknown key is
            // ignored.
            if (valueDictionary.ContainsKey(set))
            {
                valueDictionary[set] = newVal;
            }
        }

        /// <summary>
        /// Same as the previous function, but the function seeks the ith value in the dictionary and changes it to whatever value was given.
        /// It also calculates whether or not the value is larger than the size of the dictionary and returns if it finds that this is the case.
        /// 
        /// Again, is typically used to create any diminishing values and other new operations that don't need the bounding within the changeInternalValue.
        /// </summary>
        /// <param name="i"></param>
        /// <param name="newVal"></param>
        public void changeValueBoundless(int i, int newVal)
        {
            // Only indexes at or past Count are skipped; i must also be non-negative.
            if (valueDictionary.Count > i)
            {
                valueDictionary[valueDictionary.ElementAt(i).Key] = newVal;
            }
        }

        /// <summary>
        /// The Internal Value Getter returns the value from the dictionary associated with the string key. Otherwise, it returns
        /// an invalid set (in this case, -1).
        /// </summary>
        /// <param name="set"></param>
        /// <returns></returns>
        public int getInternalValue(string set)
        {
            // -1 marks a missing key. changeInternalValue never stores it, but the boundless
            // setters can.
            if (valueDictionary.ContainsKey(set))
            {
                return valueDictionary[set];
            }
            else return -1;
        }

        /// <summary>
        /// The Internal Value Getter (indexing version) returns the value from the dictionary at indexed value i. It calculates whether
        /// the value i is greater than the dictionary size, and then returns a -1 if this is the case. Otherwise, it returns the value at i.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public int getInternalValue(int i)
        {
            // -1 marks an index at or past Count, using the same sentinel as the string version.
            if (valueDictionary.Count > i)
            {
                return valueDictionary[valueDictionary.ElementAt(i).Key];
            }
            else return -1;
        }

        /// <summary>
        /// The String getter for the BeliefValue class returns the name of the belief value's key. This is used to get every key in the dictionary
        /// if the value ever changes.
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string getInternalString(int i)
        {
            // An index past the end gives an empty string rather than throwing.
            if (valueDictionary.Count > i)
            {
                return valueDictionary.ElementAt(i).Key;
            }
            else return "";
        }

        /// <summary>
        /// Gets the count of the dictionary's key size, which is hypothetically the count of the value's size as well.
        /// </summary>
        /// <returns></returns>
        public int getIntervalCount()
        {
            return valueDictionary.Count;
        }

        /// <summary>
        /// Checks if the dictionary contains a key associated with the string. This is a search function that returns a boolean.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public bool containsKey(string s)
        {
            return valueDictionary.ContainsKey(s);
        }

        /// <summary>
        /// The change all values function attempts to modify all keys in the dictionary's key by an input given. It takes in a lambda function
        /// to perform an action on the key and a float to apply with the lambda function.
        /// 
        /// For use, you can write: BeliefValue.changeAllValues((s, f) => (int)(s*f), .5);
        /// </summary>
        /// <param name="op"></param>
        /// <param name="f"></param>
        public void changeAllValues(Func<int, float,int> op, float f)
        {
            // Results are stored unclamped. With (s, f) => (int)(s * f) and f = .5, 75 becomes 37
            // because the cast truncates.
            for (int i = 0; i < valueDictionary.Count; ++i)
            {
                valueDictionary[valueDictionary.ElementAt(i).Key] = op(valueDictionary.ElementAt(i).Value, f);
            }
        }

        /// <summary>
        /// Takes one belief value and adds all of its values to the object calling the function.
        /// </summary>
        /// <param name="other"></param>
        public void findBeliefValueSum(BeliefValue other)
        {
            // Added by position and not clamped, e.g. 60 + 70 leaves 130. If other has fewer
            // entries, each missing position adds -1.
            for (int i = 0; i < valueDictionary.Count; ++i)
            {
                valueDictionary[valueDictionary.ElementAt(i).Key] += other.getInternalValue(i);
            }
        }

        /// <summary>
        /// Calculates the difference in two belief values by adding the difference in every single key's belief values. For example, if one
        /// motivation value had Confucianism as 0.5 and another had it as 0.1, then the difference would contribute 0.4 to the function.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int findTotalDifference(BeliefValue other)
        {
            int totalDif = 0;
            for(int i = 0; i < valueDictionary.Count; ++i)
            {
                // Compared by position. For {50, 20} against {10, 30} the total is 40 + 10 = 50. A
                // missing position in other counts as -1, giving value + 1.
                int dif = Math.Abs(valueDictionary.ElementAt(i).Value - other.getInternalValue(i));
                totalDif += dif;
            }
            return totalDif;
        }

        /// <summary>
        /// The size of the belief value's dictionary which stores its values
        /// </summary>
        /// <returns></returns>
        public int valueSize()
        {
            return valueDictionary.Count;
        }
      
    }
}
