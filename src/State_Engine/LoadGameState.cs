/*
 * Builds and runs the load-game menu, with one page listing the saved characters and one page per
 * character listing its save files. createScene reads the characters, save IDs and save times from
 * the SaveManager singleton and builds a MenuNodeTree inside a full-screen Window. Each frame,
 * Update checks which character page is current and finds the ticked save box. It uses that box to
 * show or hide that page's "Load Game!" button, and a click on that button supplies the character
 * and ID to the shared load effect. LoadContent must run before createScene, because the window is
 * built with the SpriteBatch that LoadContent creates.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Mandate.Menu_System;
using Mandate.Window_System;
using Mandate.Save_System;
using Mandate.Display_System;

namespace Mandate.State_Engine
{
    class LoadGameState : State
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// charNodes and startButtons are filled in step with the character array, so index i in
        /// both refers to the same character; Update relies on this alignment.
        /// </summary>
        private MenuNodeTree nodeTree;
        private MenuNode[] charNodes;
        private MenuButton[] startButtons;
        /// <summary>
        /// One effect instance is shared by every character's start button and starts empty; Update
        /// fills in the character, ID and GameState just before it is needed.
        /// </summary>
        private ButtonLoadEffect startGameEffect;

        private Window menuWindow;

        public LoadGameState (GraphicsDeviceManager g, String name)
        {
            graphics = g;
            stateName = name;
        }

        public override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Program.getGame().GraphicsDevice);
        }

        public override void UnloadContent()
        {
        }

        public override void createScene()
        {
            int screenWidth = graphics.PreferredBackBufferWidth;
            int screenHeight = graphics.PreferredBackBufferHeight;

            nodeTree = new MenuNodeTree ();

            menuWindow = new Window(spriteBatch, new Rectangle(0, 0, screenWidth, screenHeight), true, false, false, true, Color.Red);

            MenuItem menuItem = new MenuItem(nodeTree, menuWindow);

            menuWindow.addItem(menuItem);

            MenuNode mn1 = new MenuNode (nodeTree);
            nodeTree.addMenuNode(mn1);

            // The character list node is made current so that it is the first page shown.
            nodeTree.changeCurrentNode(mn1);

            // This Back button on the list page carries a pop-state effect, while the Back buttons
            // on the character pages link back to this node instead.
            MenuButton popper = new MenuButton("PlainButton", "Back", new Vector2 (screenWidth * 0.05f, screenHeight * 0.05f), 1f, menuItem);
            ButtonPopStateEffect popEffect = new ButtonPopStateEffect();
            popper.addButtonEffect (popEffect);
            mn1.addButton(popper);

            // The same call is repeated in Update, where index i is expected to name the same
            // character as here.
            String[] chars = SaveManager.getSingleton().getCharacters();
            charNodes = new MenuNode[chars.Count()];
            startButtons = new MenuButton[chars.Count()];
            Vector2 location = new Vector2 (screenWidth * 0.4f, screenHeight * 0.2f);

            startGameEffect = new ButtonLoadEffect("", "", null);

            // Load up the character names
            for (int i = 0; i < chars.Count(); i++)
            {
                MenuButton mb = new MenuButton("PlainButton", chars[i], location, 1f, menuItem);
                // Each character button sits 10% of the screen height below the previous one,
                // starting at 20%; the third name lands at 40%.
                location.Y = location.Y + (screenHeight * 0.1f);
                mn1.addButton(mb);

                MenuNode mn = new MenuNode (nodeTree);
                charNodes[i] = mn;

                // The character button links its own list node to that character's save page, and
                // popBack below links in the other direction.
                ButtonLinkEffect bEffect = new ButtonLinkEffect(mn, mb, mn1);
                mb.addButtonEffect (bEffect);

                MenuButton popBack = new MenuButton("PlainButton", "Back", new Vector2(screenWidth * 0.05f, screenHeight * 0.05f), 1f, menuItem);
                ButtonLinkEffect popEffectB = new ButtonLinkEffect(mn1, popBack, mn);
                popBack.addButtonEffect (popEffectB);
                mn.addButton (popBack);

                // ids and times are read by the same index j, so both lists are assumed to have
                // the same length and order.
                String[] ids = SaveManager.getSingleton().getIDs(chars[i]);
                String[] times = SaveManager.getSingleton().getSaveTimes(chars.ElementAt(i));

                Vector2 IDLocation = new Vector2(screenWidth * 0.4f, screenHeight * 0.2f);
                MenuCheckBox[] checkBoxes = new MenuCheckBox[ids.Count()];

                for (int j = 0; j < ids.Count(); j++)
                {
                    MenuCheckBox checkBox = new MenuCheckBox("PlainButton", "File #  " + ids[j], IDLocation, 1f, menuItem);
                    mn.addButton(checkBox);
                    // Each save entry takes 15% of the screen height, with its checkbox first and
                    // the save time 5% below it; the second checkbox starts at 35%.
                    IDLocation.Y = IDLocation.Y + (screenHeight * 0.05f);

                    StringDisplay time = new StringDisplay(IDLocation, times[j], menuItem);
                    IDLocation.Y = IDLocation.Y + (screenHeight * 0.1f);
                    mn.addItem(time);

                    checkBoxes[j] = checkBox;
                }

                // Each checkbox receives the effects that reset every other box, so ticking one
                // unticks the rest. With three saves, every box holds two of these effects.
                for (int j = 0; j < ids.Count(); j++)
                {
                    ButtonChangeItemStateEffect check = new ButtonChangeItemStateEffect(checkBoxes[j], new UnclickedBoxState ()); // They all become unclicked

                    for (int k = 0; k < ids.Count(); k++)
                    {
                        if (k != j)
                        {
                            checkBoxes[k].addButtonEffect(check);
                        }
                    }
                }

                MenuButton startGame = new MenuButton("PlainButton", "Load Game!", new Vector2(screenWidth * 0.4f, screenHeight * 0.05f), 1f, menuItem);
                // The start button stays hidden and inactive until Update finds a ticked box on
                // this page.
                startGame.setVisible(false);
                startGame.setActive(false);
                mn.addButton(startGame);
                startButtons[i] = startGame;

                startGame.addButtonEffect (startGameEffect);

                nodeTree.addMenuNode(mn);
            }
        }

        public override void Draw(GameTime gametime)
        {

            menuWindow.drawWindow();
        }

        public override void Update(GameTime gametime)
        {
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState keyboardState = Keyboard.GetState();

            checkExitKey (keyboardState, gamepadState);

            for (int i = 0; i < charNodes.Count(); i++)
            {
                if (nodeTree.getCurrentNode () == charNodes[i])
                {
                    // Index i matches the order used by createScene, so the character name is
                    // fetched again rather than stored.
                    String character = SaveManager.getSingleton().getCharacters()[i];
                    String ID = "";
                    bool found = false;

                    for (int j = 0; j < charNodes[i].getNodeButtons().Count(); j++)
                    {
                        MenuCheckBox check;
                        if (charNodes[i].getNodeButtons().ElementAt(j) is MenuCheckBox)
                        {
                            check = (MenuCheckBox)charNodes[i].getNodeButtons().ElementAt(j); // It will always have an ID in here
                            // A box counts as ticked in any of its three clicked states, which
                            // include hover and mid-click.
                            if (check.getMenuBoxState() is ClickedBoxState || check.getMenuBoxState() is ClickedClickState || check.getMenuBoxState() is ClickedHoverState)
                            {
                                startButtons[i].setActive(true);
                                startButtons[i].setVisible(true);
                                found = true;
                                // The label "File #  7" splits into "File", "#", "" and "7",
                                // because of the double space, so index 3 holds the ID.
                                String[] words = check.getButtonText().Split(' ');
                                ID = words[3];
                            }
                        }
                    }

                    // When no box on the page is ticked, the start button is hidden again.
                    if (!found)
                    {
                        startButtons[i].setVisible(false);
                        startButtons[i].setActive(false);
                    }

                    // A new GameState is built only while the start button is in its clicked
                    // state, using the ID of the last ticked box found.
                    if (startButtons[i].getMenuButtonState() is ClickButtonState)
                    {
                        GameState g = new GameState (graphics, "GameState", character, ID);
                        ButtonAddStateEffect addEffect = new ButtonAddStateEffect(g, startButtons[i]);
                        startGameEffect.changeCharacter(character);
                        startGameEffect.changeID(ID);
                        startGameEffect.changeGameState(g);

                        // Popping this menu state and adding the new GameState are attached to the
                        // button as further effects.
                        startButtons[i].addButtonEffects(new ButtonEffect[] {new ButtonPopStateEffect(), addEffect});
                    }
                }
            }

            menuWindow.updateWindow();
        }

        /// <summary>
        /// Escape on the keyboard or Back on the first gamepad closes the whole game, not just this
        /// menu.
        /// </summary>
        private bool checkExitKey (KeyboardState keyboardState, GamePadState gamepadState)
        {
            if (keyboardState.IsKeyDown(Keys.Escape) || gamepadState.Buttons.Back == ButtonState.Pressed)
            {
                Program.getGame().Exit();
                return true;
            }

            return false;
        }
    }
}
