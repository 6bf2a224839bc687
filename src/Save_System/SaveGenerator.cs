using System;
using System.Collections.Generic;
using System.Linq;

using Mandate.World;
using Mandate.Map_Creation;

using Mandate.World.Agent_Logic;
using Mandate.World.Settlement_Logic;
using Mandate.World.Value_Logic;
using Microsoft.Xna.Framework;
using System.IO;
using System.Globalization;


namespace Mandate.Save_System
{
    /// <summary>
    /// Writes a world to a line-based text file that SaveLoader reads back by line position and
    /// marker strings, so the order and count of lines written here must match what the loader
    /// expects.
    /// </summary>
    class SaveGenerator
    {
        public SaveGenerator()
        {
        }

        public void generateFile(WorldManager currentWorld, String fileID)
        {
            // Layout: seven header lines (file ID, player origin, player settlement tile, save
            // time, clock interval, clock date, faction names), then one "Tile" block per tile,
            // one "Faction" block per faction and one "Agent" block per agent.
            List<string> saveFile = new List<string>();
            //This and the map data will be saved between every game
            string information = "";
            DateTime moment = DateTime.Now;
            //Time of save
            bool isPM = false;
            int hour = moment.Hour;
            //Special conversion for the minite to fix the weird commas
            String tempStr = "" + moment.Minute;
                // Converts to a 12-hour clock: hour 0 becomes 12 AM, 12 stays 12 PM, and 13
                // becomes 1 PM.
                if (hour >= 12) isPM = true;
                if (hour > 12) hour -= 12;
                if (hour == 0) hour = 12;
                // Pads the minute so five past nine reads "9:05" rather than "9:5".
                if (moment.Minute < 10) tempStr = "0" + tempStr;
            information += "";
            information += hour + ":" + tempStr + " ";
                if (isPM) information += "PM";
                else information += "AM";
            //Player coords for the map (relative to pos, used to calcuate start in the original version)
            Vector2 tempVec = currentWorld.getPlayer().getOrigin();
            Vector2 tempVec2 = currentWorld.getPlayer().getSettlement().getHomeTile().getArrayCoord();
            //Date of save
            information += "   " + moment.Month + "/" + moment.Day + "/" + moment.Year;
            // The invariant culture keeps the decimal separator a '.', so a culture that uses ','
            // cannot add extra comma-separated parts; the loader parses this line with the
            // invariant culture too.
            String worldCoord = tempVec.X.ToString(CultureInfo.InvariantCulture) + "," + tempVec.Y.ToString(CultureInfo.InvariantCulture);
            // Written with the current culture; the loader parses this line with the current
            // culture as well, so the two must stay matched.
            String settlementCoord = tempVec2.X + "," + tempVec2.Y;

            //Add the header data
            saveFile.Add(fileID);
            saveFile.Add(worldCoord);
            saveFile.Add(settlementCoord);
            // Line index 3; SaveLoader.getSaveTime returns it unchanged.
            saveFile.Add(information);

            //Add the time settings
            saveFile.Add("" + currentWorld.getWorldClock().getTimeInterval());
            // Five comma-separated fields in the order the loader passes them to TimeUnit: year,
            // season, month, day, segment.
            String tempString = "";
            tempString += currentWorld.getWorldClock().getYear() + ",";
            tempString += currentWorld.getWorldClock().getSeason() + ",";
            tempString += currentWorld.getWorldClock().getMonth() + ",";
            tempString += currentWorld.getWorldClock().getDay() + ",";
            tempString += currentWorld.getWorldClock().getSegment();
            saveFile.Add(tempString);

            //Make a list and save the factions as a string to check when loading into the game later
            String factionString = "";
            // Each name is followed by a comma and the loader drops the empty last part. The
            // loader creates factions from this line before reading tiles, since tiles refer to
            // factions by name.
            for( int i = 0; i < currentWorld.getFactionManager().getFactionCount(); i++ )
            {
                factionString += currentWorld.getFactionManager().getFactionAtIndex(i).getFactionName() + ",";
            }
            saveFile.Add(factionString);

            //Save TileMap
            for (int j = 0; j < TileMap.getMapSize(); j++)
            {
                // Y is the outer loop and X the inner, so X changes fastest; the loader advances
                // its traversal vector in the same order and assumes a map size of 70.
                for (int i = 0; i < TileMap.getMapSize(); i++)
                {
                    //Signal the start
                    saveFile.Add("Tile");

                    //Save
                    saveTile(currentWorld.getWorldMap().getTile(new Vector2(i,j)), saveFile);
                }
            }

            //Now save other factions
            for( int i = 0; i < currentWorld.getFactionManager().getFactionCount(); i++ )
            {
                Faction currentFaction = currentWorld.getFactionManager().getFactionAtIndex(i);
                
                //Make contact with this new faction
                saveFile.Add("Faction");

                //Save their info, color needs to be seperated
                saveFile.Add(currentFaction.getFactionName());
                // Alpha is not written; the loader restores it as 255.
                saveFile.Add(currentFaction.getFactionColor().R + "," + currentFaction.getFactionColor().G + 
                    "," + currentFaction.getFactionColor().B);

                //Save Settlements
                for( int j = 0; j < currentFaction.getSettlementList().Count; j++ )
                {
                    Settlement currentSettlement = currentFaction.getSettlementList().ElementAt(j);

                    // Each settlement block is this marker plus the fourteen lines from
                    // saveSettlement, a fixed 15 lines that the loader skips as one unit.
                    saveFile.Add("Settlement");

                    saveSettlement(currentSettlement, saveFile);
                }
                // Ends the faction's settlement list; modifyFaction stops counting lines here.
                saveFile.Add("FactionEnd");
            }

            //Save the NPCs
            for(int i = 0; i < currentWorld.getAgentManager().getAgentList().Count; i++ )
            {
                // Agents come after factions because the loader finds an agent's settlements among
                // those it has already built.
                Agent currentAgent = currentWorld.getAgentManager().getAgentList().ElementAt(i);
                saveFile.Add("Agent");
                saveAgent(currentAgent, saveFile);
            }

            // The file ID is both the path written to and the first line of the file; an existing
            // file at that path is replaced.
            System.IO.File.WriteAllLines(fileID, saveFile); //Finish writing the file
        }

