/*
 * Draws one text string at a fixed origin in a window, using the "Pericles" font. If it was built
 * with a menu item, that item draws the text at a scale; otherwise the text is drawn through its
 * own WindowItem drawItemText. Text changed with setString shows on the next draw.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Mandate.Window_System;

namespace Mandate.Display_System
{
    class StringDisplay : WindowItem
    {
        private string message;

        /// <summary>
        /// Stays null unless a constructor is given a menu; drawItem checks it to choose how the
        /// text is drawn.
        /// </summary>
        private MenuItem menuItem;

        private SpriteFont spriteFont;

        /// <summary>
        /// Only used when a menu item is set; the first two constructors fix it at 1.
        /// </summary>
        private float scale;

        public StringDisplay(Vector2 o, string s)
        {
            originCoord = o;
            message = s;

            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
            scale = 1f;
        }

        public StringDisplay(Vector2 o, string s, MenuItem menu)
        {
            menuItem = menu;

            originCoord = o;
            message = s;

            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
            scale = 1f;
        }

        public StringDisplay(Vector2 o, string s,float sc, MenuItem menu)
        {
            menuItem = menu;

            originCoord = o;
            message = s;

            spriteFont = Program.getGame().Content.Load<SpriteFont>("Pericles");
            scale = sc;
        }


        public void setString(string s)
        {
            message = s;
        }

        public string getString()
        {
            return message;
        }

        protected override void updateItem()
        {
            
        }

        protected override void drawItem()
        {
            // Without a menu item no scale is passed, so the text is drawn unscaled.
            if(menuItem == null)
                drawItemText(spriteFont, message, originCoord);
            else
                menuItem.drawItemText(spriteFont, message, originCoord, scale);

        }
    }
}
