/*
 * Draws translucent coloured tints over the map tiles in view, one layer for each overlay flag
 * that is on. Each figure is scaled against the largest value found anywhere on the map. The
 * setters switch the flags independently. Each draw rescans the whole map for maxima, works out
 * which rows and columns fall in the window, then paints one tint for each enabled overlay on each
 * tile, so several overlays stack in a fixed order.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mandate.World;
using Mandate.Map_Creation;
using Mandate.Window_System;

namespace Mandate.Display_System
{
    /// <summary>
    /// Tints the tiles of the map by culture, population, health, wealth or sovereign power,
    /// as the checkboxes of the DISPLAY panel ask.
    /// </summary>
    class TileOverlay : WorldObject
    {
        private WorldManager world;

        /// <summary>
        /// Each flag is independent; when several are on, their tints are drawn over one another on
        /// the same tile, culture first and power last.
        /// </summary>
        private bool cultureOverlay;
        private bool popOverlay;
        private bool healthOverlay;
        private bool wealthOverlay;
        private bool powerOverlay;

        public TileOverlay(WorldManager world)
        {
            this.world = world;
            sprite = Game1.textureDictionary["TileOverlay"];
        }

        public void setCultureOverlay(bool b)
        {
            cultureOverlay = b;
        }

        public void setPopOverlay(bool b)
        {
            popOverlay = b;
        }

        public void setHealthOverlay(bool b)
        {
            healthOverlay = b;
        }

        public void setWealthOverlay(bool b)
        {
            wealthOverlay = b;
        }

        public void setPowerOverlay(bool b)
        {
            powerOverlay = b;
        }

        /// <summary>
        /// Nothing advances with time here; every figure is read fresh from the tiles at draw time.
        /// </summary>
        public override void updateWorldObject(TimeUnit timeDifference)
        {
        }

        public override void drawWorldObject(WorldMapItem mapWindowItem)
        {
            // Leaving early skips both map scans when every overlay is off.
            if (!cultureOverlay && !popOverlay && !healthOverlay && !wealthOverlay && !powerOverlay)
                return;

            TileMap tileMap = world.getWorldMap();
            int mapSize = TileMap.getMapSize();

            // the largest figures on the map, against which each tile is measured
            float maxCulture = 1, maxPop = 1, maxHealth = 1, maxWealth = 1;
            // The maxima start at 1, so a map of zeros divides by 1 rather than 0, and figures
            // below 1 are never stretched to full strength. The scan covers the whole map, not
            // just the view, so a tile's shade does not change as the view pans.
            for (int i = 0; i < mapSize; ++i)
            {
                for (int j = 0; j < mapSize; ++j)
                {
                    Tile t = tileMap.getTile(new Vector2(j, i));
                    maxCulture = Math.Max(maxCulture, getCulture(t));
                    maxPop = Math.Max(maxPop, t.getPopulation());
                    maxHealth = Math.Max(maxHealth, t.getHealth());
                    maxWealth = Math.Max(maxWealth, getWealth(t));
                }
            }

            // the tiles in view, as the TileMap picks them
            Vector2 origin = (originCoord + homeOrigin) * scale;
            int size = (int)(TileMap.getTileSize() * scale);
            Rectangle windowSpan = mapWindowItem.getWindowSpan();

            // Row bounds come from the window's top and bottom edges in tile units, widened by
            // 3/scale tiles on each side. For example, a top edge of 0, an origin.Y of -320 and a
            // size of 32 at scale 1 give 10 - 3 = 7 as the first row. The loops below clamp the
            // bounds to the map.
            int yMax = (int)(((windowSpan.Y - origin.Y) / size) - 3 / scale);
            int yMin = (int)(((windowSpan.Y + windowSpan.Height - origin.Y) / size) + 3 / scale);
            int xMax = (int)(((windowSpan.X - origin.X) / size) - 3 / scale);
            int xMin = (int)(((windowSpan.X + windowSpan.Width - origin.X) / size) + 3 / scale);

            for (int i = Math.Max(yMax, 0); i < Math.Min(yMin, mapSize); ++i)
            {
                for (int j = Math.Max(xMax, 0); j < Math.Min(xMin, mapSize); ++j)
                {
                    Tile t = tileMap.getTile(new Vector2(j, i));
                    Vector2 drawPoint = (t.getOrigin() + originCoord + homeOrigin) * scale;
                    Faction owner = t.getFaction();

                    // Culture and power tints need an owning faction, so unowned tiles get
                    // neither.
                    if (cultureOverlay && owner != null)
                        drawTint(mapWindowItem, drawPoint, owner.getFactionColor(), getCulture(t) / maxCulture);
                    if (popOverlay)
                        drawTint(mapWindowItem, drawPoint, Color.Orange, t.getPopulation() / maxPop);
                    if (healthOverlay)
                        drawTint(mapWindowItem, drawPoint, Color.LimeGreen, t.getHealth() / maxHealth);
                    if (wealthOverlay)
                        drawTint(mapWindowItem, drawPoint, Color.Gold, getWealth(t) / maxWealth);
                    // This strength is the owner's first intensity as it stands, not divided by
                    // any map maximum; drawTint clamps it.
                    if (powerOverlay && owner != null)
                        drawTint(mapWindowItem, drawPoint, Color.Purple, owner.getIntensities()[0]);
                }
            }
        }

        private void drawTint(WorldMapItem mapWindowItem, Vector2 drawPoint, Color color, float strength)
        {
            // Opacity tops out at 0.6 so the tile beneath stays visible; a strength of 0.5
            // multiplies the colour by 0.3.
            mapWindowItem.drawItemSprite(sprite, drawPoint, scale, color * (0.6f * MathHelper.Clamp(strength, 0, 1)));
        }

        /// <summary>
        /// The membership of the tile in the culture of the faction that owns it
        /// </summary>
        private float getCulture(Tile t)
        {
            FactionManager factionManager = FactionManager.getSingleton();
            // Memberships are indexed by the faction's position in the manager, so the owner's
            // index is found by a linear search. When no listed faction matches, the method
            // returns 0.
            for (int i = 0; i < factionManager.getFactionCount(); i++)
            {
                if (factionManager.getFactionAtIndex(i) == t.getFaction())
                    return t.getFactionMembership(i);
            }
            return 0;
        }

        /// <summary>
        /// The value of the tile's tradeable resources, as Trade sums them
        /// </summary>
        private float getWealth(Tile t)
        {
            // A tile with no tradeable resources sums to 0.
            return t.getResources().Where(r => r.isTradeable()).Sum(r => r.getQuantity() * r.getValue());
        }
    }
}
