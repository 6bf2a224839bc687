/*
 * Button effect that pushes one fixed Window onto the given WindowStack on each click. The same
 * window instance is pushed every time.
 */
using Mandate.Window_System;
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonPushWindowEffect : ButtonEffect
    {

        private WindowStack windowStack;
        private Window window;
        public ButtonPushWindowEffect(WindowStack wS, Window w)
        {
            windowStack = wS;
            window = w;
        }

        public override void click()
        {
            windowStack.push(window);
        }
    }
}
