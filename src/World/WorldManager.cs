using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Mandate.Window_System;
using Mandate.Display_System;
using Mandate.Map_Creation;
using Mandate.Single_Player;
using Mandate.Save_System;
using Mandate.World.Settlement_Logic;

namespace Mandate.World
{
    /// <summary>
    /// Owns every world object in WorldList. Update and draw walk that list in order, so insertion
    /// order is processing order.
    /// </summary>
    class WorldManager : WorldObject
    {
        private List<WorldObject> WorldList;
        /// <summary>
        /// Static: every new WorldManager replaces this list for all instances.
        /// </summary>
        private static List<Partition> partitionList;
        private TileMap worldMap;
        private Clock worldClock;
        private TimeUnit timeOfLastClockUpdate;
        private SettlementManager settlementManager;
        private AgentManager agentManager;
        private PlayerAgent playerAgent;
        private ArmyManager armyManager;
        private FactionManager factionManager;
        private PartitionManager partitionManager;
        private TileOverlay tileOverlay;
        
        public WorldManager(string factionRole)
        {
            // Side length in tiles of the square map.
            int mapSize = 70;
            this.worldClock = new Clock(35);

            WorldList = new List<WorldObject>();
            WorldManager.partitionList = new List<Partition>();
            factionManager = FactionManager.getSingleton();
            
            this.worldMap = new TileMap(mapSize);
            settlementManager = new SettlementManager(worldMap, factionManager);
            
            // Create Player
            string[] statements = factionRole.Split('-');
            // factionRole must contain a '-', or statements[1] throws. The named faction must own
            // at least one settlement, or ElementAt(0) throws.
            Settlement startingSettlement = factionManager.getFaction(statements[0]).getSettlementList().ElementAt(0);
            this.playerAgent = new PlayerAgent(statements[0], statements[1], startingSettlement.getOrigin(), startingSettlement);
            
            agentManager = AgentManager.getSingleton(factionManager, playerAgent);
            tileOverlay = new TileOverlay(this);

            this.scale = 1f;
            
            // Map first, player last: each later entry is updated and drawn after the earlier
            // ones.
            WorldList.Add(worldMap);
            WorldList.Add(tileOverlay);
            WorldList.Add(factionManager);
            WorldList.Add(settlementManager);
            WorldList.Add(agentManager);

            // Create Partitions here
            partitionManager = PartitionManager.getSingleton();
            // Tile partitions are registered before settlements are partitioned, and the army
            // manager is only built once both are set.
            List<Partition> newPartitions = worldMap.partitionTiles(partitionManager);
            partitionManager.setPartitions(newPartitions);
            newPartitions = settlementManager.partitionSettlements(partitionManager);
            partitionManager.setPartitions(newPartitions);

            armyManager = new ArmyManager(partitionManager);
            WorldList.Add(armyManager);

            this.WorldList.Add(playerAgent);

            // Builds the building tree now, so BuildingInit.txt is read when the world is created
            // and not at the first building lookup.
            BuildingTree.getSingleton();
        }
        
