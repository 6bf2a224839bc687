using System.Collections.Generic;

namespace Mandate.State_Engine
{
    /// <summary>
    /// The stack of states; the one on top is the current screen.
    /// </summary>
    static class StateManager
    {
        private static Stack<State> stateStack = new Stack<State>();

        public static void addState(State state)
        {
            state.resetScene();
            stateStack.Push(state);
        }

        public static void removeState()
        {
            stateStack.Pop();
        }

        public static State getCurrentState()
        {
            return stateStack.Peek();
        }
    }
}
