using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mandate.World.Fuzzy_Logic
{
    /// <summary>
    /// fuzzySetList and fuzzyValueList are parallel: the set at index i has its current membership
    /// degree at index i in the value list. Every change to one list must keep the other in the
    /// same order and length.
    /// </summary>
    class FuzzyVariable
    {
        /// <summary>
        /// Name of the fuzzy variable
        /// </summary>
        private String name;
        /// <summary>
        /// List of all active fuzzy sets
        /// </summary>
        private List<KeyValuePair<String, FuzzyMemberSet>> fuzzySetList;
        /// <summary>
        /// List of the fuzzy sets' values (score dependent)
        /// </summary>
        private List<float> fuzzyValueList;
        /// <summary>
        /// Is this fuzzy value an intermediate variable?
        /// </summary>
        private bool intermediateVar;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="n">Name of the fuzzy variable</param>
        public FuzzyVariable(String n)
        {
            this.name = n;
            this.fuzzySetList = new List<KeyValuePair<String, FuzzyMemberSet>>();
            this.fuzzyValueList = new List<float>();
            this.intermediateVar = false;
        }
        /// <summary>
        /// Set whether or not this instance is an intermediate variable
        /// </summary>
        /// <param name="b">Boolean</param>
        public void setIntermediate(bool b)
        {
            this.intermediateVar = b;
        }
        /// <summary>
        /// Is this fuzzy variable an intermediate variable
        /// </summary>
        /// <returns></returns>
        public bool isIntermediate()
        {
            return this.intermediateVar;
        }

        /// <summary>
        /// Set the value of a particular fuzzy set
        /// </summary>
        /// <param name="value">Value to set</param>
        /// <param name="index">Index of fuzzy value to set</param>
        public void setFuzzyValue (float value, int index)
        {
            // An out-of-range index is silently ignored.
            if (this.fuzzyValueList.Count > index && index >= 0)
                this.fuzzyValueList[index] = value;
        }

        /// <summary>
        /// Gets the name of the current variable
        /// </summary>
        /// <returns>The name of the current variable</returns>
        public String getName()
        {
            return this.name;
        }
        /// <summary>
        /// Gets the value of a fuzzy set
        /// </summary>
        /// <param name="index">The index of the value to be retrieved</param>
        /// <returns>Returns the value of the fuzzy set</returns>
        public float getFuzzyValue(int index)
        {
            // There is no bounds check here, so ElementAt throws for an out-of-range index.
            return this.fuzzyValueList.ElementAt(index);
        }
        /// <summary>
        /// Get the fuzzy value of a member set, if in the set
        /// Mainly used for Fuzzy-Rule's evaluation method
        /// </summary>
        /// <param name="set">Member Set containing type and value</param>
        /// <returns>Value of fuzzy set</returns>
        public float getFuzzyValue(FuzzyMemberSet set)
        {
            // The pair matches only when both the name and the set match. A set whose name has
            // changed since it was added is not found and throws.
            KeyValuePair<String, FuzzyMemberSet> kvp = new KeyValuePair<string,FuzzyMemberSet>(set.getName(), set);
            if (this.fuzzySetList.Contains(kvp))
                return (this.fuzzyValueList.ElementAt(this.fuzzySetList.IndexOf(kvp)));
            else
                throw new Exception("Fuzzy rule antecedent variable/set pair does not match.");
        }
        /// <summary>
        /// Update a member set
        /// </summary>
        /// <param name="value">Actual score value</param>
        /// <param name="index">Index of the member set</param>
        public void updateFuzzySet(float value, int index)
        {
            // An out-of-range index is silently ignored.
            if(this.fuzzyValueList.Count > index && index >= 0)
                this.fuzzyValueList[index] = this.fuzzySetList.ElementAt(index).Value.calculateMembership(value);
        }
        /// <summary>
        /// Updates each fuzzy set
        /// </summary>
        /// <param name="value">Value to evaluate all fuzzy set's with</param>
        public void updateFuzzyValue(float value)
        {
            for(int i = 0; i < this.fuzzyValueList.Count; ++i)
            {
                // Every set is evaluated against the same crisp input, so the sets must share one
                // scale.
                this.fuzzyValueList[i] = this.fuzzySetList.ElementAt(i).Value.calculateMembership(value);
            }
        }
        /// <summary>
        /// Used to update by indexing each member set with the value list
        /// </summary>
        /// <param name="values">Values to evaluate fuzzy sets with</param>
        public void updateFuzzyValue(List<float> values)
        {
            // A list of the wrong length leaves every value unchanged.
            if (values.Count == this.fuzzyValueList.Count)
            {
                for (int i = 0; i < this.fuzzyValueList.Count; ++i)
                {
                    this.fuzzyValueList[i] = this.fuzzySetList.ElementAt(i).Value.calculateMembership(values.ElementAt(i));
                }
            }
        }
        /// <summary>
        /// Add a member set to this fuzzy variable
        /// Also resizes the fuzzy value list
        /// </summary>
        /// <param name="set">Member Set to add</param>
        public void addMemberSet(FuzzyMemberSet set)
        {
            this.fuzzySetList.Add(new KeyValuePair<string,FuzzyMemberSet>(set.getName(), set));
            // New sets start at membership 0, so they add nothing to defuzzifyVariable until they
            // are updated.
            this.fuzzyValueList.Add(0);
        }
        /// <summary>
        /// Remove a member set (if it exists) & resize the value list accordingly
        /// </summary>
        /// <param name="set">Member Set to remove</param>
        public void removeMemberSet(FuzzyMemberSet set)
        {
            KeyValuePair<String, FuzzyMemberSet> kvp = new KeyValuePair<string, FuzzyMemberSet>(set.getName(), set);
            if (this.fuzzySetList.Contains(kvp))
            {
                // The index is read before the removal so that the value at the same position can
                // be dropped.
                int index = this.fuzzySetList.IndexOf(kvp);
                this.fuzzySetList.Remove(kvp);
                this.fuzzyValueList.RemoveAt(index);
            }
        }
        /// <summary>
        /// Gets the index of a member set (if in list)
        /// </summary>
        /// <param name="set"></param>
        /// <returns></returns>
        public int getSetIndex(FuzzyMemberSet set)
        {
            KeyValuePair<String, FuzzyMemberSet> kvp = new KeyValuePair<String, FuzzyMemberSet>(set.getName(), set);
            if (this.fuzzySetList.Contains(kvp))
                return this.fuzzySetList.IndexOf(kvp);
            return -1;
        }
        /// <summary>
        /// Get Member set using the index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public FuzzyMemberSet getMemberSet(int index)
        {
            return this.fuzzySetList.ElementAt(index).Value;
        }
        /// <summary>
        /// Get Member set using the name
        /// </summary>
        /// <param name="n"></param>
        /// <returns></returns>
        public FuzzyMemberSet getMemberSet(String n)
        {
            // Returns the first set with a matching name, or null if none matches.
            foreach (var memberPair in this.fuzzySetList)
            {
                if (memberPair.Key == n)
                    return memberPair.Value;
            }
            return null;
        }
        /// <summary>
        /// Clears out all values stored in fuzzyValueList
        /// </summary>
        public void clearFuzzyValues()
        {
            // Zeroes every membership but keeps the list length, so the two lists stay in step.
            List<float> valueList = new List<float>();
            for (int i = 0; i < this.fuzzyValueList.Count; ++i)
            {
                valueList.Add(0);
            }

            this.fuzzyValueList = valueList;
        }

        /// <summary>
        /// Take fuzzy sets and convert them to a numeric value
        /// </summary>
        /// <returns></returns>
        public float defuzzifyVariable()
        {
            float topSum = 0, bottomSum = 0;
            // Takes eleven samples at 0, 10, ... 100. Only set shapes over this range affect the
            // result.
            for (int i = 0; i <= 100; i+=10) //Step by 10
            {
                float maxCap = 0f;
                for (int j = 0; j < this.fuzzySetList.Count; ++j)
                {
                    FuzzyMemberSet set = this.fuzzySetList.ElementAt(j).Value;
                    float fval = set.calculateMembership(i);
                    float vval = this.fuzzyValueList.ElementAt(j);
                    float val;

                    // The min clips each set's curve at its current degree. The max across sets
                    // then gives the union of the clipped shapes.
                    if (fval > vval) //Let's keep the smallest value
                        val = vval;
                    else
                        val = fval;

                    if (val > maxCap) //Keep the biggest value
                        maxCap = val;
                }

                float p = maxCap;
                float m = p * i;
                topSum += m;

                bottomSum += (1.0f*p);
            }

            // This is a centroid over the samples. Caps of 0.5 at 60 and 70 and 0 elsewhere give
            // (30 + 35) / 1 = 65. When every cap is 0 the float division yields NaN, which is then
            // replaced by 0.
            float value = topSum / bottomSum;
            if (bottomSum == 0)
                value = 0;

            return value;
        }
    }
}