        /// <summary>
        /// Only the list is created here. Every other field stays null until the load methods run.
        /// Each load method appends to WorldList, so the order they are called in decides update
        /// and draw order.
        /// </summary>
        public WorldManager(SaveLoader saveLoader)
        {
            WorldList = new List<WorldObject>();
        }
        /// <summary>
        /// Get the WorldMap
        /// </summary>
        /// <returns>TileMap</returns>
        public TileMap getWorldMap()
        {
            return this.worldMap;
        }
        /// <summary>
        /// Return the Wold Clock
        /// </summary>
        /// <returns>Clock</returns>
        public Clock getWorldClock()
        {
            return this.worldClock;
        }
        /// <summary>
        /// Return an instance of the TileOverlay
        /// </summary>
        /// <returns>TileOverlay</returns>
        public TileOverlay getTileOverlay()
        {
            return this.tileOverlay;
        }
        /// <summary>
        /// Return an instance of the SettlementManager
        /// </summary>
        /// <returns>SettlementManager</returns>
        public SettlementManager getSettlementManager()
        {
            return this.settlementManager;
        }
        /// <summary>
        /// Return an instance pf FactionManager
        /// </summary>
        /// <returns>FactionManager</returns>
        public FactionManager getFactionManager()
        {
            return this.factionManager;
        }
        /// <summary>
        /// Return an instance of the AgentManager
        /// </summary>
        /// <returns>AgentManager</returns>
        public AgentManager getAgentManager()
        {
            return this.agentManager;
        }
        /// <summary>
        /// Return an instance of the ArmyManager
        /// </summary>
        /// <returns>ArmyManager</returns>
        public ArmyManager getArmyManager()
        {
            return armyManager;
        }
        /// <summary>
        /// Return the players representation in a PlayerAgent
        /// </summary>
        /// <returns>PlayerAgent</returns>
        public PlayerAgent getPlayer()
        {
            return this.playerAgent;
        }
        /// <summary>
        /// Load an instance of the Clock to WorldManager
        /// </summary>
        public void loadWorldClock(SaveLoader saveLoader, Clock newClock)
        {
            // The clock is never in WorldList, so updateWorldObject does not update it.
            this.worldClock = newClock;
        }
        /// <summary>
        /// Load an instance of PartitionManager to WorldManager
        /// </summary>
        public void loadPartitionManager(SaveLoader loader, PartitionManager pM)
        {
            // Not added to WorldList, so it is never updated or drawn.
            partitionManager = pM;
        }
        /// <summary>
        /// Load an instance of the TileMap to WorldManager
        /// </summary>
        public void loadWorldMap(SaveLoader saveLoader, TileMap newWorldMap)
        {
            this.worldMap = newWorldMap;
            this.WorldList.Add(newWorldMap);
            // Calling this twice leaves both maps and both overlays in WorldList.
            tileOverlay = new TileOverlay(this);
            WorldList.Add(tileOverlay);
        }
        /// <summary>
        /// Load an instance of SettlementManager to the WorldManager
        /// </summary>
        public void loadSettlementManager(SaveLoader loader, SettlementManager sM)
        {
            this.settlementManager = sM;
            this.WorldList.Add(sM);
        }
        /// <summary>
        /// Load an instance of FactionManager to WorldManager
        /// </summary>
        public void loadFactionManager(SaveLoader loader, FactionManager fM)
        {
            this.factionManager = fM;
            this.WorldList.Add(fM);
        }
        /// <summary>
        /// Load an instance of AgentManager to WorldManager
        /// </summary>
        public void loadAgentManager(SaveLoader loader, AgentManager aM)
        {
            this.agentManager = aM;
            this.WorldList.Add(aM);
        }
        /// <summary>
        /// Load and instance of ArmyManager to WorldManager
        /// </summary>
        public void loadArmyManager(SaveLoader loader, ArmyManager arM)
        {
            armyManager = arM;
            this.WorldList.Add(arM);
        }
        /// <summary>
        /// Load an instance of PlayerAgent to WorldManager
        /// </summary>
        public void loadPlayerAgent(SaveLoader loader, PlayerAgent p)
        {
            this.playerAgent = p;
            this.WorldList.Add(playerAgent);
        }
        /// <summary>
        /// Update game logic and mechanics according to WorldClock
        /// </summary>
        /// <param name="timeDifference">Real timeDifference from the global game clock</param>
        public override void updateWorldObject(TimeUnit timeDifference)
        {
            for (int i = 0; i < this.WorldList.Count; i++)
            {
                // Every child gets the combined offset before its own update, so children always
                // work from the current pan position.
                WorldList[i].setHomeOrigin(this.originCoord + this.homeOrigin);
                WorldList[i].updateWorldObject(timeDifference);
            }
            
            timeOfLastClockUpdate = this.worldClock.getTime();
        }
        /// <summary>
        /// Draw all instances of WorldTileObjects and WorldGlobalObject in the WorldObject List
        /// </summary>
        /// <param name="mapWindowItem">MapWindowItem wrapper</param>
        public override void drawWorldObject(WorldMapItem mapWindowItem)
        {
            for (int i = 0; i < this.WorldList.Count; i++)
            {
                WorldList[i].setScale(this.scale);
                WorldList[i].drawWorldObject(mapWindowItem);
            }
        }
        /// <summary>
        /// Move the map along x & y axes.
        /// </summary>
        /// <param name="newOrigin">New origin coordinates</param>
        public void moveMap(Vector2 newOrigin)
        {
            int tileSize = TileMap.getTileSize();
            int mapSize = TileMap.getMapSize();

            // Both origin components must be 0 or less, so the map can't be dragged past its
            // top-left corner.
            if (newOrigin.X > 0 || newOrigin.Y > 0)
                return;

            // The scaled map's far edge must reach at least 840 across and 710 down. With tile
            // size 20, 70 tiles and scale 1, 1400 + X ≥ 840 lets X go down to -560.
            if (((tileSize * this.scale * mapSize) + (newOrigin.X * this.scale) < 840) || ((tileSize * this.scale * mapSize) + (newOrigin.Y * this.scale) < 710))
                return;
            this.originCoord = newOrigin;
        }
        /// <summary>
        /// Scale the map either up or down
        /// </summary>
        /// <param name="newScale">New scale</param>
        public void scaleMap(float newScale)
        {
            int tileSize = TileMap.getTileSize();
            int mapSize = TileMap.getMapSize();

            // Same edge rule as moveMap, tested with the current origin at the new scale. A
            // zoom-out that would pull the map's far edge short of those limits is rejected.
            if (((tileSize * newScale * mapSize) + (this.getOrigin().X * newScale)) < 840 || ((tileSize * newScale * mapSize) + (this.getOrigin().Y * newScale)) < 710)
                return;

            // Children only take the new scale at the next drawWorldObject.
            this.setScale(newScale);
        }
        /// <summary>
        /// Change the speed at which the Clock ticks by
        /// </summary>
        /// <param name="newSpeed">New speed</param>
        public void changeClockSpeed(int newSpeed)
        {
            this.worldClock.setTimeInterval(newSpeed);
        }
    }
}
