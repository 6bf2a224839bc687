using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Mandate.World;

namespace Mandate.Display_System {
    class SettlementDisplayMenu : ObjectDisplayMenu {
        SpriteFont spriteFont;
        WindowItem homeObjectDisplay;

        /// <summary>
        /// The origin is an offset added to every line's position, so moving the whole panel needs
        /// only a different origin.
        /// </summary>
        public SettlementDisplayMenu(WorldObjectDisplay homeItem, Vector2 origin) {
            worldObject = null;

            originCoord = origin;

            homeObjectDisplay = homeItem;

            // The font is loaded at construction, so drawItem can use it straight away on every
            // draw.
            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
        }

        /// <summary>
        /// Each draw call advances yOff by 30 before using it, so the ten lines sit at y 100, 130,
        /// 160 and so on up to 370. Food is drawn second even though it is built fifth, so the
        /// build order does not set the screen order.
        /// </summary>
        protected override void drawItem() {
            // A null worldObject casts to null, and then the first getter call throws; an object
            // of another type throws at the cast itself.
            Settlement currentSettlement = (Settlement)worldObject;

            // Population.
            string population = "Population: " + currentSettlement.getPopulation();

            // Order.
            string order = "Order: " + currentSettlement.getOrder();

            // Health.
            string health = "Health: " + currentSettlement.getHealth();

            // Growth.
            string growth = "Growth: " + currentSettlement.getPopGrowth();

            // Food Surplus.
            string foodSurplus = "Food: " + currentSettlement.getFoodSurplus();

            // Tiles.
            string tiles = "Tiles: " + currentSettlement.getTiles().Count;

            // Garrison.
            string garrison = "Garrison: " + currentSettlement.getGarrison().getInfantryQuan();

            // Wealth.
            string wealth = "Wealth: " + currentSettlement.getWealth();

            // Culture.
            string culture = "Culture: " + currentSettlement.getTotalCultureOutput();

            // General.
            string general = "General: " + currentSettlement.hasGeneral();

            // The offset.
            float yOff = 100f;

            // Draw the settlement information.
            // Population.
            homeObjectDisplay.drawItemText(spriteFont, population, new Vector2(5f, yOff) + originCoord);

            // Food Surplus.
            homeObjectDisplay.drawItemText(spriteFont, foodSurplus, new Vector2(5f, yOff += 30f) + originCoord);

            // Order.
            homeObjectDisplay.drawItemText(spriteFont, order, new Vector2(5f, yOff += 30f) + originCoord);

            // Health.
            homeObjectDisplay.drawItemText(spriteFont, health, new Vector2(5f, yOff += 30f) + originCoord);

            // Growth.
            homeObjectDisplay.drawItemText(spriteFont, growth, new Vector2(5f, yOff += 30f) + originCoord);

            // Tiles.
            homeObjectDisplay.drawItemText(spriteFont, tiles, new Vector2(5f, yOff += 30f) + originCoord);

            // Garrison.
            homeObjectDisplay.drawItemText(spriteFont, garrison, new Vector2(5f, yOff += 30f) + originCoord);

            // Wealth.
            homeObjectDisplay.drawItemText(spriteFont, wealth, new Vector2(5f, yOff += 30f) + originCoord);

            // Culture.
            homeObjectDisplay.drawItemText(spriteFont, culture, new Vector2(5f, yOff += 30f) + originCoord);

            // General.
            homeObjectDisplay.drawItemText(spriteFont, general, new Vector2(5f, yOff += 30f) + originCoord);
        }
    }
}
