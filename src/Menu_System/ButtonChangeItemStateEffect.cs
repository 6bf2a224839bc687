/*
 * A click effect that forces one menu button or one checkbox into a preset state. Each constructor
 * fills a single target and state pair, and click applies whichever target was set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Mandate.Menu_System
{
    class ButtonChangeItemStateEffect : ButtonEffect
    {
        private MenuButton button;
        private MenuCheckBox box;
        private MenuButtonState newState;
        private MenuCheckBoxState newBoxState;
        public ButtonChangeItemStateEffect(MenuButton b, MenuButtonState s)
        {
            this.button = b;
            this.newState = s;
        }

        public ButtonChangeItemStateEffect(MenuCheckBox b, MenuCheckBoxState s)
        {
            this.box = b;
            this.newBoxState = s;
        }

        public override void click()
        {
            // Either constructor leaves the other target null, so only one branch runs. The same
            // state instance given at construction is applied on every click.
            if (button != null)
                button.setMenuButtonState(newState);
            if (box != null)
                box.setMenuBoxState(newBoxState);
        }
    }
}
