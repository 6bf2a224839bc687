/*
 * Represents one map cell: its terrain, food yield, population, health, resource list and how
 * strongly each faction's culture holds it. The main constructor reads TileTerrain.txt to find the
 * block whose id list holds the terrain number and takes yield, starting population and flags from
 * it. It also hands each indexed type's id list to TileMap, then reads TileResources.txt to attach
 * the resources allowed on that terrain. Settlements push culture in through addCulture, which
 * re-picks the home faction from the largest membership. The monthly methods turn yield and
 * population into a food surplus while growing or shrinking the population.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mandate.World;
using System.IO;
using Mandate.Window_System;

/*******************
 * Tile is the most important part of the land for this project
 * will represent all the stats associated with a tile. The overall environment of the map is TileMap.cs
 * tile also carries all information about resources and such, which is pretty much a necessity
 */

namespace Mandate.Map_Creation
{
    class Tile : WorldObject
    {
        /// <summary>
        /// Grid position in tiles; multiplied by the 32-pixel sprite size, it gives the drawing
        /// origin.
        /// </summary>
        private Vector2 arrayCoord;
 
        private int terrain;
        private string terrainName;

        private double foodYield;
        private int population;
        private float popGrowth;
        private float health;

        /// <summary>
        /// Base of the decay in addCulture: culture from a settlement more than one step away is
        /// divided by this raised to the distance.
        /// </summary>
        private int cultureThreshold;
        /// <summary>
        /// Cap on any one faction's culture membership, set to 960 by the constructor.
        /// </summary>
        private int maxCultureMembership;

        /// <summary>
        /// Culture points per faction, keyed by faction name; getFactionMembership reads it by
        /// position, so positions follow the dictionary's enumeration order.
        /// </summary>
        private Dictionary<string, int> cultureMembership;

        private List<Resource> resources;

        /// <summary>
        /// Last faction picked by getHomeFaction; it stays null until some faction's membership
        /// passes 100.
        /// </summary>
        private Faction homeFaction;

        private bool isPopulable;
        private bool isTenable;
        private bool isPassable;
        private bool isOwned;


        /// <summary>
        /// Leaves every field at its default, including null membership and resource collections,
        /// so a tile made this way needs them set before any culture or resource call.
        /// </summary>
        public Tile()
        {

        }

