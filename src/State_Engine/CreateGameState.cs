/*
 * Builds and runs the new-game screen, where the player checks one faction and one role before
 * starting. createScene lays out two groups of checkboxes with labels, a back button and a hidden
 * start button in one full-screen window. It wires each checkbox so that clicking it resets every
 * other box in its group to unchecked. Each frame, Update reads the box states and shows the start
 * button only when both groups have a checked box. While the start button is in its click state,
 * Update builds a unique save name, erases three manager singletons and hands a new GameState to
 * the start effect.
 */
using System;
using System.Linq;
using Mandate.Menu_System;
using Mandate.Window_System;
using Mandate.Save_System;
using Mandate.Display_System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Mandate.World;

namespace Mandate.State_Engine
{
    /// <summary>
    /// Needs LoadContent before createScene, and createScene before Update or Draw, since those
    /// read fields the earlier calls set.
    /// </summary>
    class CreateGameState : State
    {
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        private Window createGameWindow;
        /// <summary>
        /// factionBoxes[i] is labelled by factionDisplay[i]. Update turns a checked box's index
        /// into that label's text, so the two arrays must stay aligned.
        /// </summary>
        private MenuCheckBox[] factionBoxes;
        private MenuCheckBox[] roleBoxes;
        /// <summary>
        /// The label strings double as the faction and role parts of the save name.
        /// </summary>
        private StringDisplay[] factionDisplay;
        private StringDisplay[] roleDisplay;
        /// <summary>
        /// Kept as a field so Update can pass it the GameState once the player's choices are known.
        /// </summary>
        private ButtonAddStateEffect startGameEffect;
        private MenuButton startGame;
        
        /// <summary>
        /// graphics supplies the back-buffer size for layout and is passed on to the new GameState.
        /// </summary>
        public CreateGameState(GraphicsDeviceManager g, string n)
        {
            graphics = g;
            this.stateName = n;
        }

        public override void LoadContent()
        {
            // createScene hands this batch to the window, so it must exist before createScene
            // runs.
            spriteBatch = new SpriteBatch(Program.getGame().GraphicsDevice);
        }

        public override void UnloadContent()
        {
            //placeholder for when we must unload content from the garbage collector
        }
        /// <summary>
        /// Positions are fractions of the preferred back-buffer size. With an 800x600 buffer the Qi
        /// box lands at x = 800*0.2-50 = 110, y = 600*0.2 = 120, and the faction boxes step 80
        /// pixels right. Role boxes sit at 0.35 to 0.65 of the width and 0.4 of the height.
        /// </summary>
        public override void createScene()
        {

            // set up variables for size, spacing of windows and items
            int mWidth = graphics.PreferredBackBufferWidth;
            int mHeight = graphics.PreferredBackBufferHeight;

            // create the first window
            createGameWindow = new Window(spriteBatch, new Rectangle(0, 0, mWidth, mHeight), true, false, false, false, Color.White);


            //create back button
            MenuButton back = new MenuButton("PlainButton", "Go Back", new Vector2(50, 50), 1.0f);
            ButtonPopStateEffect backEffect = new ButtonPopStateEffect();
            // The back button's only effect is the pop-state effect.
            back.addButtonEffect(backEffect);
            
            //start game button to occur after character creation
            startGame = new MenuButton("PlainButton", "Begin", new Vector2(mWidth * 0.5f - 100, mHeight * 0.8f), 1.0f);
            startGame.setActive(false);
            startGame.setVisible(false);
            // The state to add is left null here and is supplied by Update through changeState.
            startGameEffect = new ButtonAddStateEffect(null, startGame);

            // Leaving this screen and pushing the new game both happen when the start button is clicked
            ButtonPopStateEffect startPopEffect = new ButtonPopStateEffect();
            startGame.addButtonEffects(new ButtonEffect[] { startPopEffect, startGameEffect });

            // Qi Button
            MenuCheckBox qiBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.2f - 50, mHeight * 0.2f), 1.0f);
            // Each of these effects forces its box back to unchecked. It is attached to every
            // other box in the same group but never to its own box.
            ButtonChangeItemStateEffect checkboxQiEffect = new ButtonChangeItemStateEffect(qiBox, new UnclickedBoxState());

