/*
 * Builds a tree of Building objects described in BuildingInit.txt, beginning at the block named
 * Root, and keeps each one by its id for getBuilding. composeBuilding reads the whole file, finds
 * the Start line for the requested id, and collects that block's keys into a 20-slot object array
 * whose positions the Building constructor reads. A Children line calls composeBuilding again for
 * each listed id before the parent finishes, so children are built and registered ahead of their
 * parent, and the file is re-read for every building. Unrecognized keys that match a
 * MotivationValue entry become that building's motivation values.
 */
using Mandate.World.Value_Logic;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Mandate.World.Settlement_Logic
{   
    //This is used to find the building an agent is pursuing
    //Buildings are pursued through agent intent

    sealed class BuildingTree
    {
        /// <summary>
        /// Created on the first getSingleton call, which is also when the whole tree is parsed.
        /// </summary>
        private static BuildingTree singleton;

        /// <summary>
        /// Maps id to building for every building reached from Root; filled as parsing proceeds.
        /// </summary>
        private Dictionary<string, Building> buildingDictionary;

        public static BuildingTree getSingleton()
        {
            if(singleton == null)
                return singleton = new BuildingTree();  //if the singleton is null, make it
            return singleton;
        }

        private BuildingTree()
        {
            buildingDictionary = new Dictionary<string, Building>();
            composeBuilding("Root");
        }

        /// <summary>
        /// Returns the finished building, or null if no block starts with this id, and a null child
        /// still goes into its parent's list. Each call has its own parseList and tempMotivation,
        /// so a recursive child parse cannot disturb the parent's half-filled slots.
        /// </summary>
        private Building composeBuilding(string id)
        {
            string[] txtFile = File.ReadAllLines("Content/Init Files/BuildingInit.txt");

            bool parsing = false;

            // Slots: 0 harvest by terrain, 1 health by terrain, 2 single harvest, 3 order, 4
            // single health, 5 production, 6 xCulture, 7 trade, 8 defense, 9 to 13 the Add values,
            // 14 id, 15 build time, 16 cost, 17 upkeep, 18 children, 19 motivation; any slot a
            // block never sets stays null.
            object[] parseList = new object[20]; //this is a unique array that can hold all the parameters I need for initializing a building

            MotivationValue tempMotivation = new MotivationValue(null);

            foreach (string line in txtFile)
            {
                // Empty lines and lines beginning with '/' are skipped, and lines with no '-' that
                // are not End are ignored.
                if (line.Length == 0) { }       //checks out empty lines
                else if (line.ElementAt<char>(0) == '/') //skips commented lines
                {}
                else if (line == "End" && parsing) //stops parsing
                {
                    // The block ends at the first End after its Start, and the id in slot 14
                    // becomes the key. A building listed under two parents would be composed twice
                    // and Add would throw on the repeat, so each id may appear only once in the
                    // tree.
                    parsing = false; //no more parsing
                    parseList[19] = tempMotivation;
                    Building b = new Building(parseList); //And create a new building        
                    buildingDictionary.Add((string)parseList[14], b); //Add it into the hash table!
                    return b; //and return it
                }
                else if (line.Contains('-'))
                {
                    // Lines split on '-' and ',', so Build Time-5 gives the key Build Time and 5;
                    // keys may contain spaces, but values cannot contain a minus sign.
                    string[] values = line.Split('-', ',');

                    // A Start line counts only while nothing is being parsed and its name equals
                    // id, as with Start-Root for the first call.
                    if (values[0] == "Start" && !parsing)
                    {
                        if (values[1] == id) //starts parsing, obviously ;)
                        {
                            parsing = true;
                            parseList = new object[20];
                            tempMotivation = new MotivationValue(null);
                            parseList[14] = values[1]; //bldgType
                        }
                    }
                    else if(parsing)
                    {

                        if (values[0] == "Harvest")
                        {
                            // One value, as in Harvest-1.2, fills the single slot. Two or more
                            // values mean the per-terrain form, which needs nine values in the
                            // fixed order Grassland through Ocean, or the indexing throws.
                            if (values.Count() < 3) //If there is only 1 value here, add it to the userdef class
                                parseList[2] = float.Parse(values[1], CultureInfo.InvariantCulture);
                            else
                            {//If there's more than one value, you get a whole dictionary
                                Dictionary<string, float> dict = new Dictionary<string, float>();
                                dict.Add("Grassland", float.Parse(values[1], CultureInfo.InvariantCulture));
                                dict.Add("Plains", float.Parse(values[2], CultureInfo.InvariantCulture));
                                dict.Add("Hills", float.Parse(values[3], CultureInfo.InvariantCulture));
                                dict.Add("Mountains", float.Parse(values[4], CultureInfo.InvariantCulture));
                                dict.Add("Marsh", float.Parse(values[5], CultureInfo.InvariantCulture));
                                dict.Add("Forest", float.Parse(values[6], CultureInfo.InvariantCulture));
                                dict.Add("Jungle", float.Parse(values[7], CultureInfo.InvariantCulture));
                                dict.Add("Desert", float.Parse(values[8], CultureInfo.InvariantCulture));
                                dict.Add("Ocean", float.Parse(values[9], CultureInfo.InvariantCulture));
                                parseList[0] = dict; //okay, that oughta do it!
                            }
                        }

                        else if (values[0] == "Health" && values.Count() >= 3)
                        {
                            // Health with at least three tokens takes this per-terrain form; a
                            // single Health value falls through to slot 4 below.
                            Dictionary<string, float> dict = new Dictionary<string, float>();
                            dict.Add("Grassland", float.Parse(values[1], CultureInfo.InvariantCulture));
                            dict.Add("Plains", float.Parse(values[2], CultureInfo.InvariantCulture));
                            dict.Add("Hills", float.Parse(values[3], CultureInfo.InvariantCulture));
                            dict.Add("Mountains", float.Parse(values[4], CultureInfo.InvariantCulture));
                            dict.Add("Marsh", float.Parse(values[5], CultureInfo.InvariantCulture));
                            dict.Add("Forest", float.Parse(values[6], CultureInfo.InvariantCulture));
                            dict.Add("Jungle", float.Parse(values[7], CultureInfo.InvariantCulture));
                            dict.Add("Desert", float.Parse(values[8], CultureInfo.InvariantCulture));
                            dict.Add("Ocean", float.Parse(values[9], CultureInfo.InvariantCulture));
                            parseList[1] = dict;
                        }

                        else if (values[0] == "Order")
                            parseList[3] = float.Parse(values[1], CultureInfo.InvariantCulture);

                        else if (values[0] == "Health")
                            parseList[4] = float.Parse(values[1], CultureInfo.InvariantCulture);

                        else if (values[0] == "Production")
                            parseList[5] = float.Parse(values[1], CultureInfo.InvariantCulture);

                        else if (values[0] == "xCulture")
                            parseList[6] = float.Parse(values[1], CultureInfo.InvariantCulture);

                        else if (values[0] == "Trade")
                            parseList[7] = float.Parse(values[1], CultureInfo.InvariantCulture);

                        else if (values[0] == "Defense")
                            parseList[8] = float.Parse(values[1], CultureInfo.InvariantCulture);

                        else if (values[0] == "Add Surplus")
                            parseList[9] = int.Parse(values[1]);

                        else if (values[0] == "Add Culture")
                            parseList[10] = int.Parse(values[1]);

                        else if (values[0] == "Add Morale")
                            parseList[11] = int.Parse(values[1]);

                        else if (values[0] == "Add Experience")
                            parseList[12] = int.Parse(values[1]);

                        else if (values[0] == "Add Technology")
                            parseList[13] = int.Parse(values[1]);

                        else if (values[0] == "Build Time")
                            parseList[15] = int.Parse(values[1]);

                        else if (values[0] == "Build Cost")
                            parseList[16] = int.Parse(values[1]);

                        else if (values[0] == "Upkeep")
                            parseList[17] = int.Parse(values[1]);

                        else if (values[0] == "Children")
                        {
                            // Recursion is depth-first: each child and all its descendants are
                            // built and registered before the next sibling is composed.
                            List<Building> bList = new List<Building>();
                            //Here it is tricky, I start at index[1] because index 0 is a keyvalue pair
                            //But the way it reads, it will recursively call the function again
                            //It puts it on the stack, so this loop.
                            for (int i = 1; i < values.Count(); i++)
                            {
                                bList.Add(composeBuilding(values[i]));
                            }
                            parseList[18] = bList; //Appended to cosntruct your tree
                        }

                        else if (tempMotivation.containsKey(values[0]))
                            tempMotivation.changeInternalValue(values[0], int.Parse(values[1]));
                    }
                }
            }

            // Reached only when no Start line matched id, or its block never reached End.
            return null;
            //returns null with no match
        }

        public Building getBuilding(string name)
        {
            // Throws KeyNotFoundException for a name not in the tree.
            return buildingDictionary[name];
        }

    }
}
