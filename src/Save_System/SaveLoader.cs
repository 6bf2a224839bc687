using System;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using System.Linq;
using Mandate.Single_Player;
using Mandate.World;
using Mandate.World.Agent_Logic;
using Mandate.World.Faction_Logic;
using Mandate.World.Faction_Logic.Civics;
using Mandate.World.Settlement_Logic;
using Mandate.World.Settlement_Logic.Policies;
using Mandate.World.Value_Logic;
using Mandate.Map_Creation;

namespace Mandate.Save_System
{
    /// <summary>
    /// Rebuilds a WorldManager from a file written by SaveGenerator, reading the header by line
    /// index and the rest by scanning for marker lines.
    /// </summary>
    class SaveLoader
    {
        //constructor
        public SaveLoader()
        {

        }

        //this function returns the time at which a save file was made
        public String getSaveTime(String saveID)
        {
            string[] saveFile = System.IO.File.ReadAllLines(saveID);
            // Index 3 is the save-time line, such as "1:05 PM" followed by the date.
            return saveFile[3];
        }

        //this function will create a new world manager based upon the passed save file
        public WorldManager createWorldInstance(String saveID)
        {
            //load save file into array by endlines
            string[] saveFile = System.IO.File.ReadAllLines(saveID);

            //erase singletons, so that new WorldManager instance can be created
            FactionManager.eraseSingleton();
            AgentManager.eraseSingleton();
            PartitionManager.eraseSingleton();

            //create a new world manager
            WorldManager newWorldManager = new WorldManager(this);

            //break up the first three lines of the file, which will give the seed of the world and the mappings of each manager's ids into memory
            String firstLine = saveFile.ElementAt(0);

            // parts[1] is passed to the player agent, so the first line must contain at least one
            // '-'.
            String[] parts = firstLine.Split(new char[] { '-' });

            String secondLine = saveFile.ElementAt(1);

            String[] playerOriginInfo = secondLine.Split(new char[] { ',' });

            // The invariant culture matches how the generator writes this line.
            Vector2 playerOrigin = new Vector2(Single.Parse(playerOriginInfo[0], CultureInfo.InvariantCulture), Single.Parse(playerOriginInfo[1], CultureInfo.InvariantCulture));

            String thirdLine = saveFile.ElementAt(2);

            String[] settlementInfo = thirdLine.Split(new char[] { ',' });

            // Parsed with the current culture, matching how the generator writes this line.
            Vector2 playerSettlementCoord = new Vector2(Single.Parse(settlementInfo[0]), Single.Parse(settlementInfo[1]));

            // Fixed size. The tile traversal below wraps at this width, so the file must have been
            // written from a map of this size.
            int mapSize = 70;

            //create a faction manager
            FactionManager newFactionManager = FactionManager.getSingleton(this);

            //create faction out of existing faction names (colors will be modified in next loop section)
            String seventhLine = saveFile.ElementAt(6);

            // RemoveEmptyEntries drops the empty part after the trailing comma.
            String[] factionNames = seventhLine.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            Random colorMachine = new Random();

            foreach (String factionName in factionNames)
            {
                // White is a placeholder that each "Faction" block later replaces. Factions must
                // exist before tiles are read, since tiles look them up by name.
                newFactionManager.addFaction(new Faction(factionName, Color.White, colorMachine));
            }

            //setup a new settlementmanager instance
            SettlementManager newSettlementManager = new SettlementManager(this);

            //setup new map with passed dimensions
            TileMap newMap = new TileMap(mapSize);

            //get new partition manager
            PartitionManager newPartitionManager = PartitionManager.getSingleton();

            //prepare new agent manager
            AgentManager newAgentManager = AgentManager.getSingleton(this);

            //setup new army manager
            ArmyManager newArmyManager = new ArmyManager(newPartitionManager);

            //load new world clock
            Clock worldClock = new Clock(Int32.Parse(saveFile.ElementAt(4)));

            String sixthLine = saveFile.ElementAt(5);

            String[] timeUnitInfo = sixthLine.Split(new char[] { ',' });

            // Fields in order year, season, month, day, segment, as written by the generator.
            TimeUnit worldClockTimeUnit = new TimeUnit(Int32.Parse(timeUnitInfo[0]), Int32.Parse(timeUnitInfo[1]), Int32.Parse(timeUnitInfo[2]), Int32.Parse(timeUnitInfo[3]), Int32.Parse(timeUnitInfo[4]));
            
            worldClock.loadTimeCounter(this, worldClockTimeUnit);

            //skip lines
            saveFile = skipArrayElements(saveFile, 6);

            //create a basic vector for tile traversal
            Vector2 traversal = new Vector2(0.0f, 0.0f);

            //go through each line and write into memory our saved data
            while (saveFile.Length > 0)
            {
                // Every marker test reads index 0 of the current array. Any line that is not a
                // marker is dropped one at a time by the skip at the end, so a data line equal to
                // "Tile", "Faction" or "Agent" would be taken as a marker.
                int i = 0;

                if (saveFile.ElementAt(i) == "Tile")
                {
                    Tile newTile = newMap.getTile(traversal);
                    // The tile's five data lines are not skipped here; the scan passes over them
                    // one by one.
                    modifyTile(saveFile, newTile);

                    // Row-major, like the generator: X runs 0 to 69, then wraps to 0 and Y
                    // increases, so (0,1) follows (69,0).
                    if (traversal.X == mapSize - 1)
                    {
                        traversal.X = 0.0f;
                        traversal.Y += 1.0f;
                    }
                    else
                    {
                        traversal.X += 1.0f;
                    }
                }

                if (saveFile.ElementAt(i) == "Faction")
                {
                    Faction targetFaction = newFactionManager.getFaction(saveFile.ElementAt(i + 1));
                    // The returned count leaves "FactionEnd" at index 0, and the final skip then
                    // removes it.
                    int shiftOffset = modifyFaction(targetFaction, saveFile, newMap, newSettlementManager);

                    saveFile = skipArrayElements(saveFile, shiftOffset);
                }

                if (saveFile.ElementAt(i) == "Agent")
                {
                    // The count returned is measured from the role line, so this skip stops short
                    // of the next "Agent" and the scan covers the remainder.
                    KeyValuePair<Agent, int> result = composeAgent(saveFile, newSettlementManager, newArmyManager);

                    newAgentManager.getAgentList().Add(result.Key);

                    saveFile = skipArrayElements(saveFile, result.Value);
                }

                saveFile = skipArrayElements(saveFile, i + 1);
            }

            //setup a new player agent, now that its settlement is loaded
            Settlement playerSettlement = newSettlementManager.findSettlement(playerSettlementCoord);
            // Built after the loop because its settlement exists only once the faction blocks have
            // been read.
            PlayerAgent newPlayerAgent = new PlayerAgent(parts[0], parts[1], playerOrigin, playerSettlement);

            //partition the map and settlements
            newPartitionManager.setPartitions(newMap.partitionTiles(newPartitionManager));
            newPartitionManager.setPartitions(newSettlementManager.partitionSettlements(newPartitionManager));

            //load components into temporary world manager
            newWorldManager.loadWorldClock(this, worldClock);
            newWorldManager.loadWorldMap(this, newMap);
            newWorldManager.loadFactionManager(this, newFactionManager);
            newWorldManager.loadSettlementManager(this, newSettlementManager);
            newWorldManager.loadAgentManager(this, newAgentManager);
            newWorldManager.loadPartitionManager(this, newPartitionManager);
            newWorldManager.loadArmyManager(this, newArmyManager);
            newWorldManager.loadPlayerAgent(this, newPlayerAgent);

            //return the temporary world manager
            return newWorldManager;
        }

