using Mandate.State_Engine;
using Mandate.State_Engine.States;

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
