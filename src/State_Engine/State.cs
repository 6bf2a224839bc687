using Microsoft.Xna.Framework;

namespace Mandate.State_Engine
{
    /// <summary>
    /// A screen of the game. Game1 builds the current state's scene once (LoadContent, createScene),
    /// then updates and draws it every frame.
    /// </summary>
    abstract class State
    {
        protected string stateName;

        private bool sceneStatus = false;

        public abstract void LoadContent();

        public abstract void UnloadContent();

        public abstract void createScene();

        public abstract void Update(GameTime gameTime);

        public abstract void Draw(GameTime gameTime);

        /// <summary>
        /// Whether the scene of this state has been built
        /// </summary>
        public bool getSceneStatus()
        {
            return sceneStatus;
        }

        public void sceneWasDrawn()
        {
            sceneStatus = true;
        }

        /// <summary>
        /// Has the scene built anew the next time the state is current
        /// </summary>
        public void resetScene()
        {
            sceneStatus = false;
        }
    }
}