        //this function skips certain array elements
        public String[] skipArrayElements(String[] array, int jump)
        {
            // Returns a copy without the first jump elements. jump must lie between 0 and the
            // array length; a jump equal to the length gives an empty array, which ends the read
            // loop.
            String[] result= new String[array.Length - jump];

            Array.Copy(array, jump, result, 0, array.Length - jump);

            return result;
        }

        //this function modifies a pre existing tile
        protected void modifyTile(IEnumerable<String> saveFile, Tile newTile)
        {
            //change tile variables to match the save
            newTile.setPopulation(Int32.Parse(saveFile.ElementAt(1)));
            // Index 0 is the "Tile" marker, and indexes 1 to 5 hold the values in the order the
            // generator writes them.
            newTile.setPopGrowth(Single.Parse(saveFile.ElementAt(2)));
            newTile.setHealth(Single.Parse(saveFile.ElementAt(3)));

            if (saveFile.ElementAt(4) == "Neutral")
            {
                newTile.setFaction(null);
            }
            else
            {
                newTile.setFaction(FactionManager.getSingleton().getFaction(saveFile.ElementAt(4)));
            }

            //add culture memberships
            String cultureLine = saveFile.ElementAt(5);

            String[] cultureMemberships = cultureLine.Split(new char[] { ',' });

            Dictionary<String, int> cultureMembershipDictionary = new Dictionary<string, int>();

            // The trailing comma leaves an empty part, which is skipped.
            foreach (String culture in cultureMemberships)
            {
                //trim blank space
                if (culture.Count() == 0)
                {
                    continue;
                }

                String[] temp = culture.Split(new char[] { '-' });

                // Add throws on a repeated faction name.
                cultureMembershipDictionary.Add(temp.ElementAt(0), Int32.Parse(temp.ElementAt(1)));
            }

            newTile.setCultureMemberships(cultureMembershipDictionary);

            if(newTile.getHomeFaction() != null)
            {
                newTile.setIsOwned(true);
            }
        }

