/*
 * Shows a tile's population, monthly output and collision flag as three lines of text, drawn
 * through the display item that owns this menu. The constructor stores that owner and the screen
 * offset and loads the font, and setTile chooses the tile. Each drawItem call reads the tile's
 * values again, so the text follows the tile's current state, and nothing is drawn until a tile
 * has been set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Mandate.Display_System
{
    class TileDisplayMenu : ObjectDisplayMenu
    {
        SpriteFont spriteFont;

        Window_System.WindowItem homeObjectDisplay;

        /// <summary>
        /// Basic constructor for the tile menu, 
        /// </summary>
        public TileDisplayMenu(WorldObjectDisplay homeItem, Vector2 origin)
        {
            worldObject = null;
            originCoord = origin;

            homeObjectDisplay = homeItem;

            // The font comes from the game's content manager and is loaded once here, so it is
            // ready before the first draw.
            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
        }

        /// <summary>
        /// Sets the object that the tile menu will display the statistics for.
        /// </summary>
        /// <param name="t"></param>
        public void setTile(Map_Creation.Tile t)
        {
            worldObject = t;
        }

        protected override void drawItem()
        {
            if(worldObject != null)
            {
                Map_Creation.Tile t;
                // The stored object is cast straight to Tile, so whatever is stored must be a Tile
                // whenever it is not null.
                t = (Map_Creation.Tile)worldObject;
                
                String popString, productionString, collidableString;
                popString = "Population: " + t.getPopulation();
                productionString = "Output: " + t.monthlySurplus();
                collidableString = "Collision: " + t.isCollidableObject();

                // Each line sits 5 units in from originCoord, and the lines are 30 units apart, at
                // 10, 40 and 70.
                homeObjectDisplay.drawItemText(spriteFont, popString, (new Vector2(5, 10) + originCoord));
                homeObjectDisplay.drawItemText(spriteFont, productionString, (new Vector2(5, 40) + originCoord));
                homeObjectDisplay.drawItemText(spriteFont, collidableString, (new Vector2(5, 70) + originCoord));
            }

        }
    }
}
