using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.Window_System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Mandate.Menu_System
{
    /// <summary>
    /// A framed button with optional text. Clicking runs every added effect in the order added. The
    /// hit area is measured on the first draw.
    /// </summary>
    class MenuButton : WindowItem
    {
        // Attributes

        #region Attributes

        /// <summary>
        /// The name of the button's art golder on Content directory OR the texture for a buttons.
        /// </summary>
        protected string buttonSprite;

        /// <summary>
        /// If it is a text button, it displays its text.
        /// </summary>
        protected string buttonText;

        /// <summary>
        /// The origin coordinate of the button that will be randered from
        /// </summary>
        protected Vector2 buttonCoord;

        /// <summary>
        /// If the button contains text, the font used will be stored here.
        /// </summary>
        protected SpriteFont buttonFont;

        /// <summary>
        /// A List containing all the effects that determine the functioning of this particular button.
        /// </summary>
        protected List<ButtonEffect> buttonEffects;

        /// <summary>
        /// The Rectangular Boundaries of the button, used in hit detection.
        /// </summary>
        protected Rectangle buttonBorders;

        /// <summary>
        /// A member variable of abstract class type that denotes the display and dynamic functionality of the button.
        /// </summary>
        protected MenuButtonState menuButtonState;

        protected Texture2D texture;

        protected float fontScale;

        /// <summary>
        /// The menu that the button is being held in.
        /// </summary>
        protected MenuItem menuItem;

        #endregion

        // Constructors

        #region Constructors

        protected MenuButton()
        {
            // Leaves sprite, text, state and texture unset. A subclass must set them before
            // drawing or updating, because both read them.
            buttonFont = Program.getGame().Content.Load<SpriteFont>("Pericles");

            buttonEffects = new List<ButtonEffect>();
        }

        public MenuButton(string sprite, string text, Vector2 coord, float scale)
        {
            buttonSprite = sprite;

            buttonText = text;

            buttonCoord = coord;

            buttonEffects = new List<ButtonEffect>();

            buttonFont = Program.getGame().Content.Load<SpriteFont>("Pericles");

            menuButtonState = new NormalButtonState();

            // The lookup key is the sprite name followed by the state's texture suffix.
            texture = Game1.textureDictionary[buttonSprite + menuButtonState.getStateTexture()];

            fontScale = scale;
        }

        public MenuButton(string sprite, string text, Vector2 coord, float scale, MenuItem menu)
        {
            buttonSprite = sprite;

            buttonText = text;

            buttonCoord = coord;

            buttonEffects = new List<ButtonEffect>();

            buttonFont = Program.getGame().Content.Load<SpriteFont>("Pericles");

            menuButtonState = new NormalButtonState();

            // With a menu given, drawing and hit bounds go through that menu instead of this
            // item's own window.
            menuItem = menu;

            texture = Game1.textureDictionary[buttonSprite + menuButtonState.getStateTexture()];

            fontScale = scale;
        }

        #endregion

        // Information retrieval

        #region Information Retrival

        public string getButtonText()
        {
            return buttonText;
        }

        /// <summary>
        /// Directly alters the button's text member to newText
        /// </summary>
        /// <param name="newText"></param>
        public void setButtonText(string newText)
        {
            buttonText = newText;
        }

        public string getButtonSprite()
        {
            return buttonSprite;
        }

        public Vector2 getButtonLocation()
        {
            return buttonCoord;
        }

        public void setButtonLocation(Vector2 coord)
        {
            buttonCoord = coord;
            // Clearing the borders makes the next draw re-measure the hit area at the new
            // position.
            buttonBorders = Rectangle.Empty;
        }

        public SpriteFont getButtonFont()
        {
            return buttonFont;
        }

        public Rectangle getButtonBoundaries()
        {
            // buttonBorders is relative to the owning span. Before the first draw it is empty, so
            // this returns a zero-size rectangle at the span origin.
            if (menuItem == null)
                return new Rectangle(buttonBorders.X + getWindowSpan().X, buttonBorders.Y + getWindowSpan().Y, buttonBorders.Width, buttonBorders.Height);
            else
                return new Rectangle(
                            buttonBorders.X + menuItem.getWindowSpan().X,
                            buttonBorders.Y + menuItem.getWindowSpan().Y,
                            buttonBorders.Width,
                            buttonBorders.Height);
        }

        public void addButtonEffect(ButtonEffect effect)
        {
            buttonEffects.Add(effect);
        }

        public void addButtonEffects(ButtonEffect[] effects)
        {
            for (int i = 0; i < effects.Count(); i++)
            {
                buttonEffects.Add(effects[i]);
            }
        }

        #endregion

        // Activation properties

        #region Activation Properties

        public MenuButtonState getMenuButtonState()
        {
            return menuButtonState;
        }

        public void setMenuButtonState(MenuButtonState b)
        {
            menuButtonState = b;

            // Unlike the constructors, this loads the texture through the content manager on every
            // state change.
            texture = Program.getGame().Content.Load<Texture2D>(buttonSprite + menuButtonState.getStateTexture());
        }

        #endregion

        // Logic Related Operations

        #region Logic Related Operations

        protected override void drawItem()
        {
            Vector2 localCoord = buttonCoord;

            // One 16x16 cell of a 3x3 grid in the texture: corners, edges and centre.
            Rectangle mask = new Rectangle(0, 0, 16, 16);

            // The frame starts 5 px up and left of the text origin so that it surrounds the text.
            Vector2 spriteCoord = new Vector2(localCoord.X - 5, localCoord.Y - 5);

            Vector2 scale = new Vector2(1.0f, 1.0f);

            int bufferX = (int)spriteCoord.X;

            int bufferY = (int)spriteCoord.Y;

            int boxX = 0;

            int boxY = 0;

            // i reflects the height index of the rendering
            for (int i = 0; i < 3; i++)
            {
                mask.X = 0;

                spriteCoord.X = localCoord.X - 5;

                // The y scale of the current y index, as well as the region of the texture
                // being ranged is determined
                if (i == 1)
                    scale.Y = (buttonFont.MeasureString(buttonText).Y - 22) * fontScale / 16;
                else
                    scale.Y = 1;

                if (scale.Y < 0)
                    scale.Y = 0;

                // l reflects the width index of the rendering
                for (int l = 0; l < 3; l++)
                {
                    // The x scale of the current x index, as well as the region of the texture
                    // being ranged is determined
                    if (l == 1)
                        scale.X = (buttonFont.MeasureString(buttonText).X - 22) * fontScale / 16;
                    else
                        scale.X = 1;

                    if (scale.X < 0)
                        scale.X = 0;

                    // Draw Execution
                    if (menuItem == null)
                        drawItemSprite(texture, spriteCoord, scale, Color.White, mask);
                    else
                        menuItem.drawItemSprite(texture, spriteCoord, scale, Color.White, mask);

                    // Step to the next source cell and move right by the width just drawn.
                    mask.X = mask.X + 16;

                    spriteCoord.X = spriteCoord.X + scale.X * 16;

                    // After the third column the cursor has crossed the whole frame, so the
                    // distance gives the width. The 60 px example gives 16+38+16 = 70.
                    if (l == 2 && buttonBorders == Rectangle.Empty)
                        boxX = (int)(spriteCoord.X - bufferX); 
                }

                mask.Y = mask.Y + 16;

                spriteCoord.Y = spriteCoord.Y + scale.Y * 16;

                // After the third row the same method gives the total height.
                if( i == 2 && buttonBorders == Rectangle.Empty)
                    boxY = (int)(spriteCoord.Y - bufferY); 
            }

            // Initialize dimensions of this buttone
            if( buttonBorders == Rectangle.Empty )
                buttonBorders = new Rectangle(bufferX, bufferY, boxX, boxY);

            // While in ClickButtonState the text drops 2 px; the frame does not move.
            if (menuButtonState is ClickButtonState)
                localCoord.Y = localCoord.Y + 2;

            // With empty text the frame is still drawn, at its minimum 32x32, and only the text is
            // skipped.
            if (buttonText.Length == 0)
                return;

            if (menuItem == null)
                drawItemText(buttonFont, buttonText, localCoord, fontScale);
            else
                menuItem.drawItemText(buttonFont, buttonText, localCoord, fontScale);
        }

        protected override void updateItem()
        {
            // Inactive buttons keep their current state; only active ones let the state object
            // inspect and change the button.
            if( isActive )
                menuButtonState.updateButtonState(this);
        }

        #endregion

        // Actions

        #region Actions

        public void click()
        {
            // Effects run in insertion order, so an effect may rely on the ones added before it
            // having run.
            for (int i = 0; i < buttonEffects.Count; i++ )
            {
                buttonEffects.ElementAt(i).click();
            }
        }

        #endregion
    }
}