        //this function modifies a pre existing faction
        protected int modifyFaction(Faction newFaction, String[] saveFile, TileMap worldMap, SettlementManager newSettlementManager)
        {
            //set faction color
            string[] colorInfo = saveFile.ElementAt(2).Split(new char[] { ',' });
            // Alpha is fixed at 255, since the file stores only red, green and blue.
            Color factionColor = new Color(Int32.Parse(colorInfo[0]), Int32.Parse(colorInfo[1]), Int32.Parse(colorInfo[2]), 255);
            newFaction.setFactionColor(factionColor);

            //skip lines
            saveFile = skipArrayElements(saveFile, 3);

            // Counts lines from the "Faction" marker: the marker, name and color make 3, and each
            // settlement adds 15. With two settlements this returns 33, the index of "FactionEnd".
            int j = 3;

            //create a faction settlements
            while (saveFile.Count() > 0)
            {
                int i = 0;

                if (saveFile.ElementAt(i) == "Settlement")
                {
                    Settlement newSettlement = composeSettlement(saveFile, newFaction, worldMap);
                    newFaction.addSettlement(newSettlement);
                    newSettlementManager.addSettlement(newSettlement);
                    // Fixed block of the marker plus 14 lines, matching composeSettlement's
                    // indexes.
                    saveFile = skipArrayElements(saveFile, 15);
                    j += 15;
                }

                if (saveFile.ElementAt(i) == "FactionEnd")
                {
                    return j;
                }
            }

            return j;
        }