        //Saves a tile's information
        private void saveTile(Tile tempTile, List<String> saveFile)
        {
            //Save
            saveFile.Add("" + tempTile.getPopulation());
            saveFile.Add("" + tempTile.getPopGrowth());
            saveFile.Add("" + tempTile.getHealth());
            // Unowned tiles store "Neutral", which the loader maps back to a null faction, so a
            // faction with that name could not be told apart from no owner.
            if (tempTile.getFaction() != null)
                saveFile.Add(tempTile.getFaction().getFactionName());
            else
                saveFile.Add("Neutral");

            //Save faction membership
            String factionM = "";
            // One "name-value," entry per faction. The loader keys these by name, so names must be
            // unique and contain neither '-' nor ','.
            for (int i = 0; i < FactionManager.getSingleton().getFactionCount(); i++)
            {
                factionM += FactionManager.getSingleton().getFactionAtIndex(i).getFactionName() + "-" +
                    tempTile.getFactionMembership(i) + ",";
            }
            saveFile.Add(factionM);
        }

        //Saves the settlement's info
        private void saveSettlement(Settlement tempSettlement, List<String> saveFile)
        {
            // composeSettlement reads these lines at fixed indexes 1 to 14. Adding, removing or
            // reordering one also changes the 15-line block size used in modifyFaction.
            Vector2 tempVec;
            String tempString;

            //Save Settlement data
            tempVec = tempSettlement.getTileCoord();
            saveFile.Add("" + tempVec.X);
            saveFile.Add("" + tempVec.Y);

            saveFile.Add("" + tempSettlement.getPopulation());
            saveFile.Add("" + tempSettlement.getPopGrowth());
            saveFile.Add("" + tempSettlement.getFoodSurplus());
            saveFile.Add("" + tempSettlement.getWealth());
            saveFile.Add("" + tempSettlement.getCultureOutput());
            saveFile.Add("" + tempSettlement.getOrder());
            saveFile.Add("" + tempSettlement.getOrderRate());
            saveFile.Add("" + tempSettlement.getHealth());
            saveFile.Add("" + tempSettlement.getProductionRate()); //In case future factories produce something

            //Save each building it has for later (have a uniform naming scheme for easy loading)
            tempString = "";
            for (int i = 0; i < tempSettlement.getBuildings().Count; i++)
            {
                // Names are joined with ','; the loader looks each one up by name in BuildingTree.
                tempString += tempSettlement.getBuildings().ElementAt(i).Value.getName() + ",";
            }

            saveFile.Add(tempString);

            //Just save the troop amonut since training generals can be done later
            saveTroop(tempSettlement.getGarrison(), saveFile);

            //Save the tiles owned by this settlement
            tempString = "";
            for(int i = 0; i < tempSettlement.getTiles().Count; i++)
            {
                Tile tempTile = tempSettlement.getTiles().ElementAt(i);
                // Coordinates are "x,y" and each pair ends with '-', so tiles (3,4) and (5,4) give
                // "3,4-5,4-".
                tempString += tempTile.getArrayCoord().X + "," + tempTile.getArrayCoord().Y + "-";
            }

            saveFile.Add(tempString);
        }


