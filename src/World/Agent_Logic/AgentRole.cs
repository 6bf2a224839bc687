using Mandate.World.Value_Logic;
using Microsoft.Xna.Framework;

namespace Mandate.World.Agent_Logic
{
    /// <summary>
    /// Profession logic controller that defines default methodolgical responses for choosing activities
    /// </summary>
    abstract class AgentRole
    {
        #region Data

        /// <summary>
        /// Set by each subclass constructor; it stays null in the base.
        /// </summary>
        protected string roleName;

        /// <summary>
        /// The agent role that this logic is associated with
        /// </summary>
        protected Agent childAgent;

        #endregion

        #region Constructor (do not use)

        protected AgentRole()
        { }

        #endregion

        #region Member Modifiers

        /// <summary>
        /// Does nothing by default; only roles that react to a faction change override it.
        /// </summary>
        public virtual void updateFaction(Faction f)
        {
        }

        /// <summary>
        /// Updates the child associated with this role
        /// </summary>
        /// <param name="child"></param>
        public void updateAgent(Agent child)
        {
            // Stored so the role can refer back to the agent it drives.
            childAgent = child;
        }

        #endregion

        #region Logic Methods

        /// <summary>
        /// Updates the motivation according to the different internal and external conditions of the world
        /// </summary>
        /// <param name="motivation"></param>
        public abstract MotivationValue updateMotivation(MotivationValue motivation, 
                                                         TimeUnit timeDifference);

        public abstract void decideAction(MotivationValue motivation, Mission mission, Settlement home);

        #endregion
    }

    /// <summary>
    /// Role named "Scholar" that leaves motivation unchanged and takes no action.
    /// </summary>
    class ScholarRole : AgentRole
    {
        #region Constructor

        public ScholarRole()
        {
            roleName = "Scholar";
        }

        #endregion

        #region Logic Methods

        public override MotivationValue updateMotivation(MotivationValue motivation, TimeUnit timeDifference)
        {
            // Returns the same value it was given, so elapsed time has no effect on a scholar's
            // motivation.
            return motivation;
        }

        public override void decideAction(MotivationValue motivation, Mission mission, Settlement home)
        {
        }

        #endregion
    }
}