            // Yan Button
            MenuCheckBox yanBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.3f - 50, mHeight * 0.2f), 1.0f);
            ButtonChangeItemStateEffect checkboxYanEffect = new ButtonChangeItemStateEffect(yanBox, new UnclickedBoxState());

            // Zhao Button
            MenuCheckBox zhaoBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.4f - 50, mHeight * 0.2f), 1.0f);
            ButtonChangeItemStateEffect checkboxZhaoEffect = new ButtonChangeItemStateEffect(zhaoBox, new UnclickedBoxState());

            // Wei Button
            MenuCheckBox weiBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.5f - 50, mHeight * 0.2f), 1.0f);
            ButtonChangeItemStateEffect checkboxWeiEffect = new ButtonChangeItemStateEffect(weiBox, new UnclickedBoxState());

            // Han Button
            MenuCheckBox hanBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.6f - 50, mHeight * 0.2f), 1.0f);
            ButtonChangeItemStateEffect checkboxHanEffect = new ButtonChangeItemStateEffect(hanBox, new UnclickedBoxState());

            // Qin Button
            MenuCheckBox qinBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.7f - 50, mHeight * 0.2f), 1.0f);
            ButtonChangeItemStateEffect checkboxQinEffect = new ButtonChangeItemStateEffect(qinBox, new UnclickedBoxState());

            // Chu Button
            MenuCheckBox chuBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.8f - 50, mHeight * 0.2f), 1.0f);
            ButtonChangeItemStateEffect checkboxChuEffect = new ButtonChangeItemStateEffect(chuBox, new UnclickedBoxState());

            // Chief Minister Button
            MenuCheckBox sovereignBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.35f - 50, mHeight * 0.4f), 1.0f);
            ButtonChangeItemStateEffect checkboxSovereignEffect = new ButtonChangeItemStateEffect(sovereignBox, new UnclickedBoxState());

            // General Button
            MenuCheckBox genBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.45f - 50, mHeight * 0.4f), 1.0f);
            ButtonChangeItemStateEffect checkboxGenEffect = new ButtonChangeItemStateEffect(genBox, new UnclickedBoxState());

            // Prefect Button
            MenuCheckBox prefectBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.55f - 50, mHeight * 0.4f), 1.0f);
            ButtonChangeItemStateEffect checkboxPrefectEffect = new ButtonChangeItemStateEffect(prefectBox, new UnclickedBoxState());

            // Minister Button
            MenuCheckBox ministerBox = new MenuCheckBox("PlainCheckBox", "  ", new Vector2(mWidth * 0.65f - 50, mHeight * 0.4f), 1.0f);
            ButtonChangeItemStateEffect checkboxMinisterEffect = new ButtonChangeItemStateEffect(ministerBox, new UnclickedBoxState());

            #region Faction Null Exempt Flag Setter Effects
            // All boxes null-exempt except one
            qiBox.addButtonEffect(checkboxYanEffect);
            qiBox.addButtonEffect(checkboxZhaoEffect);
            qiBox.addButtonEffect(checkboxWeiEffect);
            qiBox.addButtonEffect(checkboxHanEffect);
            qiBox.addButtonEffect(checkboxQinEffect);
            qiBox.addButtonEffect(checkboxChuEffect);

            yanBox.addButtonEffect(checkboxQiEffect);
            yanBox.addButtonEffect(checkboxZhaoEffect);
            yanBox.addButtonEffect(checkboxWeiEffect);
            yanBox.addButtonEffect(checkboxHanEffect);
            yanBox.addButtonEffect(checkboxQinEffect);
            yanBox.addButtonEffect(checkboxChuEffect);

            zhaoBox.addButtonEffect(checkboxQiEffect);
            zhaoBox.addButtonEffect(checkboxYanEffect);
            zhaoBox.addButtonEffect(checkboxWeiEffect);
            zhaoBox.addButtonEffect(checkboxHanEffect);
            zhaoBox.addButtonEffect(checkboxQinEffect);
            zhaoBox.addButtonEffect(checkboxChuEffect);

            weiBox.addButtonEffect(checkboxQiEffect);
            weiBox.addButtonEffect(checkboxYanEffect);
            weiBox.addButtonEffect(checkboxZhaoEffect);
            weiBox.addButtonEffect(checkboxHanEffect);
            weiBox.addButtonEffect(checkboxQinEffect);
            weiBox.addButtonEffect(checkboxChuEffect);

            hanBox.addButtonEffect(checkboxQiEffect);
            hanBox.addButtonEffect(checkboxYanEffect);
            hanBox.addButtonEffect(checkboxZhaoEffect);
            hanBox.addButtonEffect(checkboxWeiEffect);
            hanBox.addButtonEffect(checkboxQinEffect);
            hanBox.addButtonEffect(checkboxChuEffect);

            qinBox.addButtonEffect(checkboxQiEffect);
            qinBox.addButtonEffect(checkboxYanEffect);
            qinBox.addButtonEffect(checkboxZhaoEffect);
            qinBox.addButtonEffect(checkboxWeiEffect);
            qinBox.addButtonEffect(checkboxHanEffect);
            qinBox.addButtonEffect(checkboxChuEffect);

            chuBox.addButtonEffect(checkboxQiEffect);
            chuBox.addButtonEffect(checkboxYanEffect);
            chuBox.addButtonEffect(checkboxZhaoEffect);
            chuBox.addButtonEffect(checkboxWeiEffect);
            chuBox.addButtonEffect(checkboxHanEffect);
            chuBox.addButtonEffect(checkboxQinEffect);
            #endregion
            // Rank Select creation

            #region Role Null Exempt Flag Setter Effects
            sovereignBox.addButtonEffect(checkboxGenEffect);
            sovereignBox.addButtonEffect(checkboxPrefectEffect);
            sovereignBox.addButtonEffect(checkboxMinisterEffect);

            // addButtonEffects attaches the three sibling resets in one call, matching the pattern
            // used for the sovereign box.
            genBox.addButtonEffects(new ButtonEffect[]{checkboxSovereignEffect, checkboxPrefectEffect, checkboxMinisterEffect});

            prefectBox.addButtonEffects(new ButtonEffect[] { checkboxSovereignEffect, checkboxGenEffect, checkboxMinisterEffect });

            ministerBox.addButtonEffects(new ButtonEffect[] { checkboxSovereignEffect, checkboxGenEffect, checkboxPrefectEffect });
            #endregion

            // Faction StringDisplays
            StringDisplay qiDisp = new StringDisplay(new Vector2(qiBox.getButtonLocation().X, qiBox.getButtonLocation().Y - 50), "Qi");
            StringDisplay yanDisp = new StringDisplay(new Vector2(yanBox.getButtonLocation().X, yanBox.getButtonLocation().Y - 50), "Yan");
            StringDisplay zhaoDisp = new StringDisplay(new Vector2(zhaoBox.getButtonLocation().X, zhaoBox.getButtonLocation().Y - 50), "Zhao");
            StringDisplay weiDisp = new StringDisplay(new Vector2(weiBox.getButtonLocation().X, weiBox.getButtonLocation().Y - 50), "Wei");
            StringDisplay hanDisp = new StringDisplay(new Vector2(hanBox.getButtonLocation().X, hanBox.getButtonLocation().Y - 50), "Hann");
            StringDisplay qinDisp = new StringDisplay(new Vector2(qinBox.getButtonLocation().X, qinBox.getButtonLocation().Y - 50), "Qin");
            StringDisplay chuDisp = new StringDisplay(new Vector2(chuBox.getButtonLocation().X, chuBox.getButtonLocation().Y - 50), "Chu");

            // Role StringDisplays
            StringDisplay sovereignDisp = new StringDisplay(new Vector2(sovereignBox.getButtonLocation().X, sovereignBox.getButtonLocation().Y - 50), "Sovereign");
            StringDisplay genDisp = new StringDisplay(new Vector2(genBox.getButtonLocation().X, genBox.getButtonLocation().Y - 50), "General");
            StringDisplay prefectDisp = new StringDisplay(new Vector2(prefectBox.getButtonLocation().X, prefectBox.getButtonLocation().Y - 50), "Prefect");
            StringDisplay ministerDisp = new StringDisplay(new Vector2(ministerBox.getButtonLocation().X, ministerBox.getButtonLocation().Y - 50), "Minister");

            // Set up save slot name dependencies
            this.factionBoxes = new MenuCheckBox[] { qiBox, yanBox, zhaoBox, weiBox, hanBox, qinBox, chuBox };
            this.factionDisplay = new StringDisplay[] { qiDisp, yanDisp, zhaoDisp, weiDisp, hanDisp, qinDisp, chuDisp };
            this.roleBoxes = new MenuCheckBox[] { sovereignBox, genBox, prefectBox, ministerBox };
            this.roleDisplay = new StringDisplay[] { sovereignDisp, genDisp, prefectDisp, ministerDisp };
            


            // Be sure window receives all items
            for (int i = 0; i < factionBoxes.Count(); i++)
            {
                createGameWindow.addItem(factionBoxes[i]);
                createGameWindow.addItem(factionDisplay[i]);
            }
            for (int i = 0; i < roleBoxes.Count(); i++)
            {
                createGameWindow.addItem(roleBoxes[i]);
                createGameWindow.addItem(roleDisplay[i]);
            }
            createGameWindow.addItem(back);
            createGameWindow.addItem(startGame);




        }


        public override void Draw(GameTime gametime)
        {
            // Render the GameStateWindow
            createGameWindow.drawWindow();

        }

        /// <summary>
        /// Order each frame: the exit check, the start-button visibility, the save-name and state
        /// handoff, then the window update. The checkbox states read here are therefore those left
        /// by the previous frame's updateWindow.
        /// </summary>
        public override void Update(GameTime gametime)
        {
            GamePadState currentGamePadState = GamePad.GetState(PlayerIndex.One);
            KeyboardState currentKeyboardState = Keyboard.GetState();
            checkExitKey(currentKeyboardState, currentGamePadState);

            // Customize character check
            bool factionSelected = false;
            bool roleSelected = false;
            for (int i = 0; i < factionBoxes.Count(); i++)
            {
                // A box counts as checked in ClickedBoxState or ClickedHoverState. While a checked
                // box is held down it is in ClickedClickState, so the start button hides until the
                // mouse is released.
                if (factionBoxes[i].getMenuBoxState() is ClickedBoxState || factionBoxes[i].getMenuBoxState() is ClickedHoverState)
                {
                    factionSelected = true;

                }
            }
            for (int i = 0; i < roleBoxes.Count(); i++)
            {
                if (roleBoxes[i].getMenuBoxState() is ClickedBoxState || roleBoxes[i].getMenuBoxState() is ClickedHoverState)
                {
                    roleSelected = true;
                }
            }
            // Hiding and deactivating together keeps the start button from reacting while it is
            // invisible.
            if (factionSelected && roleSelected)
            {
                startGame.setActive(true);
                startGame.setVisible(true);
            }
            else
            {
                startGame.setVisible(false);
                startGame.setActive(false);
            }

            // Start next state given effect chosen
            if (startGame.getMenuButtonState() is ClickButtonState)
            {
                string factionName = "";
                string roleName = "";
                for (int i = 0; i < factionBoxes.Count(); i++)
                {
                   // Only ClickedBoxState is matched here, unlike the visibility check above. A
                   // checked box under the mouse, in ClickedHoverState, leaves its name empty.
                   if (factionBoxes[i].getMenuBoxState() is ClickedBoxState)
                   {
                       factionName = factionDisplay[i].getString();
                   }
                }
                for (int i = 0; i < roleBoxes.Count(); i++)
                {
                    if (roleBoxes[i].getMenuBoxState() is ClickedBoxState)
                    {
                        roleName = roleDisplay[i].getString();
                    }
                }

                int saveNum = 1;
                // Counts up from 1 until a name is free. If "Qi-General-1" and "Qi-General-2"
                // already exist, saveNum ends at 3 and the name becomes "Qi-General-3".
                while (SaveManager.getSingleton().containsCharacter(factionName + "-" + roleName + "-" + saveNum))
                    saveNum++;
                string playerName = factionName + "-" + roleName + "-" + saveNum;

                // These singletons are erased before the GameState constructor runs.
                FactionManager.eraseSingleton();
                AgentManager.eraseSingleton();
                PartitionManager.eraseSingleton();

                GameState nextGame = new GameState(graphics, "GameState", playerName, "1");
                // Replaces the null state given to startGameEffect in createScene with this newly
                // built game.
                startGameEffect.changeState(nextGame);
            }

            // Update all tools
            createGameWindow.updateWindow();
        }


        /// <summary>
        /// Escape or the gamepad Back button exits the whole game, not just this screen. Update
        /// ignores the returned flag.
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
