/*
 * Drives the main menu on the game's own thread through GameHost. The menu state is already on top
 * of the StateManager stack with its scene built, and Begin leads to two setup choices. Each
 * choice is clicked twice: a frame builds the pushed screen, and a pop returns to the same menu.
 * The test ends with the SpriteBatch fields of the menu and the map screen.
 */
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using Mandate.Menu_System;
using Mandate.State_Engine;

namespace Mandate.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MainMenuLeadsToTheSetupScreensAndBack()
        {
            GameHost.run(() =>
            {
                State menuState = StateManager.getCurrentState();
                Assert.IsType<MenuState>(menuState);
                // GameHost ran one frame before any test body, and that frame built the menu's
                // scene.
                Assert.True(menuState.getSceneStatus());

                // The tree is a private field, read by reflection through GameHost.field.
                MenuNodeTree tree = GameHost.field<MenuNodeTree>(menuState, "nodeTree");
                MenuButton begin = tree.getCurrentNode().getNodeButtons().OfType<MenuButton>().Single();
                Assert.Equal("Begin", begin.getButtonText());

                begin.click();
                MenuButton[] choices = tree.getCurrentNode().getNodeButtons().OfType<MenuButton>().ToArray();
                Assert.Equal(new[] { "Load Last Game", "Create Game" }, choices.Select(b => b.getButtonText()));

                System.Type[] screens = { typeof(LoadGameState), typeof(CreateGameState) };
                for (int c = 0; c < choices.Length; c++)
                {
                    MenuButton choice = choices[c];
                    // each time the screen is pushed its scene is built anew
                    for (int i = 0; i < 2; i++)
                    {
                        choice.click();
                        State setup = StateManager.getCurrentState();
                        Assert.IsType(screens[c], setup);
                        // addState calls resetScene before it pushes, so a screen that was shown
                        // before starts unbuilt again.
                        Assert.False(setup.getSceneStatus());

                        GameHost.game.RunOneFrame();
                        Assert.True(setup.getSceneStatus());

                        new ButtonPopStateEffect().click(); // Go Back / Back
                        // The pop must uncover this very menu object, so the next click runs from
                        // the menu again.
                        Assert.Same(menuState, StateManager.getCurrentState());
                    }
                }

                // the menu draws with the batch it loaded, and the map screen lets its own go when unloaded
                SpriteBatch batch = GameHost.field<SpriteBatch>(menuState, "spriteBatch");
                GameHost.game.RunOneFrame();
                Assert.Same(batch, GameHost.field<SpriteBatch>(menuState, "spriteBatch"));
                GameState gameState = new GameState(GameHost.game.graphics, "GameState", "Qi-Sovereign-1", "1");
                gameState.LoadContent();
                gameState.UnloadContent();
                Assert.True(GameHost.field<SpriteBatch>(gameState, "spriteBatch").IsDisposed);
            });
        }
    }
}
