/*
 * Button effect that pops the given WindowStack on click. It sets no parent button.
 */
using Mandate.Window_System;
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonPopWindowEffect : ButtonEffect
    {

        private WindowStack windowStack;
        public ButtonPopWindowEffect(WindowStack w)
        {
            windowStack = w;
        }

        public override void click()
        {
            windowStack.pop();
        }
    }
}
