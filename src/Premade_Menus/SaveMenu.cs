/*
 * Builds and runs the save screen for one character as a single-node menu tree. createMenu lists
 * each existing save from SaveManager as a check box with its save time below, attaches reset
 * effects between the boxes, and adds a hidden Save Game button plus a New Save button. Each
 * updateMenu reads which box is checked to show the save button and fill the save effect's ID,
 * numbers a new save one past the current count, runs the node update, and rebuilds the menu once
 * a pressed button has returned to its normal state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Mandate.Window_System;
using Mandate.Menu_System;
using Mandate.Display_System;
using Mandate.World;
using Mandate.Save_System;

namespace Mandate.Premade_Menus
{
    class SaveMenu : MenuNodeTree
    {
        private GraphicsDeviceManager graphics;

        private SpriteBatch spriteBatch;

        private Window homeWindow;

        private MenuItem menuItem;

        private WorldManager world;

        private ButtonSaveEffect saveGameEffect;

        private ButtonSaveEffect newSaveGameEffect;

        private MenuButton saveButton;

        private MenuButton newSaveButton;

        private MenuNode fileList;

        private string character;

        private string ID;

        /// <summary>
        /// The menu is laid out immediately from homeWindow's span, so that span must already be
        /// set when this runs.
        /// </summary>
        public SaveMenu(GraphicsDeviceManager graphics, SpriteBatch spriteBatch, Window homeWindow, MenuItem menuItem, WorldManager world, string c, string i)
        {
            menuTree = new List<MenuNode>();

            this.graphics = graphics;

            this.spriteBatch = spriteBatch;

            this.homeWindow = homeWindow;

            this.menuItem = menuItem;

            this.world = world;

            character = c;

            ID = i;

            createMenu();
        }

        private void createMenu()
        {
            int menuWidth = homeWindow.getWindowSpan().Width;

            int menuHeight = homeWindow.getWindowSpan().Height;

            // A fresh node becomes both the only tree entry and the current node, so the base draw
            // and update calls go through fileList.
            fileList = new MenuNode(this);
            addMenuNode(fileList);
            changeCurrentNode(fileList);

            // IDs and times are used as parallel arrays: times[i] is shown under the box for
            // IDs[i]; a null IDs array skips straight to the New Save button.
            String[] IDs = SaveManager.getSingleton().getIDs(character);

            String[] times = SaveManager.getSingleton().getSaveTimes(character);

            if (IDs != null)
            {
                // setup singleton containers and values
                Vector2 location = new Vector2((float)(menuWidth * 0.4), (float)(menuHeight * .2));
                MenuCheckBox[] boxes = new MenuCheckBox[IDs.Count()];

                // assign values (loop) - create a checkbox for the menu
                for (int i = 0; i < IDs.Count(); i++)
                {
                    // creates a new menu checkbox labelled with the save's ID, in the format "File #  <ID>"
                    boxes[i] = new MenuCheckBox("PlainButton", "File #  " + IDs[i], location, 1, menuItem);

                    // add the checkbox to the menu
                    fileList.addButton(boxes[i]);

                    // move the location point down
                    location.Y += menuHeight * .05f;

                    // configure a new, unique menu item showing the save time
                    StringDisplay savetimeDisplay = new StringDisplay(location, times[i], menuItem);

                    // Each save takes 15% of the menu height: with a height of 600 the first box
                    // sits at 120, its time at 150, and the next box at 210.
                    location.Y += menuHeight * .1f;

                    // add it to the display
                    fileList.addItem(savetimeDisplay);
                }

                // Apply button effects to make only one of the boxes active
                for (int i = 0; i < IDs.Count(); i++)
                {
                    // These are the effects we are taking advantage of
                    ButtonChangeItemStateEffect effect = new ButtonChangeItemStateEffect(boxes[i], new UnclickedBoxState());

                    // tell all checkboxes where they are going to have this function aplied to them
                    for (int n = 0; n < IDs.Count(); n++)
                    {
                        // dont add it to yourself
                        if (n == i)
                            continue;
                        // Box i's reset effect is attached to every other box, so clicking box n
                        // fires the effects targeting all boxes except n itself.
                        boxes[n].addButtonEffect(effect);
                    }
                }

                // The save button starts hidden and inactive; updateMenu reveals it only while
                // some box is in a checked state.
                saveButton = new MenuButton("PlainButton", "Save Game", new Vector2((float)(menuWidth * .40), (float)(menuHeight * .05)), 1, menuItem);
                saveButton.setVisible(false);
                saveButton.setActive(false);
                fileList.addButton(saveButton);
                // The ID starts empty and is filled in by updateMenu from the checked box while
                // the button is in its click state.
                saveGameEffect = new ButtonSaveEffect(world, character, "");

                saveButton.addButtonEffect(saveGameEffect);
            }
            
            // New Save is created even when no saves exist and is never hidden.
            newSaveButton = new MenuButton("PlainButton", "New Save", new Vector2((float)(menuWidth * .75), (float)(menuHeight * .05)), 1, menuItem);

            newSaveGameEffect = new ButtonSaveEffect(world, character, "");
            
            newSaveButton.addButtonEffect(newSaveGameEffect);
            
            fileList.addButton(newSaveButton);

        }

        public override void updateMenu()
        {

            // id stays empty unless a checked box is found; if several are checked, the last one
            // in list order wins.
            string id = "";
            bool someoneClicked = false;
            for (int i = 0; i < fileList.getNodeButtons().Count(); i++)
            {
                MenuCheckBox pressedBox;
                // Save-time displays and plain buttons share the node list, so only check boxes
                // are examined.
                if (fileList.getNodeButtons().ElementAt(i) is MenuCheckBox)
                {
                    pressedBox = (MenuCheckBox)fileList.getNodeButtons().ElementAt(i);
                }
                else
                {
                    continue;
                }

                // Three state classes count as checked, covering the plain, click and hover
                // variants of the checked look.
                if (pressedBox.getMenuBoxState() is ClickedBoxState || pressedBox.getMenuBoxState() is ClickedClickState || pressedBox.getMenuBoxState() is ClickedHoverState)
                {
                    saveButton.setActive(true);
                    saveButton.setVisible(true);
                    someoneClicked = true;
                    char delimiter = ' ';
                    String[] splitString = pressedBox.getButtonText().Split(delimiter);
                    // Labels are built as "File #  <ID>" with two spaces, so splitting on single
                    // spaces yields "File", "#", "", "<ID>" and index 3 is the ID; only the part
                    // before any further space in an ID is taken.
                    id = splitString[3];
                }

            }

            bool saveGamePressed = false;
            // saveButton is null when no saves existed at creation, because it is only made inside
            // the IDs branch.
            if (saveButton != null)
            {
                if (!someoneClicked)
                {
                    saveButton.setVisible(false);
                    saveButton.setActive(false);
                }
                // The ID is set while the button is still in its click state, before
                // base.updateMenu lets that state move on.
                if (saveButton.getMenuButtonState() is ClickButtonState)
                {
                    saveGameEffect.changeID(id);
                    saveGamePressed = true;
                }
            }
            bool newSavePressed = false;
            if (newSaveButton.getMenuButtonState() is ClickButtonState)
            {
                // New saves are numbered one past the current count: with three saves the new ID
                // is "4", and with none it is "1".
                if (SaveManager.getSingleton().getIDs(character) == null)
                    newSaveGameEffect.changeID("1");
                else
                    newSaveGameEffect.changeID("" + (SaveManager.getSingleton().getIDs(character).Count() + 1));
                newSavePressed = true;
            }
            // Runs each item's own update; the states read above are the ones left by the previous
            // update.
            base.updateMenu();
            // The menu is rebuilt only after a pressed button's state has gone back to normal, so
            // the list picks up the new or overwritten save.
            if ((newSavePressed && newSaveButton.getMenuButtonState() is NormalButtonState)
                || (saveGamePressed && saveButton.getMenuButtonState() is NormalButtonState))
            {
                // Clearing the list first keeps the tree from holding the old node alongside the
                // new one createMenu adds.
                menuTree.Clear();
                createMenu();
            }
        }
    }
}
