using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Mandate.Window_System
{
    /// <summary>
    /// WindowItems are objects that can be drawn and updated on screen
    /// 
    ///     They are used as the units that contain discrete data and information to be presented to the user.
    /// </summary>
    abstract class WindowItem
    {
        #region Data

        private SpriteBatch spriteBatch;

        protected bool isVisible = true;

        protected bool isActive = true;

        protected Vector2 originCoord;

        /// <summary>
        /// The span of the owning window. Every draw position is relative to its top-left corner,
        /// and sprites are clipped to it.
        /// </summary>
        protected Rectangle z;

        #endregion

        #region Events

        /// <summary>
        /// A method configuring the base update algorithm of all MenuItems
        /// </summary>
        protected abstract void updateItem();

        /// <summary>
        /// A method configuring the baseline draw commands, textures and information of MenuItems.
        /// </summary>
        protected abstract void drawItem();

        #endregion

        #region Constructor

        public WindowItem() { }

        public WindowItem(Vector2 origin)
        {
            originCoord = origin;
        }

        #endregion

        // Information retrieval

        #region Information Retrieval

        public Rectangle getWindowSpan()
        {
            return z;
        }

        public void setWindowSpan(Rectangle span)
        {
            z = span;
        }

        #endregion

        // Activation Properties

        #region Activation Properties

        /// <summary>
        /// Changes the "visible" state to be determined by the paramater coming in
        /// </summary>
        /// <param name="b"></param>
        public void setVisible(bool b)
        {
            isVisible = b;
        }

        public void setActive(bool b)
        {
            isActive = b;
        }

        /// <summary>
        /// Changes the "visible" state to be the opposite of what it was before.
        /// </summary>
        public void toggleVisible()
        {
            isVisible = !isVisible;
        }

        public void toggleActive()
        {
            isActive = !isActive;
        }

        #endregion

        // Logic Related Operations

        #region Logic Related Operations

        public void setSpriteBatch(SpriteBatch sb)
        {
            spriteBatch = sb;
        }

        public SpriteBatch getSpriteBatch()
        {
            return spriteBatch;
        }

        /// <summary>
        /// Draws a texture onto the item with the schemata given by the arguments. (Note: all variables will NOT be received as references.)
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="texCoord"></param>
        /// <param name="scale"></param>
        /// <param name="color"></param>
        public void drawItemSprite(Texture2D texture, Vector2 texCoord, float scale, Color color)
        {
            // The whole texture is used as the source rectangle.
            draw(texture, texCoord, texture.Bounds, scale, scale, color);
        }

        public void drawItemSprite(Texture2D texture, Vector2 texCoord, float scale, Color color, Rectangle mask)
        {
            draw(texture, texCoord, mask, scale, scale, color);
        }

        public void drawItemSprite(Texture2D texture, Vector2 texCoord, Vector2 scale, Color color, Rectangle mask)
        {
            draw(texture, texCoord, mask, scale.X, scale.Y, color);
        }

        /// <summary>
        /// Converts a window-relative position to screen space and trims the source rectangle so
        /// that only the part inside the window is drawn.
        /// </summary>
        private void draw(Texture2D texture, Vector2 texCoord, Rectangle mask, float scaleX, float scaleY, Color color)
        {
            // normalize coordinate to work on windowsapce
            texCoord = new Vector2(z.X, z.Y) + texCoord;

            Vector2 scale = new Vector2(scaleX, scaleY);

            // for determining if the object is within the window
            Rectangle itemRect = new Rectangle(0, 0, (int)(mask.Width * scaleX), (int)(mask.Height * scaleY));
            itemRect.X = itemRect.X + (int)texCoord.X;
            itemRect.Y = itemRect.Y + (int)texCoord.Y;

            // An item lying wholly outside the window draws nothing.
            if (!itemRect.Intersects(z))
                return;

            float adjustment;

            // cut the object along the left border of the window
            if (itemRect.Left < z.Left)
            {
                // The adjustment is negative and measured in source texels. For example, with
                // scaleX 2 and the item 10 pixels left of the window, the adjustment is -5, so
                // mask.X grows by 5, the width shrinks by 5, and drawing starts at the window
                // edge.
                adjustment = (itemRect.Left - z.Left) / scaleX;

                texCoord.X = z.X;

                mask.X = mask.X - (int)adjustment;
                mask.Width = mask.Width + (int)adjustment;
            }

            // cut the item along the right border of the window
            if (itemRect.Right > z.Right)
            {
                // Also negative, so only the width shrinks. The left position stays where it is.
                adjustment = (z.Right - itemRect.Right) / scaleX;

                mask.Width = mask.Width + (int)adjustment;
            }

            // cut the item along the top border of the window
            if (itemRect.Top < z.Top)
            {
                adjustment = (itemRect.Top - z.Top) / scaleY;

                texCoord.Y = z.Y;

                mask.Y = mask.Y - (int)adjustment;
                mask.Height = mask.Height + (int)adjustment;
            }

            // cut the item along the bottom border of the window
            if (itemRect.Bottom > z.Bottom)
            {
                adjustment = (z.Bottom - itemRect.Bottom) / scaleY;

                mask.Height = mask.Height + (int)adjustment;
            }

            // Every sprite gets its own Begin/End, so the sort mode only ever orders one sprite.
            // What appears on top follows the order of the calls.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            spriteBatch.Draw(texture, texCoord, mask, color, 0, new Vector2(0, 0), scale, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        /// <summary>
        /// Text is offset to the window but never clipped to it, and it is always drawn in black.
        /// </summary>
        public void drawItemText(SpriteFont font, string text, Vector2 position)
        {
            position = new Vector2(z.X, z.Y) + position;

            spriteBatch.Begin();

            spriteBatch.DrawString(font, text, position, Color.Black);

            spriteBatch.End();
        }

        public void drawItemText(SpriteFont font, string text, Vector2 position, float scale)
        {
            position = new Vector2(z.X, z.Y) + position;

            spriteBatch.Begin();

            spriteBatch.DrawString(font, text, position, Color.Black, 0, Vector2.Zero, scale, SpriteEffects.None, 0);

            spriteBatch.End();
        }

        /// <summary>
        /// External function to draw the item
        /// </summary>
        public void drawWindowItem()
        {
            // Only visibility gates drawing; isActive has no effect here.
            if( isVisible )
                drawItem();
        }

        /// <summary>
        /// External funtion to update the item
        /// </summary>
        public void updateWindowItem()
        {
            // Only isActive gates updates; a hidden item still updates.
            if( isActive )
                updateItem();
        }

        #endregion
    }
}