        //Saves the information from any troop as long as a string is fed into it
        private void saveTroop(Troop tempTroop, List<String> saveFile)
        {
            // Nine values in a fixed order (quantity, morale and experience for infantry, archers,
            // then cavalry), each followed by a comma; composeTroop reads them by position.
            String troopString = "";
            troopString += tempTroop.getInfantryQuan() + ",";
            troopString += tempTroop.getInfantryMorale() + ",";
            troopString += tempTroop.getInfantryExp() + ",";

            troopString += tempTroop.getArcherQuan() + ",";
            troopString += tempTroop.getArcherMorale() + ",";
            troopString += tempTroop.getArcherExp() + ",";

            troopString += tempTroop.getCavalryQuan() + ",";
            troopString += tempTroop.getCavalryMorale() + ",";
            troopString += tempTroop.getCavalryExp() + ",";

            saveFile.Add(troopString);
        }

        //Saves the agent information
        private void saveAgent(Agent tempAgent, List<String> saveFile)
        {
            // Invariant culture for the same reason as the player origin; composeAgent parses this
            // line with it.
            saveFile.Add(tempAgent.getOrigin().X.ToString(CultureInfo.InvariantCulture) + "," + tempAgent.getOrigin().Y.ToString(CultureInfo.InvariantCulture));
            saveFile.Add("" + tempAgent.getOnMap());


            // Exactly one line is written on either branch, so the loader can step past it whether
            // or not it reads it.
            if (tempAgent.getOnMap()) //Don't save the extra destinations if a character isn't onMap
            {
                //Pathfinding coords
                if (tempAgent.getDestination() != null)
                {//For other agents and settlements
                    // Divides the target's origin by the tile size to store tile coordinates; an
                    // origin X of 320 with a tile size of 32 gives 10.
                    saveFile.Add(tempAgent.getDestination().getOrigin().X / TileMap.getTileSize() + "," +
                        tempAgent.getDestination().getOrigin().Y / TileMap.getTileSize());
                }
                else
                {//For blank maps
                    saveFile.Add(tempAgent.getDestinationCoord().X + "," +
                        tempAgent.getDestinationCoord().Y);
                }
            }
            else //No destination
                saveFile.Add("null");

            //Find what settlement they are at
            Vector2 settCoord;
            // "null" marks an agent with no settlement; composeAgent then leaves the home
            // settlement unset.
            if (tempAgent.getSettlement() != null)
            {
                settCoord = tempAgent.getSettlement().getTileCoord();
                saveFile.Add(settCoord.X + "," + settCoord.Y);
            }
            else
            {
                saveFile.Add("null");
            }

            //Find what faction they own
            saveFile.Add(tempAgent.getFaction().getFactionName());

            //Motivation
            saveFile.Add("Motivation");
            // The "Motivation" marker written above is required, because composeBeliefValue picks
            // the value type from the line before the values.
            saveBeliefValue(tempAgent.getAgentMotivation(), saveFile);

            //Save bonuses if the agent has them
            AgentRole currentRole = tempAgent.getAgentRole();

            //Minister role, has mission
            if (currentRole is MinisterRole)
            {
                // Each role writes its marker first. An agent with no matching role writes nothing
                // more, and the loader then meets the next marker directly.
                saveFile.Add("Minister Role");
                saveMission(tempAgent.getMission(), saveFile);
            }

            if (currentRole is PrefectRole)
            {
                saveFile.Add("Prefect Role");
            }

            if (currentRole is GeneralRole)
            {
                GeneralRole tempRole = (GeneralRole)currentRole;
                saveFile.Add("General Role");
                saveFile.Add("" + tempRole.getLeadingArmy());
                // Target and army lines follow only when the flag is true; the loader reads them
                // under the same condition.
                if (tempRole.getLeadingArmy())
                {
                    saveFile.Add("" + tempRole.getArmyTarget().getTileCoord().X + "," +
                        tempRole.getArmyTarget().getTileCoord().Y);
                    // saveArmy writes an "Army Troop" line before the troop, which the loader
                    // steps over.
                    saveArmy(tempRole.getLedArmy(), saveFile);
                }
            }

            if (currentRole is SovereignRole)
            {
                SovereignRole tempRole = (SovereignRole)currentRole;
                saveFile.Add("Sovereign Role");

                for (int i = 0; i < tempRole.getSovereignPlan().Count(); i++)
                {
                    //Save the settlement it was associated with
                    String tempString = "";
                    // The key is written as "x,y-" and the loader keeps only the part before '-'.
                    tempString += tempRole.getSovereignPlan().ElementAt(i).Key.getTileCoord().X + "," +
                        tempRole.getSovereignPlan().ElementAt(i).Key.getTileCoord().Y + "-";
                    saveFile.Add(tempString);

                    // Each plan takes three lines (settlement coordinate, marker, values), and the
                    // loader advances by that pattern until the next "Agent" line.
                    saveFile.Add("Settlement Plan");
                    saveBeliefValue(tempRole.getSovereignPlan().ElementAt(i).Value, saveFile);
                }
            }

        }

