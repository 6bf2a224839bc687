/*
 * Parses a fuzzy-logic definition file into named variables and rules, kept in two dictionaries
 * that the getters look up by name. The constructor walks the file line by line as a small state
 * machine. Flags track whether it is inside a variable block, a member set within it, or a rule
 * block, and each line is split on '-' and '/' into tokens. Variables must be declared before any
 * rule that mentions them, because rule parsing resolves variable names against the dictionary as
 * it goes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;

namespace Mandate.World.Fuzzy_Logic
{
    sealed class FuzzyReader
    {
        private Dictionary<string, FuzzyRule> fuzzyRules;
        private Dictionary<string, FuzzyVariable> fuzzyVariables;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileName">File to generate variables and rules</param>
        public FuzzyReader(String fileName)
        {
            this.fuzzyRules = new Dictionary<string, FuzzyRule>();
            this.fuzzyVariables = new Dictionary<string, FuzzyVariable>();

            // The name is given without folder or extension, so "Rules" reads Content/Init
            // Files/Rules.txt.
            String[] lines = File.ReadAllLines("Content/Init Files/" + fileName + ".txt");

            bool read = false;
            bool readVar = false;

            bool memberSetCatch = false;

            FuzzyVariable currentVariable = null;
            FuzzyRule currentRule = null;
            FuzzyMemberSet currentMemberSet = null;

            foreach(String line in lines)
            {
                String[] tokens = line.Split(new char[] {'-', '/'});
                if (tokens[0] == "/")
                    continue;

                // A VarStart line carries the variable name as its second token. Adding the
                // variable to the dictionary waits for VarEnd, so a duplicate name throws there.
                if (tokens[0] == "VarStart")
                {
                    readVar = true;
                    currentVariable = new FuzzyVariable(tokens[1]);
                }
                else if (tokens[0] == "VarEnd" && readVar)
                {
                    readVar = false;
                    this.fuzzyVariables.Add(currentVariable.getName(), currentVariable);
                }
                else if (tokens[0] == "RuleStart")
                {
                    read = true;
                    currentRule = new FuzzyRule(tokens[1]);
                    // Skips the rest of the loop so the rule's name token is not parsed as a rule
                    // statement.
                    continue;
                }
                else if (tokens[0] == "__" && read)
                {
                    read = false;
                    this.fuzzyRules.Add(currentRule.getName(), currentRule);
                }

                if (readVar)
				{
					if (tokens[0] == "Intermediate")
						currentVariable.setIntermediate(true);
					else if (tokens[0] == "Set")
					{
                        memberSetCatch = true;
						currentMemberSet = new FuzzyMemberSet(tokens[1]);
					}
					else if (tokens[0] == "__")
					{
                        memberSetCatch = false;
						currentVariable.addMemberSet(currentMemberSet);
					}
					else if (memberSetCatch) //Find pair coordinates
					{
						// Point lines are split again on spaces as well, and each piece longer
						// than one character is read as an x,y pair, so "0,0 50,1 100,0" adds
						// three points. Parsing uses the invariant culture, so '.' is the decimal
						// mark on every locale.
						foreach(String statement in line.Split(new char[] {'-', '/', ' '}))
						{
							if (statement.Count() > 1)
							{
								String[] pair = statement.Split(new char[] {',', ' '});
								Point p = new Point(float.Parse(pair[0], CultureInfo.InvariantCulture), float.Parse(pair[1], CultureInfo.InvariantCulture));
								currentMemberSet.addPoint(p);
							}
						}
					}
				}
				else if (read)
                {
                    foreach (String statement in tokens)
                    {
                        // The operator checks come before the length test because "&&" and "||"
                        // are shorter than four characters and would otherwise be parsed as an
                        // intensity. A short number such as "0.5" sets the intensity directly.
                        if (statement.Length == 0) //Empty statement
                            continue;
                        else if (statement.Contains("&&"))
                            currentRule.setAndRule();
                        else if (statement.Contains("||"))
                            currentRule.setOrRule();
                        else if (statement.Length < 4)
                            currentRule.setIntensity(float.Parse(statement, CultureInfo.InvariantCulture));
                        else if (statement.Contains("DoS")) //Degree of Support
                        {
                            String[] DoS = statement.Split('=');
                            currentRule.setIntensity(float.Parse(DoS[1], CultureInfo.InvariantCulture));
                        }
                        else if (statement.Contains(">")) //Consequent
                        {
                            // A consequent token looks like ">Var=Set", so the split yields an
                            // empty first element and the variable and set names at indices 1 and
                            // 2. An undeclared variable throws KeyNotFoundException, and an
                            // unknown set name passes null.
                            String[] variableSetPair = statement.Split(new char[] { '>', '=' });
                            currentRule.addConsequent(this.fuzzyVariables[variableSetPair[1]], this.fuzzyVariables[variableSetPair[1]].getMemberSet(variableSetPair[2]));
                        }
                        else //Antecedent
                        {
                            // An antecedent is a plain "Var=Set" token, so the names sit at
                            // indices 0 and 1.
                            String[] variableSetPair = statement.Split('=');
                            currentRule.addAntecedent(this.fuzzyVariables[variableSetPair[0]], this.fuzzyVariables[variableSetPair[0]].getMemberSet(variableSetPair[1]));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get a fuzzy rule
        /// </summary>
        /// <param name="name">Rule name</param>
        /// <returns></returns>
        public FuzzyRule getFuzzyRule(String name)
        {
            // Both getters return null for an unknown name instead of throwing.
            if (this.fuzzyRules.ContainsKey(name))
                return this.fuzzyRules[name];
            return null;
        }
        /// <summary>
        /// Get a fuzzy variable
        /// </summary>
        /// <param name="name">Variable name</param>
        /// <returns></returns>
        public FuzzyVariable getFuzzyVariable(String name)
        {
            if (this.fuzzyVariables.ContainsKey(name))
                return this.fuzzyVariables[name];
            return null;
        }
    }
}
