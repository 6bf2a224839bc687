/*
 * Button effect that, on click, hands its stored State to StateManager.addState. changeState
 * replaces which state later clicks will add.
 */
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonAddStateEffect : ButtonEffect
    {
        private State buttonState;

        public ButtonAddStateEffect(State state, MenuButton p)
        {
            parentButton = p;
            buttonState = state;
        }

        public void changeState(State newState)
        {
            buttonState = newState;
        }

        public override void click()
        {
            StateManager.addState(buttonState);
        }
    }
}
