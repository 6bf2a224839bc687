/*
 * Builds and runs the title menu. LoadContent creates the sprite batch, createScene lays out a
 * full-screen window driven by a two-node menu tree, and each frame Update and Draw pass control
 * to that window. The root node shows the title and a Begin button, and Begin's link effect leads
 * to a second node whose buttons add the create-game or load-game state. Both follow-up states are
 * constructed when the scene is built, not when a button is pressed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Mandate.Window_System;
using Mandate.Menu_System;
using Mandate.Display_System;

namespace Mandate.State_Engine
{
    class MenuState : State
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Window menuWindow;
        private MenuNodeTree nodeTree;

        public MenuState(GraphicsDeviceManager g, String statename)
        {
            this.stateName = statename;
            this.graphics = g;
        }
        public override void LoadContent()
        {
            // The window built in createScene receives this batch, so LoadContent has to run
            // first; otherwise the field is still null when it is passed on.
            this.spriteBatch = new SpriteBatch(Program.getGame().GraphicsDevice);
        }
        public override void UnloadContent()
        {
        }
        public override void createScene()
        {
            // Layout is relative to the preferred back-buffer size. At 800x600, for example, Begin
            // sits near (381, 300), Load Last Game at (200, 300) and Create Game at (520, 300).
            int width = this.graphics.PreferredBackBufferWidth;
            int height = this.graphics.PreferredBackBufferHeight;

            this.nodeTree = new MenuNodeTree();

            this.menuWindow = new Window(this.spriteBatch, new Rectangle(0, 0, width, height), true, false, false, true, Color.Red);

            MenuItem menuWindowItem = new MenuItem(this.nodeTree, this.menuWindow);

            this.menuWindow.addItem(menuWindowItem);

            CreateGameState createGameState = new CreateGameState(this.graphics, "CreateGameState");
            LoadGameState loadGameState = new LoadGameState(this.graphics, "LoadGameState");

            MenuNode menuNodeRoot = new MenuNode(this.nodeTree);
            MenuNode menuNode1 = new MenuNode(menuNodeRoot, this.nodeTree);

            StringDisplay titleDisplay = new StringDisplay(new Vector2(width*.45f, height*.3f), "MANDATE", 1.5f, menuWindowItem);
            
            MenuButton beginButton = new MenuButton("PlainButton", "Begin", new Vector2(width / 2.1f,height*.5f), 1f, menuWindowItem);
            
            MenuButton createGameButton = new MenuButton("PlainButton", "Create Game", new Vector2(width * .65f, height * .5f), 1f, menuWindowItem);
            MenuButton loadLastGameButton = new MenuButton("PlainButton", "Load Last Game", new Vector2(width * .25f, height * .5f), 1f, menuWindowItem);
            
            
            menuNodeRoot.addItem(titleDisplay);
            menuNodeRoot.addButton(beginButton);
            menuNode1.addButton(loadLastGameButton);
            menuNode1.addButton(createGameButton);

            ButtonLinkEffect clickCreateGameButton = new ButtonLinkEffect(menuNode1, beginButton, menuNodeRoot);

            ButtonAddStateEffect createGameEffect = new ButtonAddStateEffect(createGameState, createGameButton);
            ButtonAddStateEffect loadGameEffect = new ButtonAddStateEffect(loadGameState, loadLastGameButton);

            beginButton.addButtonEffect(clickCreateGameButton);

            createGameButton.addButtonEffect(createGameEffect);
            loadLastGameButton.addButtonEffect(loadGameEffect);

            this.nodeTree.addMenuNode(menuNode1);
            this.nodeTree.addMenuNode(menuNodeRoot);

            // The root becomes current only after both nodes are registered, so the menu opens on
            // the title and the Begin button.
            this.nodeTree.changeCurrentNode(menuNodeRoot);
        }
        public override void Update(GameTime gameTime)
        {
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState keyboardState = Keyboard.GetState();

            this.menuWindow.updateWindow();
        }
        public override void Draw(GameTime gameTime)
        {
            this.menuWindow.drawWindow();
        }
        /// <summary>
        /// Exits the game and returns true when Escape or the first gamepad's Back button is down;
        /// otherwise returns false.
        /// </summary>
        private bool checkExitKey(KeyboardState keyboardState, GamePadState gamepadState)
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
