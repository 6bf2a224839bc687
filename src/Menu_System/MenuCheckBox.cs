/*
 * A check box is a menu button whose look and per-frame behaviour come from a MenuCheckBoxState
 * instead of a button state. The state supplies the texture suffix appended to the sprite name,
 * updateItem hands the box to that state while it is active, and setMenuBoxState swaps the state
 * and reloads the texture. Drawing, hit boundaries and click effects are inherited from
 * MenuButton.
 */
using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Microsoft.Xna.Framework.Graphics;

namespace Mandate.Menu_System
{
    class MenuCheckBox : MenuButton
    {
        #region Attributes

        /// <summary>
        /// The state of the current box
        /// </summary>
        private MenuCheckBoxState boxState;

        #endregion

        #region Constructor

        /// <summary>
        /// Chains to the protected base constructor, which loads the font and creates the effect
        /// list; the inherited menuButtonState is left unset.
        /// </summary>
        public MenuCheckBox(string sprite, string text, Vector2 coord, float scale) : base()
        {
            buttonSprite = sprite;

            boxState = new UnclickedBoxState();

            texture = Game1.textureDictionary[buttonSprite + boxState.getStateTexture()];

            buttonText = text;

            buttonCoord = coord;

            fontScale = scale;
        }

        /// <summary>
        /// With no explicit chain this also runs the parameterless base constructor, so the font
        /// and effect list are set here too.
        /// </summary>
        public MenuCheckBox(string sprite, string text, Vector2 coord, float scale, MenuItem menu)
        {
            buttonSprite = sprite;

            boxState = new UnclickedBoxState();

            texture = Game1.textureDictionary[buttonSprite + boxState.getStateTexture()];

            buttonText = text;

            buttonCoord = coord;

            menuItem = menu;

            fontScale = scale;
        }

        #endregion

        // Logic Related Operations

        #region Logic Related Operations

        protected override void updateItem()
        {
            if( isActive )
                boxState.updateButtonState(this);
        }

        #endregion

        // Information Retrieval

        #region Information Retrieval

        public MenuCheckBoxState getMenuBoxState()
        {
            return boxState;
        }

        public void setMenuBoxState(MenuCheckBoxState b)
        {
            boxState = b;

            // Loads through the content manager, while the constructors look up
            // Game1.textureDictionary; both key on sprite name plus state suffix.
            texture = Program.getGame().Content.Load<Texture2D>(buttonSprite + boxState.getStateTexture());
        }

        #endregion
    }
}
