/*
 * Runs the screen shown while a world is played. createScene builds the world map, side display,
 * tile overlay, pause banner and clock bar windows, and wires their buttons to show, push and pop
 * effects. Each Update refreshes the clock text, applies clock-speed clicks and the space-bar
 * pause toggle, then updates the window stack. Calls must follow a fixed order: constructor, then
 * LoadContent (createScene hands spriteBatch to every window), then loadWorld if a save is used,
 * then createScene, before any Update or Draw. windowStack is shared with the menu button effects:
 * the base layer goes in first, and menu and confirmation windows are pushed above it and popped
 * off again.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Mandate.World;
using Mandate.Window_System;
using Mandate.Display_System;
using Mandate.Menu_System;
using Mandate.Premade_Menus;

namespace Mandate.State_Engine
{
    /// <summary>
    /// Holds the state of the game while a world is being played.
    /// </summary>
    class GameState : State
    {
        /// <summary>
        /// clockSpeed is handed to World.changeClockSpeed, and pressing "-" raises it, so a larger
        /// number means a slower clock. It stays within 15 to 55 and starts at 35.
        /// </summary>
        private const int DEFAULT_CLOCK_SPEED = 35;
        private const int CLOCK_SPEED_MAX = 55;
        private const int CLOCK_SPEED_MIN = 15;
        /// <summary>
        /// Each clock step moves the displayed multiplier by this amount. Twenty slow steps from
        /// the default take it from 1 to 0.4, and twenty fast steps take it to 1.6.
        /// </summary>
        private const float CLOCK_SPEED_PERCENTAGE_CHANGE = 0.03f;
        /// <summary>
        /// This is subtracted from the x position of the vertical side buttons, so they sit 24
        /// pixels left of the screen edge or of the overlay's left edge.
        /// </summary>
        private const int BUTTON_X_OFFSET = 24;

        private const string BUTTON_PLAIN = "PlainButton";
        private const string BUTTON_SIDE = "SideButton";
        private const string PAUSED_TEXT = "PAUSED";
        /// <summary>
        /// Putting a newline between each letter stacks the label vertically on the narrow side
        /// buttons.
        /// </summary>
        private const string INFO_TEXT = "\nI\nN\nF\nO\n";
        private const string DISPLAY_TEXT = "\nD\nI\nS\nP\nL\nA\nY\n";
        private const string SIDE_CLOSE_TEXT = "\n\nX\n\n";
        private const string CLOSE_TEXT = "X";
        private const string MENU_TEXT = "Menu";
        private const string SAVE_GAME_MENU = "Save Game";
        private const string EXIT_MAIN_TEXT = "Exit to Main Menu";
        private const string EXIT_DESKTOP_TEXT = "Exit to Desktop";
        private const string MESSAGE_EXIT_WARNING = "                  Are you sure? \n Any unsaved data will be lost.";
        private const string MAIN_MENU_TEXT = "Main Menu";
        private const string CANCEL_TEXT = "Cancel";
        private const string EXIT_GAME_TEXT = "Exit Game";
        private const string YEAR_TEXT = "Year: ";
        private const string SEASON_TEXT = "   Season: ";
        private const string MONTH_TEXT = "    Month: ";
        private const string DAY_TEXT = "    Day: ";

        private string characterName;
        private string saveID;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private WorldManager World;
        /// <summary>
        /// The same TimeUnit and GameTime instances are handed to worldMapItem in createScene.
        /// </summary>
        private TimeUnit timeDifference;
        private GameTime gameTime;
        private WorldMapItem worldMapItem;
        private TileOverlay tileOverlay;
        private WindowStack windowStack;
        private Window gameWindow;
        private Window displayWindow;
        private Window overlayWindow;
        private Window pauseWindow;
        private Window clockWindow;
        private StringDisplay clockDisplay;
        private StringDisplay clockSpeedDisplay;
        private MenuButton slowClock;
        private MenuButton speedClock;
        /// <summary>
        /// clockSpeed and clockSpeedPercentage change together in Update, one up and one down per
        /// click, so the display tracks the real speed only while both are changed in the same
        /// step.
        /// </summary>
        private int clockSpeed;
        private float clockSpeedPercentage;
        private bool isPaused;
        /// <summary>
        /// Remembers that space is still held down, so one key press toggles pause once instead of
        /// on every frame.
        /// </summary>
        private bool spacePressed;
        private string factionRole;

        /// <summary>
        /// Create the game state.
        /// </summary>
        public GameState(GraphicsDeviceManager g, string statename, string c, string id)
        {
            characterName = c;
            saveID = id;
            windowStack = new WindowStack();

            stateName = statename;
            graphics = g;
            isPaused = false;
            clockSpeed = DEFAULT_CLOCK_SPEED;
            clockSpeedPercentage = 1;
            // The same string passed as the character name is also the faction role that
            // createScene gives to a newly created WorldManager.
            factionRole = c;
        }

        /// <summary>
        /// Load the graphics for the game screen.
        /// </summary>
        public override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Program.getGame().GraphicsDevice);
        }

        /// <summary>
        /// Unload the content.
        /// </summary>
        public override void UnloadContent()
        {
            spriteBatch.Dispose();
        }

        /// <summary>
        /// Load the world with a save.
        /// </summary>
        public void loadWorld(WorldManager w)
        {
            // If this runs before createScene, the loaded world is kept. Otherwise createScene
            // builds a fresh WorldManager.
            World = w;
            tileOverlay = World.getTileOverlay();
        }

        /// <summary>
        /// Create the scene display.
        /// </summary>
        public override void createScene()
        {
            // Every window rectangle below is a fraction of the preferred back buffer size. At
            // 1280x720, for example, the game window starts at y 72 and the clock bar is 832 by
            // 72.
            int tmpWidth = graphics.PreferredBackBufferWidth;
            int tmpHeight = graphics.PreferredBackBufferHeight;

            // Without a world loaded through loadWorld, a new world is built for the faction role.
            if (World == null)
            {
                World = new WorldManager(factionRole);
                tileOverlay = World.getTileOverlay();
            }

            //Initialize Game Windows
            gameWindow = new Window(
                spriteBatch, new Rectangle(0, (int)(tmpHeight * .1), tmpWidth, tmpHeight), true, false, false, false, Color.White);
            clockWindow = new Window(
                spriteBatch, new Rectangle((int)(tmpWidth * .01), 0, (int)(tmpWidth * .65), (int)(tmpHeight * .1)), true, false, false, false, Color.Wheat);
            // This is a fixed 100x55 box ending at the horizontal centre. At a width of 1280 it
            // spans x 540 to 640.
            pauseWindow = new Window(
                spriteBatch, new Rectangle((int)(tmpWidth * .5) - 100, (int)(tmpHeight * .2), 100, 55), false, false, false, false, Color.White);
            // The display and overlay windows share the right 30% of the screen (x 896, width 384
            // at 1280), and both start inactive below.
            displayWindow = new Window(
                spriteBatch, new Rectangle((int)(tmpWidth * .7), 0, (int)(tmpWidth * .3), tmpHeight), false, false, false, true, Color.Green);
            overlayWindow = new Window(
                spriteBatch, new Rectangle((int)(tmpWidth * .7), 0, (int)(tmpWidth * .3), tmpHeight), false, false, false, false, Color.White);
            
            timeDifference = new TimeUnit();
            gameTime = new GameTime();
            // The map item shares the clock objects created just above. Update gives it the
            // frame's GameTime each tick.
            worldMapItem = new WorldMapItem(World, gameWindow, timeDifference, gameTime);
            gameWindow.addItem(worldMapItem);

            WorldObjectDisplay worldDisplay = new WorldObjectDisplay(worldMapItem, new Vector2(0, 10), displayWindow);
            displayWindow.addItem(worldDisplay);
            displayWindow.setActive(false);
            overlayWindow.setActive(false);


            TileOverlayDisplay tileDisplay = new TileOverlayDisplay(tileOverlay, overlayWindow);
            overlayWindow.addItem(tileDisplay);

            StringDisplay pauseDisplay = new StringDisplay(
                new Vector2(15, 20), PAUSED_TEXT);
            pauseWindow.addItem(pauseDisplay);

            clockDisplay = new StringDisplay(
                new Vector2(90, 20), "");
            // The label starts at "x1" to match the initial clockSpeedPercentage of 1.
            clockSpeedDisplay = new StringDisplay(
                new Vector2(580, 20), "x" + 1.ToString());

            // These two buttons get no effect. Update polls their state instead, so they must stay
            // reachable as fields.
            slowClock = new MenuButton(BUTTON_PLAIN, "-", new Vector2(550, 20), 1);
            speedClock = new MenuButton(BUTTON_PLAIN, "+", new Vector2(650, 20), 1);


            clockWindow.addItem(clockDisplay);

            // Open buttons sit at the right screen edge and close buttons at the left edge of the
            // side panels. At 1280x720 they land at x 1256 and 872, with the INFO pair at y 432
            // and the DISPLAY pair at y 144.
            MenuButton displayButtonInfo = new MenuButton(
                BUTTON_SIDE, INFO_TEXT, new Vector2(
                tmpWidth - BUTTON_X_OFFSET, tmpHeight * .6f), 1);
            MenuButton infoCloseButton = new MenuButton(
                BUTTON_SIDE, SIDE_CLOSE_TEXT, new Vector2(
                tmpWidth * .7f - BUTTON_X_OFFSET, tmpHeight * .6f), 1);
            MenuButton displayButtonDisplay = new MenuButton(
                BUTTON_SIDE, DISPLAY_TEXT, new Vector2(
                tmpWidth - BUTTON_X_OFFSET, tmpHeight * .2f), 1);
            MenuButton displayCloseButton = new MenuButton(
                BUTTON_SIDE, SIDE_CLOSE_TEXT, new Vector2(
                tmpWidth * .7f - BUTTON_X_OFFSET, tmpHeight * .2f), 1);

            // The close buttons start hidden and inactive because both side panels start inactive.
            infoCloseButton.setActive(false);
            infoCloseButton.setVisible(false);
            displayCloseButton.setActive(false);
            displayCloseButton.setVisible(false);

            // One effect instance is shared by the INFO open and close buttons, so both act on
            // displayWindow and that button pair. The INFO buttons drive the world object display,
            // not the tile overlay.
            ButtonShowItemEffect displayShowEffect = new ButtonShowItemEffect(true);
            displayShowEffect.addWindow(displayWindow);
            displayShowEffect.addWindowItem(displayButtonInfo);
            displayShowEffect.addWindowItem(infoCloseButton);

            displayButtonInfo.addButtonEffect(displayShowEffect);
            infoCloseButton.addButtonEffect(displayShowEffect);

            gameWindow.addItem(displayButtonInfo);
            gameWindow.addItem(infoCloseButton);

            // This shared effect drives the DISPLAY open and close buttons and the tile overlay
            // window.
            ButtonShowItemEffect tileShowEffect = new ButtonShowItemEffect(true);
            tileShowEffect.addWindow(overlayWindow);
            tileShowEffect.addWindowItem(displayButtonDisplay);
            tileShowEffect.addWindowItem(displayCloseButton);

            displayCloseButton.addButtonEffect(tileShowEffect);
            displayButtonDisplay.addButtonEffect(tileShowEffect);

            gameWindow.addItem(displayButtonDisplay);
            gameWindow.addItem(displayCloseButton);

            // createGameMenu reads World and spriteBatch, which are both set by this point.
            Window menuWindow = createGameMenu();

            // Pressing Menu pushes the returned exit window onto windowStack above the base layer.
            ButtonPushWindowEffect pushMenu = new ButtonPushWindowEffect(windowStack, menuWindow);
            MenuButton gameMenu = new MenuButton(
                BUTTON_PLAIN, MENU_TEXT, new Vector2(15, 20), 1);
            gameMenu.addButtonEffect(pushMenu);
            clockWindow.addItem(gameMenu);
            clockWindow.addItem(slowClock);
            clockWindow.addItem(speedClock);
            clockWindow.addItem(clockSpeedDisplay);

            // The five base windows are pushed as a single layer, so later pushes from menu
            // buttons stack on top of all of them.
            List<Window> windowLayer = new List<Window>();
            windowLayer.Add(gameWindow);
            windowLayer.Add(displayWindow);
            windowLayer.Add(overlayWindow);
            windowLayer.Add(pauseWindow);
            windowLayer.Add(clockWindow);
            windowStack.push(windowLayer);
        }

        /// <summary>
        /// Create the game menu.
        /// </summary>
        private Window createGameMenu()
        {
            // Windows here are sized from the same preferred back buffer values as in createScene.
            int tmpWidth = graphics.PreferredBackBufferWidth;
            int tmpHeight = graphics.PreferredBackBufferHeight;

            //Create User Window
            Window exitWindow = new Window(spriteBatch,
                new Rectangle(0, (int)(tmpHeight * .1f),
                (int)(tmpWidth * .4f), (int)(tmpHeight * .9f)), true, false, false, false,
                Color.White);

             //Create game menu item and the save menu
            MenuItem menuItem = new MenuItem(null, exitWindow);
            // This second MenuItem shares exitWindow but is only placed inside saveMenuNode. It
            // later hosts the SaveMenu tree, while menuItem hosts the home and save nodes.
            MenuItem saveMenuItem = new MenuItem(null, exitWindow);

            // SaveMenu receives menuItem, the current World, and the character name and save ID
            // given to the constructor.
            SaveMenu saveMenu = 
                new SaveMenu(graphics, spriteBatch, exitWindow, menuItem,
                World, characterName, saveID);

            MenuNodeTree exitMenu = new MenuNodeTree();
            MenuNode homeExitMenu = new MenuNode(exitMenu);
            MenuNode saveMenuNode = new MenuNode(exitMenu);

            saveMenuNode.addItem(saveMenuItem);

            exitWindow.addItem(menuItem);

            menuItem.setMenuTree(exitMenu);
            saveMenuItem.setMenuTree(saveMenu);
            exitMenu.addMenuNode(homeExitMenu);
            exitMenu.addMenuNode(saveMenuNode);
            // The home node starts as current, so the menu opens on its four buttons.
            exitMenu.changeCurrentNode(homeExitMenu);
            
            //Create Exit Menu Stuff
            MenuButton exitCancelButton = new MenuButton(
               BUTTON_PLAIN, CLOSE_TEXT,
                new Vector2(10, 10), 1, menuItem);

            // Positions are fractions of exitWindow's span. At 1280x720 the window is 512 by 648,
            // so the three buttons sit at x 204.8 and y 64.8, 129.6 and 194.4.
            MenuButton saveGameButton = new MenuButton(
                BUTTON_PLAIN, SAVE_GAME_MENU,
                new Vector2(exitWindow.getWindowSpan().Width * .4f,
                exitWindow.getWindowSpan().Height * .1f), 1, menuItem);

            MenuButton exitToMainMenuButton = new MenuButton(
                BUTTON_PLAIN, EXIT_MAIN_TEXT,
                new Vector2(exitWindow.getWindowSpan().Width * .4f,
                exitWindow.getWindowSpan().Height * .2f), 1, menuItem);

            MenuButton exitToDestopButton = new MenuButton(
                BUTTON_PLAIN, EXIT_DESKTOP_TEXT,
                new Vector2(exitWindow.getWindowSpan().Width * .4f,
                exitWindow.getWindowSpan().Height * .3f), 1, menuItem);


            homeExitMenu.addItem(exitCancelButton);
            homeExitMenu.addItem(saveGameButton);
            homeExitMenu.addItem(exitToMainMenuButton);
            homeExitMenu.addItem(exitToDestopButton);

            //Add Button Effects
            ButtonPopWindowEffect popExitMenu = new ButtonPopWindowEffect(windowStack);
            // The close button pops the top of windowStack, which is the exit window pushed by the
            // Menu button.
            exitCancelButton.addButtonEffect(popExitMenu);

            // Switches the current node from home to the save node. cancelToHome below reverses
            // it.
            ButtonLinkEffect linkToSaveMenu = new ButtonLinkEffect(
                saveMenuNode, saveGameButton, homeExitMenu);
            saveGameButton.addButtonEffect(linkToSaveMenu);

            MenuButton cancelSaveButton = new MenuButton(
               BUTTON_PLAIN, CLOSE_TEXT,
                new Vector2(10, 10), 1, menuItem);

            ButtonLinkEffect cancelToHome = new ButtonLinkEffect(
                homeExitMenu, cancelSaveButton, saveMenuNode);
            cancelSaveButton.addButtonEffect(cancelToHome);

            saveMenuNode.addItem(cancelSaveButton);

            //Create confirup menu
            Window mainMenuConfirmWindow = new Window(spriteBatch, new Rectangle((int)(tmpWidth * 0.3),
                (int)(tmpHeight * 0.3), (int)(tmpWidth * 0.4), (int)(tmpHeight * 0.4)), true, false, false, false,
                Color.White);

            Window exitConfirmWindow = new Window(spriteBatch, new Rectangle((int)(tmpWidth * 0.3),
                (int)(tmpHeight * 0.3), (int)(tmpWidth * 0.4), (int)(tmpHeight * 0.4)), true, false, false, false,
               Color.White);

            //Create Buttons and text
            StringDisplay confirmText = new StringDisplay(
                new Vector2(mainMenuConfirmWindow.getWindowSpan().Width * .2f, mainMenuConfirmWindow.getWindowSpan().Height * .1f),
                MESSAGE_EXIT_WARNING);

            MenuButton confirmBackMainMenu = new MenuButton(BUTTON_PLAIN, MAIN_MENU_TEXT,
                new Vector2(mainMenuConfirmWindow.getWindowSpan().Width * 
                            .3f, mainMenuConfirmWindow.getWindowSpan().Height * .5f), 1);
            MenuButton cancelToPauseMenu1 = new MenuButton(BUTTON_PLAIN, CANCEL_TEXT,
                new Vector2(mainMenuConfirmWindow.getWindowSpan().Width *
                            .7f, mainMenuConfirmWindow.getWindowSpan().Height * .5f), 1);

            MenuButton confirmExitGame = new MenuButton(BUTTON_PLAIN, EXIT_GAME_TEXT,
                new Vector2(exitConfirmWindow.getWindowSpan().Width *
                            .3f, exitConfirmWindow.getWindowSpan().Height * .5f), 1);
            // The x value comes from mainMenuConfirmWindow, which has the same span as
            // exitConfirmWindow, so the button lines up with confirmExitGame's window.
            MenuButton cancelToPauseMenu2 = new MenuButton(BUTTON_PLAIN, CANCEL_TEXT,
               new Vector2(mainMenuConfirmWindow.getWindowSpan().Width *
                            .7f, exitConfirmWindow.getWindowSpan().Height * .5f), 1);

            exitConfirmWindow.addItem(confirmExitGame);
            exitConfirmWindow.addItem(cancelToPauseMenu2);
            exitConfirmWindow.addItem(confirmText);

            mainMenuConfirmWindow.addItem(confirmBackMainMenu);
            mainMenuConfirmWindow.addItem(cancelToPauseMenu1);
            mainMenuConfirmWindow.addItem(confirmText);

           //Button effects
            ButtonPopStateEffect exitToMenuEffect = new ButtonPopStateEffect();
            // Confirming the main menu choice pops the game state rather than a window.
            confirmBackMainMenu.addButtonEffect(exitToMenuEffect);

            // Each cancel button gets its own pop effect, and each removes the confirmation window
            // on top of windowStack, returning to the exit menu below it.
            ButtonPopWindowEffect popConfirmWindow = new ButtonPopWindowEffect(windowStack);

            cancelToPauseMenu1.addButtonEffect(popConfirmWindow);

            ButtonExitGameEffect exitGameEffect = new ButtonExitGameEffect();
            confirmExitGame.addButtonEffect(exitGameEffect);

            ButtonPopWindowEffect popConfirmWindow2 = new ButtonPopWindowEffect(windowStack);
            cancelToPauseMenu2.addButtonEffect(popConfirmWindow2);

            //Push windows button effect
            ButtonPushWindowEffect pushMainConfirmWindow = new ButtonPushWindowEffect(windowStack, mainMenuConfirmWindow);
            ButtonPushWindowEffect pushExitConfirmWindow = new ButtonPushWindowEffect(windowStack, exitConfirmWindow);

            exitToMainMenuButton.addButtonEffect(pushMainConfirmWindow);
            exitToDestopButton.addButtonEffect(pushExitConfirmWindow);

            // The caller wraps this window in a push effect for the Menu button.
            return exitWindow;
        }

        /// <summary>
        /// Update the game state.
        /// </summary>
        public override void Update(GameTime gTime)
        {
            // The map item receives this frame's time before anything else updates.
            worldMapItem.setGameTime(gTime);

            // The clock text is rebuilt every frame from the world clock, so it follows pauses and
            // speed changes without extra bookkeeping.
            string clockDisplayString = YEAR_TEXT + this.World.getWorldClock().getYear() +
                                        SEASON_TEXT + this.World.getWorldClock().getSeason() +
                                        MONTH_TEXT + this.World.getWorldClock().getMonth() +
                                        DAY_TEXT + this.World.getWorldClock().getDay();
            clockDisplay.setString(clockDisplayString);

            // If they push the Slow Clock button then slow it Down!
            if (slowClock.getMenuButtonState() is ClickButtonState)
            {
                // At the limit of 55 the values stay the same, but changeClockSpeed is still
                // called with the unchanged speed. From the default, one click gives a speed of 36
                // and a multiplier of 0.97.
                if (clockSpeed < CLOCK_SPEED_MAX)
                {
                    clockSpeed += 1;
                    clockSpeedPercentage -= CLOCK_SPEED_PERCENTAGE_CHANGE;
                }

                World.changeClockSpeed(clockSpeed);
            }

            // If they push the Speed Clock button then speed it Up!
            if (speedClock.getMenuButtonState() is ClickButtonState)
            {
                // The lower bound is 15, and one click from the default gives 34 and 1.03.
                if (clockSpeed > CLOCK_SPEED_MIN)
                {
                    clockSpeed -= 1;
                    clockSpeedPercentage += CLOCK_SPEED_PERCENTAGE_CHANGE;
                }
                World.changeClockSpeed(clockSpeed);
            }

            // The "0.##" format keeps at most two decimals and drops trailing zeros, so 1 shows as
            // "x1" and small float drift such as 0.9700001 shows as "x0.97".
            clockSpeedDisplay.setString("x" + (clockSpeedPercentage.ToString("0.##")));


            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                Program.getGame().Exit();

            // Toggles the pause state
            if (Keyboard.GetState().IsKeyDown(Keys.Space) && !spacePressed)
            {

                // The pause flag, the world clock and the banner's visibility each flip here. They
                // stay in step only because they always flip together.
                isPaused = !isPaused;
                World.getWorldClock().toggleClock();
                spacePressed = true;
                pauseWindow.setVisible(!pauseWindow.getVisible());
            }
            if (!Keyboard.GetState().IsKeyDown(Keys.Space))
                spacePressed = false;

            // The window stack updates last, after the clock and pause changes for this frame.
            windowStack.updateStack();
        }

        // Draws the scene using the sprite batch begin and end functions.
        public override void Draw(GameTime gameTime)
        {
            Program.getGame().GraphicsDevice.Clear(Color.CornflowerBlue);
            windowStack.drawStack();
        }

    }
}