        //this function creates a settlement
        protected Settlement composeSettlement(String[] saveFile, Faction homeFaction, TileMap worldMap)
        {
            // Indexes follow SaveGenerator.saveSettlement: 0 marker, 1-2 tile coordinates, 3-11
            // stats, 12 buildings, 13 garrison, 14 owned tiles.
            Settlement newSettlement = new Settlement(worldMap, homeFaction);

            //setup position and home tile
            Vector2 homePosition = new Vector2(Int32.Parse(saveFile.ElementAt(1)), Int32.Parse(saveFile.ElementAt(2)));
            Tile homeTile = worldMap.getTile(homePosition);
            newSettlement.setOrigin(homeTile.getOrigin());
            newSettlement.setHomeTile(homeTile);

            // Int32.Parse and Single.Parse must match how each value is written; text with a
            // decimal part read by Int32.Parse throws FormatException.
            newSettlement.setPopulation(Int32.Parse(saveFile.ElementAt(3)));
            newSettlement.setPopGrowth(Single.Parse(saveFile.ElementAt(4)));
            newSettlement.setFoodSurplus(Int32.Parse(saveFile.ElementAt(5)));
            newSettlement.setWealth(Int32.Parse(saveFile.ElementAt(6)));
            newSettlement.setCultureOutput(Int32.Parse(saveFile.ElementAt(7)));
            newSettlement.setOrder(Int32.Parse(saveFile.ElementAt(8)));
            newSettlement.setOrderRate(Single.Parse(saveFile.ElementAt(9)));
            newSettlement.setHealth(Single.Parse(saveFile.ElementAt(10)));
            newSettlement.setProductionRate(Int32.Parse(saveFile.ElementAt(11)));

            //load buildings
            String buildingLine = saveFile.ElementAt(12);

            String[] buildingInfo = buildingLine.Split(new char[] { ',' });

            foreach (String buildingName in buildingInfo)
            {
                //trim blank space
                if (buildingName.Count() == 0)
                {
                    continue;
                }

                //retrieve building from collection, clone it, add building to settlement
                Building addedBuilding = BuildingTree.getSingleton().getBuilding(buildingName).createClone();
                newSettlement.addBuilding(addedBuilding);
            }

            //load settlement garrison
            newSettlement.setGarrison(composeTroop(skipArrayElements(saveFile, 13)));

            //load reserved tiles
            String tileLine = saveFile.ElementAt(14);

            // Pairs are separated by '-' and coordinates by ','; the trailing '-' gives an empty
            // part, which is skipped below.
            String[] tileInformation = tileLine.Split(new char[] { '-' });

            foreach (String tileString in tileInformation)
            {
                //trim blank space
                if (tileString.Count() == 0)
                {
                    continue;
                }

                String[] temp = tileString.Split(new char[] { ',' });

                Vector2 tilePosition = new Vector2(Single.Parse(temp[0]), Single.Parse(temp[1]));
                Tile loadTile = worldMap.getTile(tilePosition);

                newSettlement.loadTile(this, loadTile);
            }

            return newSettlement;
        }