        //Saves the belief values
        private void saveBeliefValue(BeliefValue tempBelief, List<String> saveFile)
        {
            // One "name-value," entry per item. No type marker is written here, so callers add it
            // on the line before.
            String motiveString = "";

            for (int i = 0; i < tempBelief.getIntervalCount(); i++)
            {
                //Title-score of the factor
                motiveString += tempBelief.getInternalString(i) + "-" +
                    tempBelief.getInternalValue(i) + ",";
            }
            saveFile.Add(motiveString);
        }

        private void saveMission(Mission tempMission, List<String> saveFile)
        {
            // A building mission takes precedence. A mission with neither kind writes no lines,
            // and the loader then attaches an empty Mission.
            if (tempMission.hasBuildingMission())
            {
                //For settlement adminstration
                saveFile.Add("Building Mission");
                saveFile.Add(tempMission.getBuildingObjective().getName());
            }
            else if (tempMission.hasTroopMission())
            {
                //For military commands
                saveFile.Add("Troop Mission");

                //Save the troops (current and goal)
                saveTroop(tempMission.getCurrentTroop(), saveFile);
                // Current troop first, objective second; composeAgent reads them at those
                // positions.
                saveTroop(tempMission.getTroopObjective(), saveFile);
            }
        }

        //Saves an Army
        private void saveArmy(Army tempArmy, List<String> saveFile)
        {
            saveFile.Add("Army Troop");
            saveTroop(tempArmy.getTroop(), saveFile);
        }

    }
}
