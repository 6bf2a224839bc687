using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Mandate.Menu_System
{
    //a separate chunk of the MenuButton that handles the controlling of its visual texture
    //  and responses to player input via mouse
    abstract class MenuButtonState
    {
        protected string stateTexture;

        //method that handles changing the button state in the MenuButton
        //  also accepts a parameter of its own class to facilitate state-specific changes
        public virtual void updateButtonState(MenuButton b) { }

        public string getStateTexture()
        {
            return stateTexture;
        }
    }

    class NormalButtonState : MenuButtonState
    {
        public NormalButtonState()
        {
            //blank stateTexture means that the Button's current texture will be used
            stateTexture = "";
        }

        //detects MouseOver the button and changes it
        public override void updateButtonState(MenuButton b)
        {
            MouseState mouseState = Mouse.GetState();

            // A held button is ignored, so a press that starts off the button and is dragged onto
            // it never reaches hover and cannot trigger a click.
            if (mouseState.LeftButton == ButtonState.Pressed)
                return;

            // A 1x1 rectangle at the cursor, so Contains tests whether the pointer's pixel lies
            // inside the button bounds.
            Rectangle mouseRect = new Rectangle(mouseState.X, mouseState.Y, 1, 1);

            if (b.getButtonBoundaries().Contains(mouseRect))
                b.setMenuButtonState(new MouseOverButtonState());
        }
    }

    class MouseOverButtonState : MenuButtonState
    {
        public MouseOverButtonState()
        {
            stateTexture = "Hover";
        }

        /// <summary>
        /// From hover, pressing inside the bounds only moves to ClickButtonState; the click itself
        /// waits for the release.
        /// </summary>
        public override void updateButtonState(MenuButton b)
        {
            MouseState mouseState = Mouse.GetState();

            Rectangle mouseRect = new Rectangle(mouseState.X, mouseState.Y, 1, 1);
            //get the rectangular area of the button functioning as its hitbox
            Rectangle r = b.getButtonBoundaries();

            //if not on theGuiButton (or its corresponding texture), return to the NormalGuiButtonState
            if (!r.Contains(mouseRect))
                b.setMenuButtonState(new NormalButtonState());
            //if on the GuiButton and LeftClick is detected, go to the ClickGuiButtonState
            else if (r.Contains(mouseRect) && mouseState.LeftButton == ButtonState.Pressed)
                b.setMenuButtonState(new ClickButtonState());
        }
    }

    class ClickButtonState : MenuButtonState
    {
        public ClickButtonState()
        {
            stateTexture = "Click";
        }

        public override void updateButtonState(MenuButton b)
        {
            MouseState mouseState = Mouse.GetState();

            // Moving off the button while still pressed drops back to Normal without calling
            // click, cancelling the press.
            Rectangle mouseRect = new Rectangle(mouseState.X, mouseState.Y, 1, 1);
            //get the rectangular area of the button functioning as its hitbox
            Rectangle r = b.getButtonBoundaries();

            //if not on the GuiButton (or its corresponding texture), return to the NormalGuiButtonState
            if (!r.Contains(mouseRect))
                b.setMenuButtonState(new NormalButtonState());
            //if on the GuiButton and LeftClick is not detected, go back to the normal state and call the click method
            if (r.Contains(mouseRect) && mouseState.LeftButton == ButtonState.Released)
            {
                // The state is reset before click runs, so the button is already Normal during the
                // click's effect, and one press-release inside the bounds fires exactly one click.
                b.setMenuButtonState(new NormalButtonState());
                b.click();
            }
        }
    }
}
