/*
 * Draws a settlement's panel of faction influence levels and policy names as a column of text,
 * offset from originCoord and rendered through the home display item. The constructor leaves
 * worldObject null, so a Settlement must be assigned before drawItem runs, because drawItem casts
 * it without a check.
 */
using Mandate.Window_System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace Mandate.Display_System
{
    class SettlementPolicyDisplayMenu : ObjectDisplayMenu
    {
        private SpriteFont spriteFont;
        private WindowItem homeObjectDisplay;

        public SettlementPolicyDisplayMenu(WorldObjectDisplay homeItem, Vector2 origin)
        {
            worldObject = null;
            originCoord = origin;
            homeObjectDisplay = homeItem;
            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
        }

        protected override void drawItem()
        {
            // The three intensities are read by position as sovereign, prefect and minister
            // shares; the "00" format pads to two digits, so 0.05 prints 05% and 1.0 prints 100%.
            World.Settlement set = (World.Settlement)worldObject;
            float[] intensities = set.getFaction().getIntensities();
            // Rows sit at Y 110, 145, 165 and 185, the policy heading 50 lower, then each policy
            // name 25 further down.
            Vector2 itemText = new Vector2(5, 110);
            homeObjectDisplay.drawItemText(spriteFont, "Influence Levels: ", itemText + originCoord);
            itemText.Y = itemText.Y + 35;
            homeObjectDisplay.drawItemText(spriteFont, "Sovereign: " + (intensities[0] * 100).ToString("00") + "%", itemText + originCoord);
            itemText.Y = itemText.Y + 20;
            homeObjectDisplay.drawItemText(spriteFont, "Prefect: " + (intensities[1] * 100).ToString("00") + "%", itemText + originCoord);
            itemText.Y = itemText.Y + 20;
            homeObjectDisplay.drawItemText(spriteFont, "Ministers: " + (intensities[2] * 100).ToString("00") + "%", itemText + originCoord);

            itemText.Y = itemText.Y + 50;
            homeObjectDisplay.drawItemText(spriteFont, "Settlement Policies: ", itemText + originCoord);
            for (int i = 0; i < set.getPolicySet().getPolicyList().Count; i++)
            {
                itemText.Y = itemText.Y + 25;
                homeObjectDisplay.drawItemText(spriteFont, set.getPolicySet().getPolicy(i).getName(), itemText + originCoord);
            }
        }
    }
}