        /// <summary>
        /// Reads the terrain file from disk for each tile. FactionManager must already hold every
        /// faction, because only the names present now get a membership entry and addCulture
        /// indexes by name. Game1.textureDictionary must hold a texture keyed by the terrain
        /// number.
        /// </summary>
        public Tile(int terType, int threshold, Vector2 coord)
        {
            cultureMembership = new Dictionary<string, int>();
            resources = new List<Resource>();
            cultureThreshold = threshold;
            health = 1.0f;
                        
            maxCultureMembership = 30 * 32;

            arrayCoord = coord;
            spriteSize = 32.0f;

            // For example, array coordinate (3, 4) gives origin (96, 128).
            originCoord = arrayCoord * spriteSize;

            terrain = terType;

            string resString = "Tile Resources\\";
            string spriteString = "";

            isOwned = false;

            for (int i = 0; i < FactionManager.getSingleton().getFactionCount(); i++)
            {
                cultureMembership.Add(FactionManager.getSingleton().getFactionAtIndex(i).getFactionName(), 0);
            }

            // parse stays true only between the header of the block matching terType and that
            // block's End line, so the property lines of other blocks are skipped.
            bool parse = false;
            string[] tileTypes = File.ReadAllLines("Content/Init Files/TileTerrain.txt");

            for (int i = 0; i < tileTypes.Count(); i++)
            { 
                // Property lines look like Key-Value. Splitting on space and '-' makes values[1]
                // the first token after the key, so a value can hold neither a space nor a hyphen;
                // for example, Yield-1.5 gives Yield and 1.5.
                if(parse && tileTypes[i].Contains('-'))
                {
                    string[] values = tileTypes[i].Split(' ', '-');

                    if (values[0].Equals("Yield"))
                        foodYield = double.Parse(values[1], CultureInfo.InvariantCulture);
                    if (values[0].Equals("BeginPop"))
                        population = int.Parse(values[1]);

                    if (values[0].Equals("Populable"))
                        isPopulable = bool.Parse(values[1]);
                    if (values[0].Equals("Tenable"))
                        isTenable = bool.Parse(values[1]);
                    if (values[0].Equals("Passable"))
                        isPassable = bool.Parse(values[1]);
                    // Runs for every property line, so collision always mirrors the latest
                    // Passable value read.
                    isCollidable = !isPassable;
                }

                else if (tileTypes[i].Equals("End") && parse)
                {
                    addTerrainResources(this);
                    parse = false;
                }

                else if (tileTypes[i].Equals("Start"))
                {
                    // The header is the line after Start, such as Name-1,2,3: the type name, then
                    // the terrain numbers that use it. The header also contains '-' and is seen
                    // again on the next pass, but its key matches none of the properties.
                    string[] line = tileTypes[i + 1].Split(' ', '-');
                    string[] cycle = line[1].Split(',');
                    string type = line[0];
                    // Indexed types register all their numbers with TileMap whether or not this
                    // tile's terrain is among them, so every tile construction repeats the
                    // registration.
                    bool isIndexed = TileMap.tileTypeIsIndexed(type);
                    int[] indices = new int[cycle.Count()];

                    for (int j = 0; j < cycle.Count(); j++)
                    {
                        int k = int.Parse(cycle.ElementAt(j));

                        // The sprite key is the terrain number as text, so terrain 7 uses the key
                        // "7".
                        if (k.Equals(terType))
                        {
                            spriteString = string.Concat(k);
                            parse = true;
                            resString = resString + line[0] + "\\";

                            terrainName = line[0];
                        }

                        if (isIndexed)
                            indices[j] = k;
                    }

                    if (isIndexed)
                        TileMap.addTileIndices(type, indices);
                }
            }
            // The dictionary indexer throws KeyNotFoundException when no texture is stored under
            // the chosen key.
            sprite = Game1.textureDictionary[spriteString];
 
        }

        //override for WorldObject

        public override void updateWorldObject(TimeUnit timeDifference)
        {

        }

        public override void drawWorldObject(WorldMapItem mapWindowItem)
        {
            // The window position is the tile origin plus the map's home origin, all scaled; at
            // scale 0.5, a tile origin of (96, 128) with a zero home origin lands at (48, 64).
            Vector2 drawPoint = (originCoord + homeOrigin) * scale;
            mapWindowItem.drawItemSprite(sprite, drawPoint, scale, Color.White);
        }

        public void setCultureMemberships(Dictionary<string, int> cm)
        {
            // Keeps the given dictionary object itself, so later changes the caller makes to it
            // show up in this tile.
            cultureMembership = cm;
        }

        public Texture2D getTileTexture()
        {
            return sprite;
        }

        public void setTileTexture(Texture2D tex)
        {
            sprite = tex;
        }

        #region GetterSetterFuncs

        public double getFoodYield()
        {
            return foodYield;
        }

        public void setFoodYield(double f)
        {
            foodYield = f;
        }

        public Vector2 getArrayCoord()
        {
            return arrayCoord;
        }

        public void setArrayCoord(Vector2 a)
        {
            arrayCoord = a;
        }

        // Resource functions -------------------------------------------------

        public List<Resource> getResources()
        {
            return resources;
        }

        public void setResources(List<Resource> l)
        {
            resources = l;
        }


        // ----------------------------


        public int getCultureThreshold()
        {
            return cultureThreshold;
        }

        public void setCultureThreshold(int c)
        {
            cultureThreshold = c;
        }

        public int getTerrainType()
        {
            return terrain;
        }

        public string getTerrainName()
        {
            return terrainName;
        }

        public void setTerrainType(int t)
        {
            terrain = t;
        }

        public int getPopulation()
        {
            return population;
        }

