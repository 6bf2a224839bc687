using System;
using Microsoft.Xna.Framework;
using Mandate.World;
using Mandate.World.Agent_Logic;
using Mandate.World.Value_Logic;

namespace Mandate.Single_Player
{
    /// <summary>
    /// The player's character, named "Faction-Role-N". It takes the place of an agent of its
    /// role in its faction, and no AI decides for it.
    /// </summary>
    class PlayerAgent : Agent
    {
        public PlayerAgent(string faction, string role, Vector2 origin, Settlement home) : base()
        {
            // The faction is looked up before the role is built, because the Sovereign and General
            // roles take it in their constructors.
            homeFaction = FactionManager.getSingleton().getFaction(faction);
            homeSettlement = home;
            originCoord = origin;
            agentMotivation = new MotivationValue(new Random());

            // Any role string other than "Sovereign", "General" or "Prefect" gets a MinisterRole,
            // including an empty or misspelled one.
            if (role == "Sovereign")
                agentRole = new SovereignRole(homeFaction);
            else if (role == "General")
                agentRole = new GeneralRole(homeFaction);
            else if (role == "Prefect")
                agentRole = new PrefectRole();
            else
                agentRole = new MinisterRole();

            // This must run after agentRole is assigned; the role then applies itself to this
            // agent.
            agentRole.updateAgent(this);
        }

        /// <summary>
        /// The player makes its own decisions: only its motivation follows the world
        /// </summary>
        public override void updateWorldObject(TimeUnit timeDifference)
        {
            // Only the role moves motivation with elapsed time; no other agent state changes here.
            agentMotivation = agentRole.updateMotivation(agentMotivation, timeDifference);
        }
    }
}
