using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Mandate.Menu_System
{
    // Abstract class for various states of a menu checkbox
    abstract class MenuCheckBoxState : MenuButtonState
    {

        // Used to update the button's visual state and perform actions as needed.
        public abstract void updateButtonState(MenuCheckBox b);
    }

    /// <summary>
    /// State where the mouse doesn't hover over the checkbox,
    /// and currently unchecked physically and functionally.
    /// </summary>
    class UnclickedBoxState : MenuCheckBoxState
    {

        public UnclickedBoxState()
        {
            this.stateTexture = "";
        }

        /// <summary>
        /// Unchecked cycle: Unclicked, then UnclickedHover, then ClickBox, then ClickedBox on
        /// release. The checked cycle mirrors it through ClickedHover and ClickedClick back to
        /// Unclicked.
        /// </summary>
        public override void updateButtonState(MenuCheckBox b)
        {
            MouseState mouseState = Mouse.GetState();

            // A press that began outside the checkbox is ignored.
            if (mouseState.LeftButton == ButtonState.Pressed)
            {
            }

                // Otherwise check whether the mouse is on the checkbox.
            else
            {
                // Gets the mouse position.
                Rectangle mouseCheckSpace = new Rectangle(mouseState.X, mouseState.Y, 1, 1);

                // if collision detected, hover it.
                if (b.getButtonBoundaries().Contains(mouseCheckSpace))
                {
                    b.setMenuBoxState(new UnclickedHoverState());
                }
            }
        }
    }

    /// <summary>
    /// The state of a checkbox where the mouse hovers over it, and currently unchecked
    /// both physically and functionally.
    /// </summary>
    class UnclickedHoverState : MenuCheckBoxState
    {
        public UnclickedHoverState()
        {
            this.stateTexture = "Hover";
        }

        /// <summary>
        /// Each state reads the mouse itself on every update. Leaving the box is tested before
        /// pressing, so a press made outside never reaches ClickBoxState.
        /// </summary>
        public override void updateButtonState(MenuCheckBox b)
        {
            MouseState mouseState = Mouse.GetState();

            // Gets the mouse position.
            Rectangle mouseCheckSpace = new Rectangle(mouseState.X, mouseState.Y, 1, 1);
            Rectangle buttonCheck = b.getButtonBoundaries();
            // check for collision between mouse and button.
            if (!buttonCheck.Contains(mouseCheckSpace))
            {
                // If mouse no longer present, return to normal state
                b.setMenuBoxState(new UnclickedBoxState());
            }
                // Detect mouse input while hovered and no hold-over.
            else if (buttonCheck.Contains(mouseCheckSpace) && mouseState.LeftButton == ButtonState.Pressed)
            {
                // Pressing over the box only arms the click. The check and the effects happen on
                // release in ClickBoxState.
                b.setMenuBoxState(new ClickBoxState());
            }
        }
    }

    /// <summary>
    /// The state of the checkbox where the mouse is hovered over it and clicked,
    /// setting the checkbox on physically and functionally.
    /// </summary>
    class ClickBoxState : MenuCheckBoxState
    {
        public ClickBoxState()
        {
            // Loads texture
            this.stateTexture = "Click";
        }

        public override void updateButtonState(MenuCheckBox b)
        {
            MouseState mouseState = Mouse.GetState();

            // Gets your mouse position
            Rectangle mouseCheckSpace = new Rectangle(mouseState.X, mouseState.Y, 1, 1);
            Rectangle buttonCheck = b.getButtonBoundaries();
            // Detect that the mouse is no longer clicked, and that it still hovers
            if (!buttonCheck.Contains(mouseCheckSpace))
            {
                // Dragging off the box while holding cancels the click: the box returns to
                // unchecked and no effect runs.
                b.setMenuBoxState(new UnclickedBoxState());
            }
            // This is not chained with else. Both conditions need opposite answers from Contains,
            // so at most one of them fires.
            if (buttonCheck.Contains(mouseCheckSpace) && mouseState.LeftButton == ButtonState.Released)
            {
                // The new state is set before click(), so the effects run with this box already
                // checked.
                b.setMenuBoxState(new ClickedBoxState());
                b.click();  // Activates the button effect
            }
        }
    }

    /// <summary>
    /// State of the checkbox where the mouse is no longer hovering, with the checkbox
    /// checked both physically and functionally.
    /// </summary>
    class ClickedBoxState : MenuCheckBoxState
    {
        public ClickedBoxState()
        {
            // Loads new texture
            this.stateTexture = "Clicked";
        }

        public override void updateButtonState(MenuCheckBox b)
        {
            MouseState mouseState = Mouse.GetState();

            // A press that began outside the checkbox is ignored.
            if (mouseState.LeftButton == ButtonState.Pressed)
            {

            }

            // Otherwise check whether the mouse is on the checkbox.
            else
            {
                // Gets the mouse position.
                Rectangle mouseCheckSpace = new Rectangle(mouseState.X, mouseState.Y, 1, 1);

                // if collision detected, hover it.
                if (b.getButtonBoundaries().Contains(mouseCheckSpace))
                {
                    b.setMenuBoxState(new ClickedHoverState());
                }
            }
        }
    }

    /// <summary>
    /// State of the checkbox where the mouse hovers it, with the checkbox checked both
    /// physically and functionally.
    /// </summary>
    class ClickedHoverState : MenuCheckBoxState
    {
        public ClickedHoverState()
        {
            this.stateTexture = "ClickedHover";
        }

        public override void updateButtonState(MenuCheckBox b)
        {
            MouseState mouseState = Mouse.GetState();

            // Gets the mouse position.
            Rectangle mouseCheckSpace = new Rectangle(mouseState.X, mouseState.Y, 1, 1);
            Rectangle buttonCheck = b.getButtonBoundaries();
            // check for collision between mouse and button.
            if (!buttonCheck.Contains(mouseCheckSpace))
            {
                // If mouse no longer present, return to normal state
                b.setMenuBoxState(new ClickedBoxState());
            }
                // Detect mouse input while hovered and no hold-over.
            else if (buttonCheck.Contains(mouseCheckSpace) && mouseState.LeftButton == ButtonState.Pressed)
            {
                // Pressing a checked box arms an uncheck, which completes on release in
                // ClickedClickState.
                b.setMenuBoxState(new ClickedClickState());
            }
        }
    }

    /// <summary>
    /// The state of the checkbox where it is hovered and clicked, being both clicked and checked
    /// physically and functionally.
    /// </summary>
    class ClickedClickState : MenuCheckBoxState
    {
        public ClickedClickState()
        {
            // Loads texture
            this.stateTexture = "ClickedClick";
        }

        public override void updateButtonState(MenuCheckBox b)
        {
            MouseState mouseState = Mouse.GetState();

            // Gets your mouse position
            Rectangle mouseCheckSpace = new Rectangle(mouseState.X, mouseState.Y, 1, 1);
            Rectangle buttonCheck = b.getButtonBoundaries();
            // Detect that the mouse is no longer clicked, and that it still hovers
            if (!buttonCheck.Contains(mouseCheckSpace))
            {
                // Dragging off while holding keeps the box checked and runs no effect.
                b.setMenuBoxState(new ClickedBoxState());
            }
            if (buttonCheck.Contains(mouseCheckSpace) && mouseState.LeftButton == ButtonState.Released)
            {
                // Release over the box unchecks it and runs the same effects as checking, so a
                // box's effects fire on both transitions.
                b.setMenuBoxState(new UnclickedBoxState());
                b.click();  // Activates the button effect
            }
        }
    }
}
