using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using Mandate.World;
using Mandate.Map_Creation;
using Mandate.Window_System;
/**
* The Object Listener is used by the ObjectDisplay menu to determine which tile on the current map the user has clicked on.
* It finds the mouse's x and y coordinates, translates those coordinates into terms that can be compared to the x and y positions
* of the world objects that its checking, and then determines whether or not that mouse-click has overlapped an object. The tile class
* and its derivatives (settlement, etc) are world objects that the listener will search through.
* 
* Note that the Object Listener will not detect whether or not the object it is finding is within the border of the map or screen. To fix this, call the listener
* on an inner window. The listener also will not be able to detect objects it is not trying to find (for example, you cannot use the listening function to find factions
* nor can you find agents.)
*/
namespace Mandate.Display_System
{
    /// <summary>
    /// Remembers the last world object hit by a left click inside the map window. Settlements are
    /// scanned after tiles, so a settlement that overlaps a tile replaces the tile as the result.
    /// </summary>
    class ObjectListener
    {
        private WorldObject worldObject;
        private bool isTile;
        private bool isSettlement;
        
        /// <summary>
        /// Basic constructor for the object listener
        /// </summary>
        public ObjectListener()
        {
            worldObject = null;
            isTile = false;
            isSettlement = false;
        }


        /// <summary>
        /// Gets the world object that the listener has found. Used by objectDisplayMenu to get information about the World Object.
        /// </summary>
        /// <returns></returns>
        public WorldObject getObject()
        {
            // Stays null until the first click lands on a tile or settlement.
            return worldObject;
        }

        /// <summary>
        /// Checks if the object that the listener caught was a tile. If this returns false, you will get a null pointer
        /// </summary>
        /// <returns></returns>
        public bool containsTile()
        {
            return isTile;
        }

        /// <summary>
        /// Checks if the object that the listener caught was a settlement. If this returns false, you will get a null pointer
        /// </summary>
        /// <returns></returns>
        public bool containsSettlement()
        {
            return isSettlement;
        }

        /// <summary>
        /// The basic observer function. It gathers information about where the mouse was clicked at, translates the mouse coordinates
        /// into its equivelant, and then runs the function that overlaps the positions to find what object it is. Once it finds an object, it assigns it to
        /// the world object variable in order to get taken from the container class.
        /// </summary>
        /// <param name="mapWindowItem"></param>
        /// <param name="mouseState"></param>
        public void checkMouse(WorldMapItem mapWindowItem, MouseState mouseState)
        {
            WorldManager manager = mapWindowItem.getWorld();
            // Nothing is updated unless the left button is down. While it stays pressed, every
            // call scans again.
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
                Point p = new Point(mouseState.X, mouseState.Y);
                Vector2 windowPOS = new Vector2(mapWindowItem.getWindowSpan().X, mapWindowItem.getWindowSpan().Y);
                int mapSize = Map_Creation.TileMap.getMapSize();

                // Tile and settlement origins are in world units. This shared offset is added
                // before scaling, so both kinds of object are placed exactly the way the map draws
                // them.
                Vector2 checkOrigin = manager.getHomeOrigin() + manager.getOrigin() + manager.getWorldMap().getOrigin();

                // Clicks outside the window span return early and keep whatever object was found
                // before.
                if (!mapWindowItem.getWindowSpan().Intersects(new Rectangle(mouseState.X, mouseState.Y, 1, 1))) return;

                //Search tilemap for intersecting tile with mouse
                for (int i = 0; i < mapSize; i++)
                {
                    for (int j = 0; j < mapSize; j++)
                    {
                        if (i >= 0 && i < mapSize && j >= 0 && j < mapSize)
                        {
                            // The stored tile is a fresh copy from getTileClone, so edits to its
                            // own fields do not reach the map tile. Its resource list is still the
                            // same list object.
                            Tile t = Map_Creation.TileMap.getTileClone(new Vector2(i, j));
                            Rectangle tileTexture = t.getTexture().Bounds;

                            // Example: origin X 64, checkOrigin X 10, scale 2, window X 100 gives
                            // (64 + 10) * 2 + 100 = 248 screen pixels.
                            tileTexture.X = (int)((t.getOrigin().X + checkOrigin.X) * manager.getScale() + windowPOS.X);
                            tileTexture.Y = (int)((t.getOrigin().Y + checkOrigin.Y) * manager.getScale() + windowPOS.Y);
                            tileTexture.Width = (int)(tileTexture.Width * manager.getScale());
                            tileTexture.Height = (int)(tileTexture.Height * manager.getScale());

                            if (tileTexture.Contains(p))
                            {
                                worldObject = t;
                                isTile = true;
                                isSettlement = false;
                            }
                        }
                    }
                }

                //Search settlement list for any intersecting settlement with mouse
                for (int i = 0; i < SettlementManager.getList().Count(); i++)
                {
                    // A hit here overwrites any tile found above. If several settlements contain
                    // the point, the last one in the list wins.
                    Settlement s = SettlementManager.getList().ElementAt(i);
                    Rectangle settlementTexture = s.getTexture().Bounds;

                    settlementTexture.X = (int)((s.getOrigin().X + checkOrigin.X) * manager.getScale() + windowPOS.X);
                    settlementTexture.Y = (int)((s.getOrigin().Y + checkOrigin.Y) * manager.getScale() + windowPOS.Y);

                    //Have to multiply height and width by scale to get correct intersection points.
                    settlementTexture.Width = (int)(settlementTexture.Width * manager.getScale());
                    settlementTexture.Height = (int)(settlementTexture.Height * manager.getScale());

                    if (settlementTexture.Contains(p))
                    {
                        worldObject = s;
                        isTile = false;
                        isSettlement = true;
                    }
                }
            }
        }


        /// <summary>
        /// Sets the world object stored in the listener
        /// </summary>
        /// <param name="w"></param>
        public void setObject(WorldObject w)
        {
            // Only the object is replaced. isTile and isSettlement keep their old values, so the
            // caller must keep them consistent.
            worldObject = w;
        }
        
    }
}
