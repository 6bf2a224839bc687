/*
 * Defines a Window that keeps a WindowPane background and a list of WindowItems. updateWindow
 * forwards updates to every item only while the window is active. drawWindow draws the pane first
 * and then the items, only while the window is visible. addItem gives each item the window's
 * SpriteBatch and span so it draws inside the window. WindowPane draws its background as a
 * nine-slice of 16-pixel blocks stretched to fill the span.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Mandate.Window_System
{
    class Window
    {
        private Rectangle windowSpan;
        private WindowPane windowPane;

        private bool isVisible;
        private bool isActive;

        private bool isMovable;
        private bool isResizable;
        private bool isScrollable;

        private Color bgColor;
        private SpriteBatch spriteBatch;

        /// <summary>
        /// Items are updated and drawn in list order, so an item added later draws over earlier
        /// ones.
        /// </summary>
        private List<WindowItem> windowContents;

        public Window()
        {
            windowContents = new List<WindowItem>();

            windowPane = new WindowPane();

            isVisible = true;
            isActive = true;

            isMovable = false;
            isResizable = false;
            isScrollable = false;
        }

        public Window(SpriteBatch sb, Rectangle span, bool v, bool m, bool r, bool s, Color bg)
        {
            // The pane gets the same span and SpriteBatch as the window, so its background covers
            // exactly the window's area.
            windowPane = new WindowPane(bg, span);
            windowPane.setSpriteBatch(sb);
            windowPane.setWindowSpan(span);

            spriteBatch = sb;
            windowSpan = span;

            isVisible = v;

            isMovable = m;
            isResizable = r;
            isScrollable = s;

            isActive = true;

            bgColor = bg;

            windowContents = new List<WindowItem>();
        }

        public bool getVisible()
        {
            return isVisible;
        }

        public bool getMovable()
        {
            return isMovable;
        }

        public bool getResizable()
        {
            return isResizable;
        }

        public bool getScrollable()
        {
            return isScrollable;
        }

        public bool getActive()
        {
            return isActive;
        }

        public void setVisible(bool b)
        {
            isVisible = b;
        }

        public void setMovable(bool m)
        {
            isMovable = m;
        }

        public void setResizable(bool r)
        {
            isResizable = r;
        }

        public void setScrollable(bool s)
        {
            isScrollable = s;
        }

        public void setActive(bool a)
        {
            isActive = a;
        }

        public void toggleVisible()
        {
            isVisible = !isVisible;
        }

        public void toggleActive()
        {
            isActive = !isActive;
        }

        public Rectangle getWindowSpan()
        {
            return windowSpan;
        }

        public void addItem(WindowItem item)
        {
            windowContents.Add(item);
            // Items receive the SpriteBatch and span the window holds at the moment of adding.
            item.setSpriteBatch(spriteBatch);
            item.setWindowSpan(windowSpan);
        }

        public void removeItem(WindowItem item)
        {
            if (windowContents.Contains(item))
                windowContents.Remove(item);
        }

        public void updateWindow()
        {
            if (!isActive)
                return;

            for(int i = 0; i < windowContents.Count; i++)
            {
                windowContents.ElementAt(i).updateWindowItem();
            }
        }

        public void drawWindow()
        {
            if (!isVisible)
                return;

            // The pane is drawn before the items so that the items appear on top of the
            // background.
            windowPane.drawWindowItem();

            for (int i = 0; i < windowContents.Count; i++)
            {
                windowContents.ElementAt(i).drawWindowItem();
            }
        }
    }

    class WindowPane : WindowItem
    {
        private Color bgColor;
        private Rectangle windowSpan;

        private Texture2D bgTex;

        public WindowPane()
        {

        }

        public WindowPane(Color bgColor, Rectangle windowSpan)
        {
            this.bgColor = bgColor;
            this.windowSpan = windowSpan;

            // The parameterless constructor never sets bgTex; only this constructor loads the
            // texture.
            bgTex = Game1.textureDictionary["WindowPane"];
        }

        /// <summary>
        /// Reads the texture as a 3x3 grid of 16-pixel blocks at offsets 0, 16 and 32. Corner
        /// blocks keep scale 1, while the middle row and column stretch to fill the span minus the
        /// two 16-pixel edges. For example, with width 100 the middle scale is (100-32)/16 = 4.25,
        /// giving 68 pixels. The columns then start at x 0, 16 and 84, for a total width of 100.
        /// </summary>
        protected override void drawItem()
        {
            //now drawing the Window Pane as a set of 9 block textures
            
            //grabbing the edge source rectangles
            Rectangle sourceBlock = new Rectangle(0, 0, 16, 16);

            // Despite its name, this holds the draw offset of the next block. Each step advances
            // it by the size of the block just drawn.
            Vector2 scale = new Vector2(0, 0);
            Vector2 scaleFactor = new Vector2(1, 1);

            for (int k = 0; k < 3; k++)
            {
                // Each row starts again at the left column of the source and at offset 0 in the
                // window.
                sourceBlock.X = 0;
                scale.X = 0;
                //scales the middle row
                if (k == 1)
                    scaleFactor.Y = (windowSpan.Height - 32f) / 16f;
                else
                    scaleFactor.Y = 1;

                for (int i = 0; i < 3; i++)
                {
                    //scales the middle column
                    if (i == 1)
                        scaleFactor.X = (windowSpan.Width - 32f) / 16f;
                    else
                        scaleFactor.X = 1;

                    drawItemSprite(bgTex, scale, scaleFactor, Color.White, sourceBlock);
                    sourceBlock.X = sourceBlock.X + 16;
                    scale.X = scale.X + (scaleFactor.X * 16);
                }

                sourceBlock.Y = sourceBlock.Y + 16;
                // Moves down by the height of the row just drawn, which is stretched for the
                // middle row. With height 64 the middle factor is 2, so rows start at y 0, 16 and
                // 48.
                scale.Y = scale.Y + (scaleFactor.Y * 16);
            }
        }

        protected override void updateItem()
        {

        }

    }
}
