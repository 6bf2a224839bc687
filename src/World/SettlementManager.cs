/*
 * Keeps every settlement in one static list, which instances and the static getList share, and
 * fills it at start from a .tmx map file. The map constructor scans the file's lines: a line with
 * an object tag starts a record, and x, y and Faction tokens fill in its tile coordinate and
 * faction. The line closing the tag creates the Settlement and registers it both here and with its
 * faction. Drawing, updating and partitioning are passed on to each settlement in list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

using Mandate.Map_Creation;
using System.IO;
using Mandate.Window_System;

using Mandate.Save_System;

namespace Mandate.World
{
    class SettlementManager : WorldObject
    {
        //-------------------------------------------
        //static members
        //-------------------------------------------
        private static List<Settlement> settlementList;

        public SettlementManager(SaveLoader saveLoader)
        {            
            // Each constructor replaces the static list, so getList shows only the latest
            // manager's settlements; the saveLoader argument is not used here.
            settlementList = new List<Settlement>();
        }

        public SettlementManager(TileMap worldMap, FactionManager factionManager)
        {
            settlementList = new List<Settlement>();
            string[] inputLines = File.ReadAllLines("Content/Init Files/Alpha Map.tmx");

            Vector2 settlementcoord = new Vector2(0.0f, 0.0f);
            World.Faction settlementFaction = null;

            bool parsing = false;

            // Once an object line is seen, parsing stays on until a line containing "/>", so an
            // object whose attributes span several lines is still read, and a one-line object
            // opens and closes in the same pass.
            for (int i = 0; i < inputLines.Count(); i++)
            {
                if (inputLines[i].Contains("<object "))
                    parsing = true;
                if (parsing)
                {
                    //break the string up by whitespace
                    string[] variables = inputLines[i].Split(' ', '\"');
                    // Splitting on space and quote puts an attribute's value right after its name,
                    // so x="100" gives x= and 100. Pixel values become tile numbers by dividing by
                    // the tile size and flooring, so 100 with 32-pixel tiles gives 3.
                    for (int j = 0; j < variables.Count(); j++)
                    {//set x value
                        if (variables[j].Contains("x="))
                        {
                            settlementcoord.X = int.Parse(variables[j + 1]);
                            settlementcoord.X = (float)Math.Floor(settlementcoord.X / TileMap.getTileSize());
                        }
                        if (variables[j].Contains("y="))
                        {
                            settlementcoord.Y = int.Parse(variables[j + 1]);
                            settlementcoord.Y = (float)Math.Floor(settlementcoord.Y / TileMap.getTileSize());
                        }
                        if (variables[j].Contains("Faction"))
                        {
                            // The faction name sits three tokens past Faction: name="Faction"
                            // value="A" splits into Faction, an empty token, value= and A.
                            settlementFaction = factionManager.getFaction(variables[j + 3]);
                        }
                    }
                }

                if (parsing && inputLines[i].Contains("/>"))
                {
                    // Coordinates and faction are reset after each object, so an object without x
                    // or y falls at 0 on that axis.
                    Settlement settlement = new Settlement(worldMap, worldMap.getTile(settlementcoord), settlementFaction);
                    addSettlement(settlement);
                    settlementFaction.addSettlement(settlement);

                    parsing = false;
                    settlementFaction = null;
                   settlementcoord = new Vector2(0.0f, 0.0f);
                }
            }
        }

        public void addSettlement(Settlement settlement)
        {
            settlementList.Add(settlement);
        }

        //This removal function remains untested
        public void removeSettlement(Settlement settlement)
        {
            if (settlementList.Contains(settlement))
                settlementList.Remove(settlement);
        }

        //Returns settlementList
        public static List<Settlement> getList()
        {
            return settlementList;
        }

        //Gets settlement at an index
        public Settlement getSettlement(int index)
        {
            return settlementList.ElementAt(index);
        }

        //Gets the number of settlements
        public int getListSize()
        {
            return settlementList.Count();
        }

        //Finds a settlement based on its tile coordinate
        public Settlement findSettlement(Vector2 origin)
        {
            for (int i = 0; i < settlementList.Count; i++)
            {
                // Vector2 equality is exact, so origin must match the settlement's stored tile
                // coordinate; null is returned when none matches.
                if (settlementList.ElementAt(i).getTileCoord() == origin)
                    return settlementList.ElementAt(i);
            }
            return null;
        }

        override
        public void drawWorldObject(WorldMapItem mapWindowItem)
        {
            for(int i = 0; i < settlementList.Count(); i++)
            {
                // Each settlement draws at this manager's home origin plus its own origin and at
                // its scale, both pushed down just before drawing.
                settlementList.ElementAt(i).setHomeOrigin(homeOrigin + originCoord);
                settlementList.ElementAt(i).setScale(scale);
                settlementList.ElementAt(i).drawWorldObject(mapWindowItem);
            }            
        }

        override
        public void updateWorldObject(TimeUnit timeDifference)
        {
            for (int i = 0; i < settlementList.Count(); i++)
            {
                settlementList.ElementAt(i).updateWorldObject(timeDifference);
            }            
        }

        //They have to move around, I guess
        public void moveMap(Vector2 newOrigin)
        {
            // An origin with either component positive is ignored, so the map can only shift up
            // and left from zero.
            if (newOrigin.X > 0 || newOrigin.Y > 0)
                return;
            originCoord = newOrigin;
        }

        //Paritioning Function for settlements
        public List<Partition> partitionSettlements(PartitionManager pManager)
        {
            for (int i = 0; i < settlementList.Count; i++)
            {
                // The partition manager decides where each settlement goes; the list returned is
                // whatever it holds afterwards.
                pManager.partitionObject(settlementList.ElementAt(i));
            }
            return pManager.getPartitions();
        }
    }
}
