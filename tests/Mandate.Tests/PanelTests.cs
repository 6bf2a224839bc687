/*
 * Lays out a map window and a side panel from fixed sizes, as the map screen does, and drives the
 * panels against a WorldMapItem on a fresh world. Simulated clicks pick tiles and settlements, the
 * settlement buttons switch their menus, and the overlay check boxes tint the map; the tint is
 * read back one pixel at a time from a render target. A third test draws a scaled sprite into a
 * small window and moves a button, to check clipping and hit boundaries. Private fields are
 * reached through GameHost.field.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using Mandate.Display_System;
using Mandate.Map_Creation;
using Mandate.Menu_System;
using Mandate.Premade_Menus;
using Mandate.Window_System;
using Mandate.World;

namespace Mandate.Tests
{
    /// <summary>
    /// The map screen's side panels, in windows laid out as GameState lays them out
    /// </summary>
    public class PanelTests
    {
        /// <summary>
        /// The map window starts TOP pixels down the screen, so every click and pixel read adds TOP
        /// to map coordinates.
        /// </summary>
        private const int WIDTH = 1152, HEIGHT = 921, TOP = 92;

        private static WorldMapItem mapScreen(WorldManager world)
        {
            Window gameWindow = new Window(Game1.spriteBatch, new Rectangle(0, TOP, WIDTH, HEIGHT), true, false, false, false, Color.White);
            WorldMapItem map = new WorldMapItem(world, gameWindow, new TimeUnit(), new GameTime());
            gameWindow.addItem(map);
            return map;
        }

        private static Window sidePanel()
        {
            // The right 30 % of the width: x = (int)(1152 * .7) = 806, width = (int)(1152 * .3) =
            // 345.
            return new Window(Game1.spriteBatch, new Rectangle((int)(WIDTH * .7), 0, (int)(WIDTH * .3), HEIGHT), false, false, false, true, Color.Green);
        }

        private static MouseState clickAt(Vector2 mapPoint)
        {
            // Presses only the left button at the centre of the 32-pixel tile whose map origin is
            // given, moved into screen coordinates; origin (96, 128) gives (112, 236).
            return new MouseState((int)mapPoint.X + 16, (int)mapPoint.Y + 16 + TOP, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        private static bool[] visible(WindowItem[] items)
        {
            // Visibility is a private field of each item, read by reflection.
            return items.Select(i => GameHost.field<bool>(i, "isVisible")).ToArray();
        }

        [Fact]
        public void InfoPanelShowsWhatAClickOnTheMapPicks()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                WorldMapItem map = mapScreen(world);
                Window panel = sidePanel();
                WorldObjectDisplay display = new WorldObjectDisplay(map, new Vector2(0, 10), panel);
                panel.addItem(display);
                ObjectListener listener = GameHost.field<ObjectListener>(display, "objectListener");
                MenuButton[] buttons = GameHost.field<MenuButton[]>(display, "settlementButtons");
                ObjectDisplayMenu[] menus = GameHost.field<ObjectDisplayMenu[]>(display, "settlementMenus");

                // nothing before a pick
                panel.updateWindow();
                panel.drawWindow();
                // Before any pick, all four settlement buttons stay hidden even after a draw.
                Assert.Equal(new[] { false, false, false, false }, visible(buttons));

                Tile tile = world.getWorldMap().getTile(new Vector2(3, 4));
                listener.checkMouse(map, clickAt(tile.getOrigin()));
                panel.updateWindow();
                panel.drawWindow();
                // The tile menu keeps the Tile it shows. The test compares it by array coordinate
                // and population, not by reference.
                Tile shown = GameHost.field<Tile>(GameHost.field<TileDisplayMenu>(display, "tileMenu"), "worldObject");
                Assert.Equal(tile.getArrayCoord(), shown.getArrayCoord());
                Assert.Equal(tile.getPopulation(), shown.getPopulation());

                Settlement settlement = world.getFactionManager().getFaction("Zhao").getSettlementList()[0];
                listener.checkMouse(map, clickAt(settlement.getOrigin()));
                panel.updateWindow();
                // All settlement menus point at the picked settlement, and only the first is shown
                // at first.
                Assert.All(menus, m => Assert.Same(settlement, GameHost.field<WorldObject>(m, "worldObject")));
                Assert.Equal(new[] { true, true, true, true }, visible(buttons));
                Assert.Equal(new[] { true, false, false, false }, visible(menus));

                // Overview, Buildings, Policies, Agents: each shows its own menu alone
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    // The buttons are clicked from last to first, so each click must also hide the
                    // menu the click before opened; i = 2 expects {false, false, true, false}.
                    buttons[i].click();
                    Assert.Equal(Enumerable.Range(0, menus.Length).Select(k => k == i).ToArray(), visible(menus));
                    panel.drawWindow();
                }

                // a click off the map changes nothing
                listener.checkMouse(map, clickAt(new Vector2(0, -TOP - 10)));
                // The click just made lands at screen (16, 6), above the map window that begins at
                // y = 92, so the listener must keep the settlement.
                panel.updateWindow();
                Assert.True(listener.containsSettlement());
                Assert.Same(settlement, listener.getObject());

                // zoomed in, a tile is hit over all of its drawn size
                world.scaleMap(1.3f);
                // At scale 1.3 a tile spans about 41.6 pixels. clickAt adds 16 to the offset of
                // 20, so the click falls 36 pixels into the tile, past its unscaled 32.
                listener.checkMouse(map, clickAt(tile.getOrigin() * 1.3f + new Vector2(20, 20)));
                Assert.True(listener.containsTile());
                Assert.Equal(tile.getArrayCoord(), ((Tile)listener.getObject()).getArrayCoord());
            });
        }

        [Fact]
        public void DisplayPanelTintsTheMapByEachTickedFigure()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                WorldMapItem map = mapScreen(world);
                world.updateWorldObject(new TimeUnit(0, 0, 1, 0, 0)); // a month: culture spreads from the settlements

                Window panel = sidePanel();
                TileOverlayDisplay overlayDisplay = new TileOverlayDisplay(world.getTileOverlay(), panel);
                panel.addItem(overlayDisplay);
                MenuCheckBox[] boxes = GameHost.field<MenuCheckBox[]>(overlayDisplay, "overlayBox");

                // a tile of Zhao's capital, in view
                Settlement capital = world.getFactionManager().getFaction("Zhao").getSettlementList()[0];
                // Three tiles east of the capital, asserted to be the capital's faction, so any
                // faction-based tint has land to show on.
                Tile tile = world.getWorldMap().getTile(capital.getTileCoord() + new Vector2(3, 0));
                Assert.Same(capital.getFaction(), tile.getFaction());
                // The tile's centre in screen coordinates, found the same way as in clickAt.
                Point pixel = new Point((int)tile.getOrigin().X + 16, (int)tile.getOrigin().Y + 16 + TOP);

                Color plain = render(map, pixel);
                // Each box alone must change that pixel when ticked and bring it back exactly when
                // unticked. The display is updated after each change, so it can pass the box state
                // on.
                foreach (MenuCheckBox box in boxes)
                {
                    box.setMenuBoxState(new ClickedBoxState());
                    overlayDisplay.updateWindowItem();
                    Assert.NotEqual(plain, render(map, pixel));

                    box.setMenuBoxState(new UnclickedBoxState());
                    overlayDisplay.updateWindowItem();
                    Assert.Equal(plain, render(map, pixel));
                }
            });
        }

        [Fact]
        public void ScaledSpritesAreCutAtTheWindowsBordersAndMovedButtonsAreHitWhereTheyAre()
        {
            GameHost.run(() =>
            {
                GraphicsDevice device = GameHost.game.GraphicsDevice;
                Window window = new Window(Game1.spriteBatch, new Rectangle(0, 0, 32, 32), true, false, false, false, Color.Black);
                StringDisplay item = new StringDisplay(Vector2.Zero, "");
                window.addItem(item);
                using (RenderTarget2D target = new RenderTarget2D(device, 64, 64))
                using (Texture2D white = new Texture2D(device, 4, 4))
                {
                    // A 4x4 texture filled with white, so any drawn pixel reads as white.
                    white.SetData(Enumerable.Repeat(Color.White, 16).ToArray());
                    device.SetRenderTarget(target);
                    device.Clear(Color.Black);
                    // drawn four times its size, 8 pixels past the window's right and bottom borders
                    item.drawItemSprite(white, new Vector2(24, 24), 4, Color.White);
                    device.SetRenderTarget(null);
                    Color[] pixels = new Color[64 * 64];
                    target.GetData(pixels);
                    // The sprite covers 24 to 40 on each axis. (30, 30) is inside the window; (36,
                    // 30) and (30, 36), with the index being row * 64 + column, lie under the
                    // sprite but past the window's 32-pixel border, so they must stay black.
                    Assert.Equal(Color.White, pixels[30 * 64 + 30]);
                    Assert.Equal(Color.Black, pixels[30 * 64 + 36]);
                    Assert.Equal(Color.Black, pixels[36 * 64 + 30]);
                }

                MenuButton button = new MenuButton("PlainButton", "Go", new Vector2(10, 10), 1);
                Window buttons = new Window(Game1.spriteBatch, new Rectangle(0, 0, 200, 200), true, false, false, false, Color.White);
                buttons.addItem(button);
                // Drawn before and after the move, so the second draw must refresh the boundaries.
                buttons.drawWindow();
                button.setButtonLocation(new Vector2(100, 120));
                buttons.drawWindow();
                // After the move to (100, 120) the boundaries are expected to start at (95, 115).
                Assert.Equal(new Point(95, 115), button.getButtonBoundaries().Location);
            });
        }

        /// <summary>
        /// Draws the map item alone into a target as large as the screen area and reads back one
        /// pixel through a 1x1 rectangle. The target is unbound before the read and disposed after
        /// each call.
        /// </summary>
        private static Color render(WorldMapItem map, Point pixel)
        {
            GraphicsDevice device = GameHost.game.GraphicsDevice;
            using (RenderTarget2D target = new RenderTarget2D(device, WIDTH, TOP + HEIGHT))
            {
                device.SetRenderTarget(target);
                device.Clear(Color.Black);
                map.drawWindowItem();
                device.SetRenderTarget(null);

                Color[] color = new Color[1];
                target.GetData(0, new Rectangle(pixel.X, pixel.Y, 1, 1), color, 0, 1);
                return color[0];
            }
        }
    }
}