        public float getPopGrowth()
        {
            return popGrowth;
        }

        public void setPopulation(int p)
        {
            population = p;
        }

        public void setPopGrowth(float p)
        {
            popGrowth = p;
        }

        public float getHealth()
        {
            return health;
        }

        public void setHealth(float h)
        {
            health = h;
        }

        public bool isTileTenable()
        {
            return isTenable;
        }

        public void setTileTenable(bool t)
        {
            isTenable = t;
        }

        public bool isTilePopulable()
        {
            return isPopulable;
        }

        public void setTilePopulable(bool p) {
            isPopulable = p;
        }

        public bool isTilePassable()
        {
            return isPassable;
        }

        public void setTilePassable(bool p)
        {
            isPassable = p;
        }

        public bool isTileOwned()
        {
            return isOwned;
        }

        public void setIsOwned(bool set)
        {
            isOwned = set;
        }

        public void addResource(Resource r)
        {
            resources.Add(r);
        }

        public Faction getFaction()
        {
            return homeFaction;
        }

        public void setFaction(Faction f)
        {
            homeFaction = f;
        }

        public int getFactionMembership(int i)
        {
            // i is a position in the membership dictionary, not a faction id; an out-of-range
            // position throws.
            return cultureMembership.ElementAt(i).Value;
        }
        #endregion
        
        public Faction addCulture(Settlement settlement, int value)
        {
            //addCulture takes the value of a settlement and subtracts it by the 
            //amount of distance from the tile. It then gives that amount to the faction
            int dist = (int)Math.Abs(arrayCoord.X - settlement.getTileCoord().X) + (int)Math.Abs(arrayCoord.Y - settlement.getTileCoord().Y);

            int cultureValue;
            // At distance 0 or 1 the full value is added. Beyond that, the value is divided by
            // cultureThreshold to the power of the distance and truncated, so value 100 with
            // threshold 2 at distance 3 adds 12.
            if (dist > 1)
                cultureValue = (int)(value / Math.Pow(cultureThreshold, dist));
            else
                cultureValue = value;

            // The settlement's faction name must already be a key, or the indexer throws.
            cultureMembership[settlement.getFaction().getFactionName()] = cultureMembership[settlement.getFaction().getFactionName()] + cultureValue;
            // Past the cap, the faction is clamped to 960, then every entry, this one included,
            // loses the same cultureValue, floored at 0. For example, 950 plus 20 gives 970,
            // clamped to 960 and then cut to 940, while a rival at 15 drops to 0.
            if (cultureMembership[settlement.getFaction().getFactionName()] > maxCultureMembership)
            {
                cultureMembership[settlement.getFaction().getFactionName()] = maxCultureMembership;
                //If the faction membership is beyond the max membership value, all membership values are reduced
                for (int i = 0; i < cultureMembership.Count; i++)
                {
                    int tempValue = cultureMembership.ElementAt(i).Value;
                    cultureMembership[cultureMembership.ElementAt(i).Key] = tempValue - cultureValue;

                    if (cultureMembership[cultureMembership.ElementAt(i).Key] < 0)
                        cultureMembership[cultureMembership.ElementAt(i).Key] = 0;
                }

            }
            // Returns the home faction as re-evaluated after this change.
            return getHomeFaction();
        }

        public Faction getHomeFaction()
        {
            // The strictly largest membership wins, so on a tie the earlier entry keeps it; a
            // maximum of 100 or less leaves homeFaction unchanged, even if it is null.
            int maxValue = 0;
            int index = -1;
            for (int i = 0; i < cultureMembership.Count; i++)
            {
                if (maxValue < cultureMembership.ElementAt(i).Value)
                {
                    maxValue = cultureMembership.ElementAt(i).Value;
                    index = i;
                }
            }

            if (index > -1 && maxValue > 100)
                homeFaction = FactionManager.getSingleton().getFaction(cultureMembership.ElementAt(index).Key);

            return homeFaction;
        }