        //this function composes an agent and returns it in conjunction with an integer which will detail the skipping required to get the next agent in our parsing. The reason this is necessary is because agent parsing is variably sized, 
        //meaning certain types of agents require more lines to parse than others
        protected KeyValuePair<Agent, int> composeAgent(String[] saveFile, SettlementManager newSettlementManager, ArmyManager newArmyManager)
        {
            // i counts lines from the "Agent" marker at index 0.
            int i = 0;

            //the agents origin will be the first element created
            Agent newAgent = new Agent();

            String agentOrigin = saveFile.ElementAt(++i);

            String[] agentOriginInfo = agentOrigin.Split(new char[] { ',' });

            // Invariant culture, matching the generator's agent origin line.
            newAgent.setOrigin(new Vector2(Single.Parse(agentOriginInfo[0], CultureInfo.InvariantCulture), Single.Parse(agentOriginInfo[1], CultureInfo.InvariantCulture)));

            //determine whether the agent was or is on the map
            newAgent.setOnMap(Boolean.Parse(saveFile.ElementAt(++i)));

            //create a destination if the agent has one
            if (Boolean.Parse(saveFile.ElementAt(i)))
            {
                // Tile coordinates, as written by the generator.
                String agentDest = saveFile.ElementAt(++i);

                String[] agentDestInfo = agentDest.Split(new char[] { ',' });

                Vector2 dest = new Vector2(Single.Parse(agentDestInfo[0]), Single.Parse(agentDestInfo[1]));

                newAgent.setDestination(dest);
            }
            else
            {
                // Steps over the "null" line written for an agent off the map, so the home line is
                // read at the same index either way.
                i = i + 1;
            }


            //determine the agents home
            String agentHome = saveFile.ElementAt(++i);

            //if the agent has a home, it will look like coordinates
            if (agentHome != "null")
            {
                String[] agentHomeInfo = agentHome.Split(new char[] { ',' });

                Vector2 homeVector = new Vector2(Single.Parse(agentHomeInfo[0]), Single.Parse(agentHomeInfo[1]));
                Settlement homeSettlement = newSettlementManager.findSettlement(homeVector);

                newAgent.setHomeSettlement(homeSettlement);
            }
            //if the agent has no home, it will be null

            //determine the agents faction
            newAgent.setFaction(FactionManager.getSingleton().getFaction(saveFile.ElementAt(++i)));
            // Drops the marker and the five agent lines, leaving "Motivation" at index 0.
            saveFile = skipArrayElements(saveFile, ++i);

            //belief motivation
            BeliefValue agentMotivation = composeBeliefValue(saveFile);
            // The cast holds because the marker just read is "Motivation".
            newAgent.loadMotivation(this, (MotivationValue)agentMotivation);

            //skip to agent role
            saveFile = skipArrayElements(saveFile, 2);
            

            // Index 0 is now the role marker, or the next agent's marker for an agent with no
            // role.
            i = 0;

            //now create the agent's role
            if (saveFile.ElementAt(i) == "Minister Role")
            {
                // ElementAtOrDefault below yields null past the end, so a last agent with no
                // mission lines does not throw.
                newAgent.loadRole(this, new MinisterRole());

                //load agent mission
                Mission agentMission = new Mission();

                //the mission's marker is on the line after the role
                if (saveFile.ElementAtOrDefault(i + 1) == "Building Mission")
                {
                    agentMission.loadBuildingObjective(this, BuildingTree.getSingleton().getBuilding(saveFile.ElementAt(i = i + 2)).createClone(), newAgent.getSettlement());
                }
                else if (saveFile.ElementAtOrDefault(i + 1) == "Troop Mission")
                {
                    // The objective is read first at i + 3 while i still points at the role
                    // marker; the next line then moves i to 2 for the current troop, so swapping
                    // these lines would shift the objective to index 5.
                    agentMission.addTroopObjective(composeTroop(skipArrayElements(saveFile, i + 3)), newAgent.getSettlement());
                    agentMission.loadCurrentTroop(this, composeTroop(skipArrayElements(saveFile, i = i + 2)));
                }

                newAgent.loadMission(this, agentMission);
            }
            else if (saveFile.ElementAt(i) == "Prefect Role")
            {
                newAgent.loadRole(this, new PrefectRole());
            }
            else if (saveFile.ElementAt(i) == "General Role")
            {
                GeneralRole newGeneralRole = new GeneralRole(newAgent.getFaction());

                // Layout when leading: 1 flag, 2 target coordinates, 3 "Army Troop", 4 troop
                // values.
                bool isLeading = Boolean.Parse(saveFile.ElementAt(i = i + 1));
                newGeneralRole.setLeadingArmy(isLeading);

                if (isLeading)
                {
                    //fetch the armies destination
                    String armyDest = saveFile.ElementAt(i = i + 1);

                    String[] armyDestInfo = armyDest.Split(new char[] { ',' });

                    // The same tile coordinates give the army's destination and locate the target
                    // settlement.
                    Vector2 dest = new Vector2(Single.Parse(armyDestInfo[0]), Single.Parse(armyDestInfo[1]));

                    //fetch the armies troops
                    Troop armyTroops = composeTroop(skipArrayElements(saveFile, i = i + 2));

                    //build the army
                    Army createdArmy = new Army(armyTroops, newAgent, newAgent.getOrigin());
                    newGeneralRole.loadLedArmy(this, createdArmy);
                    newGeneralRole.loadArmyTarget(this, newSettlementManager.findSettlement(dest));
                    createdArmy.setDestination(dest);
                    createdArmy.setHomeFaction(newAgent.getFaction());
                    ArmyManager.addArmy(createdArmy);

                    
                }

                newAgent.loadRole(this, newGeneralRole);
            }
            else if (saveFile.ElementAt(i) == "Sovereign Role")
            {
                // Moves past the role marker to the first plan's coordinate line.
                ++i;

                SovereignRole sovereignRole = new SovereignRole(newAgent.getFaction());

                Dictionary<Settlement, SettlementPlan> settlementPlanDictionary = new Dictionary<Settlement,SettlementPlan>();

                // Each plan is three lines (coordinate, marker, values), and i advances by three
                // per plan. The loop stops only when it reaches the next "Agent" marker.
                while(saveFile.ElementAt(i) != "Agent")
                {
                    //first contains settlement origin
                    String originString = saveFile.ElementAt(i).Split(new char[] { '-' }).ElementAt(0);

                    String[] originCoods = originString.Split(new char[] { ',' });

                    Vector2 origin = new Vector2(Single.Parse(originCoods[0]), Single.Parse(originCoods[1]));

                    Settlement originSettlement = newSettlementManager.findSettlement(origin);

                    // The cast holds because the marker line is "Settlement Plan".
                    SettlementPlan settlementPlan = (SettlementPlan)composeBeliefValue(skipArrayElements(saveFile, ++i));

                    settlementPlanDictionary.Add(originSettlement, settlementPlan);

                    i += 2;
                }

                sovereignRole.loadSettlementPlan(this, settlementPlanDictionary);
                newAgent.loadRole(this, sovereignRole);
                newAgent.getFaction().addSovereign(newAgent);
            }

            // i is relative to the array after the motivation lines were skipped, not to the
            // "Agent" marker.
            return new KeyValuePair<Agent,int>(newAgent, i);
        }

