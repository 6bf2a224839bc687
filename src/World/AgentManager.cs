using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Mandate.World.Agent_Logic;
using Mandate.World.Value_Logic;
using Mandate.Save_System;
using Mandate.Single_Player;

namespace Mandate.World {
    /// <summary>
    /// Holds every agent in one shared instance. The first argument-taking getSingleton call
    /// decides which constructor builds it, and later calls ignore their arguments.
    /// </summary>
    class AgentManager : WorldObject {
        private List<Agent> agentList;
        private static AgentManager singleton;

        /// <summary>
        /// After this, the next argument-taking getSingleton call builds a fresh manager.
        /// </summary>
        public static void eraseSingleton() {
            singleton = null;
        }

        public static AgentManager getSingleton(FactionManager factionManager, PlayerAgent player) {
            if (singleton == null)
                singleton = new AgentManager(factionManager, player);
            return singleton;
        }

        // When leading from a saved game.
        public static AgentManager getSingleton(SaveLoader saveLoader) {
            if (singleton == null)
                    singleton = new AgentManager(saveLoader);
            return singleton;
        }

        /// <summary>
        /// Throws if no manager has been built yet.
        /// </summary>
        public static AgentManager getSingleton() {
            if (singleton == null)
            {
                throw new Exception("You really have no idea what you're doing with the AgentManager, huh?");
            }
            return singleton;
        }

        // The constructor which uses a saveLoader.
        private AgentManager(SaveLoader saveLoader) {
            agentList = new List<Agent>();
        }

        /// <summary>
        /// Each faction gets one sovereign and one general, plus one prefect and five ministers per
        /// settlement. For example, 3 factions with 4 settlements each give 3*(2+4*6) = 78 agents.
        /// The player takes the place of one slot in its own faction, chosen by its role.
        /// </summary>
        private AgentManager(FactionManager factionManager, PlayerAgent player) {
            agentList = new List<Agent>();

            // Get a random.
            Random randomizer = new Random();

            bool needToMakePlayerAgent = false;

            // Define a roster of agents.
            for (int i = 0; i < factionManager.getFactionCount(); i++) {
                // Get the faction.
                Faction currentFaction = factionManager.getFactionAtIndex(i);
                // Recomputed for each faction, so the player only takes a slot in its own faction.
                needToMakePlayerAgent = currentFaction == player.getFaction();

                // Get the first settlement in his faction.
                Settlement capitolCity = currentFaction.getSettlementList().ElementAt(0);

                // Create the Sovereign.
                if (player.getAgentRole() is SovereignRole && needToMakePlayerAgent) {
                    currentFaction.addSovereign(player);
                    this.agentList.Add(player);
                    player.setHomeSettlement(capitolCity);
                }

                else {
                    AgentRole sovereignRole = new SovereignRole(currentFaction);
                    Agent sovereign = new Agent(currentFaction, capitolCity, sovereignRole, new MotivationValue(randomizer));
                    currentFaction.addSovereign(sovereign);
                    this.agentList.Add(sovereign);
                    sovereign.setHomeSettlement(capitolCity);
                }

                // Create the general.
                if (player.getAgentRole() is GeneralRole && needToMakePlayerAgent) { 
                    this.agentList.Add(player);
                    player.setHomeSettlement(capitolCity);
                }

                else {
                    AgentRole generalRole = new GeneralRole(currentFaction);
                    Agent general = new Agent(currentFaction, capitolCity, generalRole, new MotivationValue(randomizer));
                    this.agentList.Add(general);
                    general.setHomeSettlement(capitolCity);
                }

                // Assign each settlement a prefect and ministers.
                for (int j = 0; j < currentFaction.getSettlementList().Count; j++) {
                    Settlement currentSettlement = currentFaction.getSettlementList().ElementAt(j);

                    // Create the Prefect for settlement.
                    if (j == 0 && needToMakePlayerAgent && player.getAgentRole() is PrefectRole) {
                        this.agentList.Add(player);
                        player.setHomeSettlement(currentSettlement);
                    }

                    else {
                        AgentRole prefectRole = new PrefectRole();
                        Agent prefect = new Agent(currentFaction, currentSettlement, prefectRole, new MotivationValue(randomizer));
                        this.agentList.Add(prefect);
                        prefect.setHomeSettlement(currentSettlement);
                    }

                    for (int k = 0; k < 5; k++) {
                        // A player minister takes the first slot of the first settlement. Clearing
                        // the flag stops later settlements from adding the player again.
                        if (k == 0 && needToMakePlayerAgent && player.getAgentRole() is MinisterRole) {
                            this.agentList.Add(player);
                            player.setHomeSettlement(currentSettlement);
                            needToMakePlayerAgent = false;
                        }

                        else {
                            AgentRole ministerRole = new MinisterRole();
                            Agent minister = new Agent(currentFaction, currentSettlement, ministerRole, new MotivationValue(randomizer));
                            this.agentList.Add(minister);
                            minister.setHomeSettlement(currentSettlement);
                        }
                    }
                }
            }
        }

        // Get the agent list.
        public List<Agent> getAgentList() {
            return agentList;
        }

        // Remove an agent.
        public void removeAgent(Agent a) {
            if (agentList.Contains(a))
                agentList.Remove(a);
        }

        // Draw the agents.
        public override void drawWorldObject (WorldMapItem window) {
            for (int i = 0; i < agentList.Count; i++) {
                // Position and scale are pushed down just before each agent draws, so agents
                // follow the manager's placement.
                agentList.ElementAt(i).setHomeOrigin(homeOrigin + originCoord);
                agentList.ElementAt(i).setScale(scale);
                agentList.ElementAt(i).drawWorldObject(window);
            }
        }

        // Update the agents.
        public override void updateWorldObject(TimeUnit timeDifference) {
            for (int i = 0; i < agentList.Count; i++) {
                agentList.ElementAt(i).updateWorldObject(timeDifference);
            }
        }
    }
}
