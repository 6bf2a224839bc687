/*
 * Moves a faction's agent between living in a settlement and walking the map. On each world
 * update, the agent's role first replaces the agent's motivation. The role then decides an action
 * from the given motivation if one is set, or else from the agent's own, along with the mission
 * and home settlement. While the agent is on the map, movement and collisions run through the
 * inherited updateMovement. setOnMap registers or unregisters the agent with the PartitionManager
 * singleton. Reaching the destination settlement makes it the new home and takes the agent off the
 * map.
 */
using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Mandate.World_Movement;
using Mandate.Save_System;
using Mandate.World.Agent_Logic;
using Mandate.World.Value_Logic;

namespace Mandate.World
{
    /// <summary>
    /// A person of a faction: sovereign, general, prefect or minister. It lives in a settlement,
    /// and walks the map when its role sends it somewhere.
    /// </summary>
    class Agent : WorldObjectMovable
    {
        protected Faction homeFaction;
        protected Settlement homeSettlement;
        protected AgentRole agentRole;
        protected MotivationValue agentMotivation;
        protected MotivationValue givenMotivation;
        protected Mission mission;
        protected bool onMap;

        public Agent()
        {
            mission = new Mission();
            navigator = new Navigator();

            sprite = Game1.textureDictionary["Agent"];
            spriteSize = sprite.Bounds.Width;
        }

        public Agent(Faction faction, Settlement home, AgentRole role, MotivationValue motivation) : this()
        {
            homeFaction = faction;
            homeSettlement = home;
            // The agent starts at its home settlement's origin, so it appears there when first put
            // on the map.
            originCoord = home.getOrigin();
            agentMotivation = motivation;
            agentRole = role;
            // This runs last, so the role gets an agent whose faction, home and motivation are
            // already set.
            role.updateAgent(this);
        }

        public AgentRole getAgentRole()
        {
            return agentRole;
        }

        public MotivationValue getAgentMotivation()
        {
            return agentMotivation;
        }

        /// <summary>
        /// The motivation handed down the chain of command, which the agent acts on
        /// </summary>
        public void setGivenMotivation(MotivationValue motivation)
        {
            givenMotivation = motivation;
        }

        public Mission getMission()
        {
            return mission;
        }

        public Settlement getSettlement()
        {
            return homeSettlement;
        }

        /// <summary>
        /// Makes the settlement the agent's home and puts the agent among its agents
        /// </summary>
        public void setHomeSettlement(Settlement settlement)
        {
            homeSettlement = settlement;
            // removeHomeSettlement only clears this reference and leaves the settlement's agent
            // list untouched.
            settlement.addAgent(this);
        }

        public void removeHomeSettlement()
        {
            homeSettlement = null;
        }

        public Faction getFaction()
        {
            return homeFaction;
        }

        public void setFaction(Faction faction)
        {
            homeFaction = faction;
            // The role can be null here, as in an agent built with the parameterless constructor
            // before loadRole runs.
            if (agentRole != null)
                agentRole.updateFaction(faction);
        }

        public void setHomeFaction(Faction faction)
        {
            setFaction(faction);
        }

        public bool getOnMap()
        {
            return onMap;
        }

        /// <summary>
        /// Puts the agent on the map, where it moves and collides, or takes it off
        /// </summary>
        public void setOnMap(bool b)
        {
            // Setting the same state twice returns early, so an agent is never partitioned twice.
            if (onMap == b)
                return;
            onMap = b;

            PartitionManager manager = PartitionManager.getSingleton();
            if (onMap)
            {
                // The collision detector is built from the partitions the agent occupies at the
                // moment it is placed.
                manager.partitionObject(this);
                currentPartitions = manager.findPartition(this);
                collisionDetector = new CollisionDetector(currentPartitions);
            }
            else
                manager.removeObject(this);
        }

        public void loadMotivation(SaveLoader saveLoader, MotivationValue motivation)
        {
            agentMotivation = motivation;
        }

        public void loadRole(SaveLoader saveLoader, AgentRole role)
        {
            // Like the constructor, this hands the agent to its role.
            agentRole = role;
            role.updateAgent(this);
        }

        public void loadMission(SaveLoader saveLoader, Mission m)
        {
            mission = m;
        }

        public override void updateWorldObject(TimeUnit timeDifference)
        {
            // The updated motivation is stored before the decision, so the role decides on this
            // update's value.
            agentMotivation = agentRole.updateMotivation(agentMotivation, timeDifference);

            // A given motivation overrides the agent's own until setGivenMotivation(null) is
            // called.
            if (givenMotivation != null)
                agentRole.decideAction(givenMotivation, mission, homeSettlement);
            else
                agentRole.decideAction(agentMotivation, mission, homeSettlement);

            if (onMap)
                updateMovement(timeDifference);
        }

        public override void drawWorldObject(WorldMapItem window)
        {
            if (!onMap)
                return;

            // For example, originCoord (10,4) with homeOrigin (0,0) at scale 2 draws at (20,8).
            Vector2 drawCoord = (originCoord + homeOrigin) * scale;
            window.drawItemSprite(sprite, drawCoord, scale, Color.White);
        }

        /// <summary>
        /// Reaching the settlement it walks to makes it the agent's home
        /// </summary>
        protected override void handleCollision(WorldObject collider, TimeUnit timeDifference)
        {
            Settlement settlement = collider as Settlement;
            if (settlement == null)
                return;

            // Either match counts, so a route set by either setDestination overload ends here.
            if (settlement == getDestination() || settlement.getTileCoord() == getDestinationCoord())
            {
                setHomeSettlement(settlement);
                // Once the agent is in no partition, updateMovement stops handling the remaining
                // collisions and returns without stepping.
                setOnMap(false);
            }
        }
    }
}