        //this function composes a package unit and returns it
        protected Troop composeTroop(String[] saveFile)
        {
            // The trailing comma gives a tenth, empty part; only indexes 0 to 8 are read.
            String[] saveData = saveFile.ElementAt(0).Split(new char[] { ',' });

            Troop newTroop = new Troop();

            newTroop.setInfantryQuan(Int32.Parse(saveData[0]));
            newTroop.setInfantryMorale(Int32.Parse(saveData[1]));
            newTroop.setInfantryExp(Int32.Parse(saveData[2]));
            newTroop.setArcherQuan(Int32.Parse(saveData[3]));
            newTroop.setArcherMorale(Int32.Parse(saveData[4]));
            newTroop.setArcherExp(Int32.Parse(saveData[5]));
            newTroop.setCavalryQuan(Int32.Parse(saveData[6]));
            newTroop.setCavalryMorale(Int32.Parse(saveData[7]));
            newTroop.setCavalryExp(Int32.Parse(saveData[8]));

            return newTroop;
        }

        //this function composes a beliefvalue and returns it
        protected BeliefValue composeBeliefValue(String[] saveFile)
        {
            IdeologyValue iv = null;
            MotivationValue mv = null;
            SettlementPlan sp = null;
            Dictionary<String, int> newBeliefValues = new Dictionary<String, int>();

            if (saveFile.ElementAt(0) == "Ideology")
            {
                iv = new IdeologyValue(null);
            }
            else if (saveFile.ElementAt(0) == "Motivation")
            {
                mv = new MotivationValue(null);
            }
            else if (saveFile.ElementAt(0) == "Settlement Plan")
            {
                sp = new SettlementPlan();
            }

            //load belief values
            String valueLine = saveFile.ElementAt(1);

            String[] valueInfoSplit = valueLine.Split(new char[] { ',' });

            foreach (String beliefString in valueInfoSplit)
            {
                //trim blank space
                if (beliefString.Count() == 0)
                {
                    continue;
                }

                // Each entry is "name-value", so names must not contain '-', and a repeated name
                // makes Add throw.
                String[] valueInfo = beliefString.Split(new char[] { '-' });

                newBeliefValues.Add(valueInfo[0], Int32.Parse(valueInfo[1]));
            }

            if (iv != null)
            {
                iv.loadValues(this, newBeliefValues);
                return iv;
            }
            else if (mv != null)
            {
                mv.loadValues(this, newBeliefValues);
                return mv;
            }
            else if (sp != null)
            {
                sp.loadValues(this, newBeliefValues);
                return sp;
            }

            return null;
        }
    }
}
