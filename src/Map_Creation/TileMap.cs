using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mandate.Display_System;
using Microsoft.Xna.Framework.Input;
using System.IO;
using Mandate.World;
using Mandate.Window_System;

namespace Mandate.Map_Creation
{
    /// <summary>
    /// All map data is static and shared. Constructing a TileMap replaces the grid and the tile
    /// index table for every caller.
    /// </summary>
    class TileMap : WorldObject
    {
        /// <summary>
        /// First value is the indice in colummn direction, while the second is indice in row direction.
        /// </summary>
        private static Dictionary<string, int[]> tileIndices;
        private static Tile[,] tileMap;
        private static int mapSize;
        private Vector2 endCoord;
        /// <summary>
        /// Size of tile in pixels
        /// </summary>
        private static int tileSize;
        private static int cultureThreshold;
        private Vector2 screenStart;
        private Vector2 screenEnd;

        public TileMap(int mapsize)
        {
            // The index table must exist before any Tile is built, because the Tile constructor
            // reads and fills it.
            TileMap.tileIndices = new Dictionary<string, int[]>();
            TileMap.mapSize = mapsize;

            TileMap.tileMap = new Tile[TileMap.mapSize, TileMap.mapSize];
            
            this.originCoord = new Vector2(0, 0);
            // 640 = 20 tiles * 32 px.
            this.endCoord = new Vector2(640, 640);

            this.screenStart = this.originCoord;
            this.screenEnd = this.endCoord;
            
            TileMap.tileSize = 32;
            // Passed to every tile: culture beyond distance 1 is divided by 2^distance.
            TileMap.cultureThreshold = 2;

            String[] lines = File.ReadAllLines("Content/Init Files/Alpha Map.tmx");

            // Tile data starts at line index 10, one tile per line in row-major order. The file
            // needs at least 10 + mapSize^2 lines.
            int row = 10;

            for (int i = 0; i < TileMap.mapSize; ++i)
            {
                for (int j = 0; j < TileMap.mapSize; ++j)
                {
                    String[] str = lines[row].Split('"');
                    // The terrain number is the text between the first pair of quotes on the line.
                    int tileIndex = int.Parse(str[1]);
                    // The coord is (column, row) while the array is indexed [row, column]. getTile
                    // reverses it the same way.
                    Vector2 arrayCoord = new Vector2(j, i);

                    Tile t = new Tile(tileIndex, cultureThreshold, arrayCoord + this.originCoord);
                    TileMap.tileMap[i, j] = t;
                    ++row;
                }
            }
            
        }
        /// <summary>
        /// Return the mapSize
        /// </summary>
        /// <returns>mapSize</returns>
        public static int getMapSize()
        {
            return TileMap.mapSize;
        }
        /// <summary>
        /// Return the tileSize in pixels
        /// </summary>
        /// <returns>tileSize</returns>
        public static int getTileSize()
        {
            return TileMap.tileSize;
        }
        /// <summary>
        /// Return the cultureThreshhold
        /// </summary>
        /// <returns>cultureThreshold</returns>
        public static int getCultureThreshold()
        {
            return TileMap.cultureThreshold;
        }
        /// <summary>
        /// Get an exact copy of the TileMap
        /// </summary>
        /// <returns></returns>
        public static Tile[,] getMapCopy()
        {
            // Array.Clone is shallow, so the copy holds the same Tile objects as the map.
            Tile[,] mapClone = (Tile[,])TileMap.tileMap.Clone();
            return mapClone;
        }
        /// <summary>
        /// Add the location of a tile to the map
        /// </summary>
        /// <param name="type">Type of tile to add</param>
        /// <param name="indices">Indices of tile</param>
        public static void addTileIndices(String type, int[] indices)
        {
            // Dictionary.Add throws ArgumentException if the type is already present.
            TileMap.tileIndices.Add(type, indices);
        }
        /// <summary>
        /// Does the tileMap contain a tile with the indices
        /// </summary>
        /// <param name="type">Tile type</param>
        /// <returns>Boolean</returns>
        public static bool tileTypeIsIndexed(String type)
        {
            if (TileMap.tileIndices.ContainsKey(type))
                return true;
            return false;
        }
        /// <summary>
        /// Get the tile located at the current coordinate
        /// </summary>
        /// <param name="coord">The current map coordinate</param>
        /// <returns>The tile at the current location</returns>
        public Tile getTile(Vector2 coord)
        {
            // Returns tiles at the specified index
            if (coord.X < TileMap.mapSize && coord.X >= 0 && coord.Y < TileMap.mapSize && coord.Y >= 0)
                return tileMap[(int)coord.Y, (int)coord.X];
            // Coordinates outside 0..mapSize-1 give null.
            return null;
        }
        public static Tile getTileClone(Vector2 coord)
        {
            // Returns tiles at the specified index
            if (coord.X < TileMap.mapSize && coord.X >= 0 && coord.Y < TileMap.mapSize && coord.Y >= 0)
                return cloneTile(tileMap[(int)coord.Y, (int)coord.X]);
            return null;
        }

