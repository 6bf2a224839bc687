/*
 * Links five check boxes to the tile overlay's culture, population, health, wealth and
 * sovereign-power layers. The constructor places the boxes down the left edge of the home window
 * and registers them with it. Each update refreshes every box, then copies its checked state onto
 * the matching overlay flag, so the overlay follows the boxes every frame.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using Mandate.Window_System;
using Mandate.Menu_System;
using Mandate.Display_System;

namespace Mandate.Premade_Menus
{
    class TileOverlayDisplay : WindowItem
    {
        private TileOverlay tileOverlay;

        /// <summary>
        /// Holds the same five boxes as the named fields, top to bottom, so that draw and update
        /// can loop over them.
        /// </summary>
        private MenuCheckBox[] overlayBox;

        private MenuCheckBox cultureBox;
        private MenuCheckBox popBox;
        private MenuCheckBox healthBox;
        private MenuCheckBox wealthBox;
        private MenuCheckBox powerBox;

        public TileOverlayDisplay(TileOverlay overlay, Window homeWindow)
        {
            tileOverlay = overlay;

            // Vertical positions are fractions of the window height. With a height of 600 the
            // boxes sit at y 60, 120, 180, 240 and 300, all at x 20.
            float h = homeWindow.getWindowSpan().Height;

            cultureBox = new MenuCheckBox("PlainButton", "Culture", new Vector2(20, h*0.1f),  1);

            popBox = new MenuCheckBox("PlainButton", "Population", new Vector2(20, h*0.2f), 1);

            healthBox = new MenuCheckBox("PlainButton", "Health", new Vector2(20, h*0.3f), 1);

            wealthBox = new MenuCheckBox("PlainButton", "Wealth",new Vector2(20, h*0.4f),  1);

            powerBox = new MenuCheckBox("PlainButton", "Sovereign Power", new Vector2(20, h*0.5f), 1);

            overlayBox = new MenuCheckBox[5] { cultureBox, popBox, healthBox, wealthBox, powerBox };

            foreach(MenuCheckBox box in overlayBox)
                homeWindow.addItem(box);
        }

        protected override void drawItem()
        {
            foreach (MenuCheckBox box in overlayBox)
                box.drawWindowItem();
        }

        protected override void updateItem()
        {
            // Boxes are updated before their states are read, so the flags reflect this frame's
            // input.
            foreach (MenuCheckBox box in overlayBox)
                box.updateWindowItem();


            // Any of the three clicked states counts as checked, including while the box is
            // hovered or clicked again. Every other state turns the layer off. The same test
            // repeats for each box below.
            if (cultureBox.getMenuBoxState() is ClickedBoxState || cultureBox.getMenuBoxState() is ClickedHoverState
                || cultureBox.getMenuBoxState() is ClickedClickState)
                tileOverlay.setCultureOverlay(true);
            else
                tileOverlay.setCultureOverlay(false);

            if (popBox.getMenuBoxState() is ClickedBoxState || popBox.getMenuBoxState() is ClickedHoverState
                || popBox.getMenuBoxState() is ClickedClickState)
                tileOverlay.setPopOverlay(true);
            else
                tileOverlay.setPopOverlay(false);

            if (healthBox.getMenuBoxState() is ClickedBoxState || healthBox.getMenuBoxState() is ClickedHoverState
                || healthBox.getMenuBoxState() is ClickedClickState)
                tileOverlay.setHealthOverlay(true);
            else
                tileOverlay.setHealthOverlay(false);

            if (wealthBox.getMenuBoxState() is ClickedBoxState || wealthBox.getMenuBoxState() is ClickedHoverState
                || wealthBox.getMenuBoxState() is ClickedClickState)
                tileOverlay.setWealthOverlay(true);
            else
                tileOverlay.setWealthOverlay(false);

            if (powerBox.getMenuBoxState() is ClickedBoxState || powerBox.getMenuBoxState() is ClickedHoverState
                || powerBox.getMenuBoxState() is ClickedClickState)
                tileOverlay.setPowerOverlay(true);
            else
                tileOverlay.setPowerOverlay(false);
        }
    }
}