        //Method called to update the tile for the following month
        public int calculateMonthlySurplus(float harvestMultiplier, float healthMultiplier)
        {
            // Each person eats one unit of food. With yield 1.5, population 1000 and harvest
            // multiplier 1.2, this gives 1500, then 1800, and after subtracting 1000 a surplus of
            // 800.
            int foodSurplus = (int)Math.Floor(foodYield * population);

            foodSurplus = (int)(foodSurplus * harvestMultiplier);//apply harvest multiplier

            foodSurplus = foodSurplus - population;

            // The growth factor falls with the square of population in hundreds of thousands.
            // Population 1000 gives 0.01 squared, or 0.0001, so health multiplier 1.02 yields
            // 1.0199 and the population becomes 1019.
            float popGrowthDisp = (float)population / 100000;
            popGrowth = healthMultiplier - popGrowthDisp * popGrowthDisp;
            // A negative factor is replaced by 0.90, which cuts population by a tenth when food is
            // not short.
            if (popGrowth < 0)
                    popGrowth = 0.90f;

            // In a shortfall, population drops 5% (1000 to 950), popGrowth keeps the value just
            // computed, and no surplus is reported.
            if (foodSurplus < 0)
            {                
                population = (int)Math.Floor(population * 0.95);

                return 0;
            }
            else
            {                
                population = (int)Math.Floor((double)(population * popGrowth));

                return foodSurplus;
            }
        }

        public int monthlySurplus()
        {
            // The same surplus as calculateMonthlySurplus but without the harvest multiplier; it
            // changes no state and reports a shortfall as 0.
            int foodSurplus = (int)Math.Floor(foodYield * population);

            foodSurplus = foodSurplus - population;

            if (foodSurplus < 0)
                return 0;
            else
                return foodSurplus;
        }

        //Looks at the tile, sees what it can produce, and then
        //assigns it resources based upon that scan. 
        protected void addTerrainResources(Tile tile)
        {
            // Scans TileResources.txt block by block. A block applies when the Locations line
            // after its Start lists this tile's terrain number, and its End line then adds a
            // Resource built from the values read.
            bool parse = false;
            string[] linesInFile = File.ReadAllLines("Content/Init Files/TileResources.txt");

            // These values are not reset between blocks, so a key missing from a matched block
            // keeps the value from the last block read.
            string name = "";
            bool tradable = false;
            int value = 0;
            int maxQuantity = 0;
            bool turnEffective = false;

            for (int i = 0; i < linesInFile.Count(); i++)
            {
                if (parse && linesInFile[i].Contains('-'))
                {
                    // As in the terrain file, only the first token after the key is used, so a
                    // Name with spaces keeps just its first word.
                    string[] values = linesInFile[i].Split(' ', '-');

                    if (values[0].Equals("Name"))
                        name = values[1];
                    if (values[0].Equals("Tradable"))
                        tradable = Boolean.Parse(values[1]);
                    if (values[0].Equals("Value"))
                        value = Int32.Parse(values[1]);
                    if (values[0].Equals("MaxQuantity"))
                        maxQuantity = Int32.Parse(values[1]);
                    if (values[0].Equals("Switch"))
                        turnEffective = Boolean.Parse(values[1]);
                }

                else if (linesInFile[i].Equals("Start"))
                {
                    // The Locations line is split the same way, so Locations-1,4 lists terrains 1
                    // and 4; any other key on the line after Start leaves the block unmatched.
                    string[] values = linesInFile[i + 1].Split(' ', '-');

                    if (values[0].Equals("Locations"))
                    {
                        string[] locations = values[1].Split(',');

                        for (int j = 0; j < locations.Count(); j++)
                        {
                            if(tile.getTerrainType() == int.Parse(locations[j]))
                                parse = true;
                        }
                    }
                }
                else if (linesInFile[i].Equals("End") && parse)
                {
                    // Writes straight into the tile's own list, which the constructor creates
                    // before parsing begins.
                    Resource r = new Resource(tile, name, tradable, value, maxQuantity, turnEffective);
                    tile.resources.Add(r);
                    parse = false;
                }
            }
        }
    }

}
