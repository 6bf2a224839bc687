/*
 * Shows details of whatever was last picked on the world map, either a tile or a settlement. Each
 * update reads the mouse and, unless the pointer is over the home window, asks an ObjectListener
 * what lies under it. A tile goes to the tile menu. A settlement goes to all four settlement
 * menus, and the four settlement buttons are shown and enabled only while a settlement is held.
 * Drawing calls every settlement menu, and the buttons' effects decide which of those menus is
 * visible.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Mandate.World;
using Mandate.Map_Creation;
using Mandate.Window_System;
using Mandate.Menu_System;

namespace Mandate.Display_System
{
    /// <summary>
    /// The INFO panel: shows the tile or settlement last clicked on the map. A settlement's
    /// overview, buildings, policies and agents are switched by the panel's buttons.
    /// </summary>
    class WorldObjectDisplay : WindowItem
    {
        private const string BUTTON_PLAIN = "PlainButton";

        private WorldMapItem mapItem;
        private Window homeWindow;
        private ObjectListener objectListener;

        private TileDisplayMenu tileMenu;
        private ObjectDisplayMenu[] settlementMenus;
        private MenuButton[] settlementButtons;

        public WorldObjectDisplay(WorldMapItem mapItem, Vector2 origin, Window homeWindow)
        {
            this.mapItem = mapItem;
            this.homeWindow = homeWindow;
            originCoord = origin;
            objectListener = new ObjectListener();

            tileMenu = new TileDisplayMenu(this, origin);
            settlementMenus = new ObjectDisplayMenu[] {
                new SettlementDisplayMenu(this, origin),
                new SettlementBuildingDisplayMenu(this, origin),
                new SettlementPolicyDisplayMenu(this, origin),
                new SettlementAgentDisplayMenu(this, origin) };

            string[] buttonNames = { "Overview", "Buildings", "Policies", "Agents" };
            settlementButtons = new MenuButton[buttonNames.Length];

            for (int i = 0; i < buttonNames.Length; i++)
            {
                // The buttons form a two-column grid: i 0 to 3 give offsets (15,15), (155,15),
                // (15,55) and (155,55) from the origin.
                settlementButtons[i] = new MenuButton(BUTTON_PLAIN, buttonNames[i],
                    origin + new Vector2(15 + (i % 2) * 140, 15 + (i / 2) * 40), 1);
                settlementButtons[i].setVisible(false);
                settlementButtons[i].setActive(false);

                // each button shows its own menu and hides the others
                ButtonShowItemEffect showMenu = new ButtonShowItemEffect(false);
                for (int k = 0; k < settlementMenus.Length; k++)
                    showMenu.addWindowItem(settlementMenus[k], k == i);
                settlementButtons[i].addButtonEffect(showMenu);

                // Only the Overview menu starts visible, so the first settlement picked opens on
                // its overview.
                settlementMenus[i].setVisible(i == 0);
                homeWindow.addItem(settlementButtons[i]);
            }
        }

        protected override void updateItem()
        {
            MouseState mouseState = Mouse.GetState();

            // Clicks inside the home window, such as on these buttons, must not also pick a map
            // object beneath them.
            if (homeWindow.getWindowSpan().Contains(mouseState.X, mouseState.Y))
                return;

            objectListener.checkMouse(mapItem, mouseState);

            if (objectListener.containsTile())
                tileMenu.setTile((Tile)objectListener.getObject());

            if (objectListener.containsSettlement())
            {
                foreach (ObjectDisplayMenu menu in settlementMenus)
                    menu.setSettlement((Settlement)objectListener.getObject());
            }

            // The buttons are hidden and disabled again as soon as the listener holds something
            // other than a settlement, such as a tile.
            foreach (MenuButton button in settlementButtons)
            {
                button.setVisible(objectListener.containsSettlement());
                button.setActive(objectListener.containsSettlement());
            }
        }

        protected override void drawItem()
        {
            if (objectListener.containsTile())
                tileMenu.drawObjectMenu();

            if (objectListener.containsSettlement())
            {
                foreach (ObjectDisplayMenu menu in settlementMenus)
                    menu.drawObjectMenu();
            }
        }
    }
}