        private static Tile cloneTile(Tile t)
        {
            Tile newT = new Tile();
            newT.setTileTexture(t.getTileTexture());
            newT.setOrigin(t.getOrigin());
            newT.setTerrainType(t.getTerrainType());
            newT.setArrayCoord(t.getArrayCoord());
            newT.setFoodYield(t.getFoodYield());
            newT.setTilePassable(t.isTilePassable());
            newT.setTilePopulable(t.isTilePopulable());
            newT.setTileTenable(t.isTileTenable());
            newT.setPopulation(t.getPopulation());
            newT.setResources(t.getResources());
            newT.setFoodYield(t.getFoodYield());
            newT.setHealth(t.getHealth());
            newT.setIsOwned(t.isTileOwned());
            newT.setFaction(t.getFaction());

            return newT;
        }
        /// <summary>
        /// Draw the tilemap
        /// </summary>
        /// <param name="mapWindowItem">Item containing window data</param>
        public override void drawWorldObject(WorldMapItem mapWindowItem)
        {
            Vector2 indexCoord;
            Tile currentTile;
            
            Vector2 oEdge = this.originCoord + this.homeOrigin;
            Vector2 origin = (this.originCoord + this.homeOrigin) * this.scale;
            // This local shadows the field and holds the tile size in screen pixels, e.g. 32 * 1.5
            // = 48.
            int scale = (int)(TileMap.tileSize * this.scale);

            Rectangle windowSpan = mapWindowItem.getWindowSpan();

            // yMax is the first row drawn and yMin is one past the last. There is a margin of 3 /
            // scale tiles on each side. Example: window Y 0, origin Y -320, scale 1 gives 320 / 32
            // - 3 = 7.
            int yMax = (int)(((windowSpan.Y - origin.Y) / scale) - 3/this.scale);
            int yMin = (int)(((windowSpan.Y + windowSpan.Height - origin.Y) / scale) + 3/this.scale);

            int xMax = (int)(((windowSpan.X - origin.X) / scale) - 3/this.scale);
            int xMin = (int)(((windowSpan.X + windowSpan.Width - origin.X) / scale) + 3/this.scale);

            for (int i = yMax; i < yMin; ++i)
            {
                for (int j = xMax; j < xMin; ++j)
                {
                    // The margins can reach below 0 or past mapSize, so indices are clamped here.
                    if (i >= 0 && i < TileMap.mapSize && j >= 0 && j < TileMap.mapSize)
                    {
                        indexCoord = new Vector2(j, i);
                        currentTile = this.getTile(indexCoord);
                        // Scale and home origin are pushed into each tile right before it draws,
                        // so tile positions follow the map's current pan and zoom.
                        currentTile.setScale(this.scale);
                        currentTile.setHomeOrigin(oEdge);
                        currentTile.drawWorldObject(mapWindowItem);
                    }
                }
            }
        }
        /// <summary>
        /// Update the entire tilemap
        /// </summary>
        /// <param name="timeDifference"> Real time time difference in seconds since the last call of this function </param>
        public override void updateWorldObject(TimeUnit timeDifference)
        {
        }

        public List<Partition> partitionTiles(PartitionManager pManager)
        {
            for (int i = 0; i < TileMap.mapSize; i++)
            {
                for (int j = 0; j < TileMap.mapSize; j++)
                {
                    Tile currTile = TileMap.tileMap[i, j];
                    // Every tile is handed to the manager in row-major order.
                    pManager.partitionObject(currTile);
                }
            }

            return pManager.getPartitions();
        }
    }
}
