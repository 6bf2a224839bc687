/*
 * Button effect that calls StateManager.removeState on click, with no state of its own.
 */
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonPopStateEffect : ButtonEffect
    {

        public ButtonPopStateEffect() { }

        public override void click()
        {
            StateManager.removeState();
        }
    }
}
