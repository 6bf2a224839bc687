/*
 * Draws a settlement's building count, then one line per building beneath it, through the owning
 * display item's text drawing. The menu starts with no world object, so worldObject must hold a
 * Settlement before drawItem runs; any other object fails the cast.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Mandate.World;

namespace Mandate.Display_System {
    class SettlementBuildingDisplayMenu : ObjectDisplayMenu {
        SpriteFont spriteFont;
        WindowItem homeObjectDisplay;

        public SettlementBuildingDisplayMenu(WorldObjectDisplay homeItem, Vector2 origin) {
            worldObject = null;

            originCoord = origin;

            homeObjectDisplay = homeItem;

            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
        }

        protected override void drawItem() {
            Settlement currentSettlement = (Settlement)worldObject;

            // Buildings.
            string population = "Buildings: " + currentSettlement.getBuildings().Count;
            homeObjectDisplay.drawItemText(spriteFont, population, originCoord + new Vector2(5f, 100f));

            // Place at an origin position.
            Vector2 buildingDisplayCoord = new Vector2(5f, 140f);

            // Go through each building and list it.
            for (int i = 0; i < currentSettlement.getBuildings().Count; i++) {
                // Each row shows the key of an entry, not the entry's value; at 20 pixels per row,
                // the third entry (i = 2) lands at y 180 relative to originCoord.
                string name = currentSettlement.getBuildings().ElementAt(i).Key;
                homeObjectDisplay.drawItemText(spriteFont, name, buildingDisplayCoord + originCoord);

                // Update the coordinates.
                buildingDisplayCoord.Y += 20;
            }
        }
    }
}
