/*
 * Models one settlement on the world map: its population, food, wealth, culture, order, health and
 * defense numbers, the tiles and agents attached to it, its built buildings and its queued
 * building and troop projects. Each settlement owns a SettlementUpdater, built in either
 * constructor with the same seven policies, and building changes pass through it so the updater's
 * bonus totals stay in step with the building dictionary. The world calls updateWorldObject to
 * refresh the map position and let the updater run missions and policies, and drawWorldObject to
 * draw the sprite. Conquest goes through changeSettlementFaction, which moves the settlement and
 * sorts its agents between the two factions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Mandate.Map_Creation;
using Mandate.Window_System;
using Mandate.Save_System;
using Mandate.World.Settlement_Logic;
using Mandate.World.Agent_Logic;
using Policies = Mandate.World.Settlement_Logic.Policies;

namespace Mandate.World
{
    class Settlement : WorldObject
    {
        //specific to each settlement
        private int population;
        private float popGrowth;
        /// <summary>
        /// Food held at the start of a turn; maximumSurplus beside it is a separate cap value that
        /// this class only stores and exposes through getMaxSurplus.
        /// </summary>
        private int foodSurplus; //surplus at beginning of turn
        private int maximumSurplus;
        private int wealth;
        private int cultureOutput;
        private int cityOrder; // default 100.
        private float orderRate; //multiplier to order
        /// <summary>
        /// Health and defense are floats; a new settlement starts both at 1.1, and defense also
        /// moves up or down as buildings are added or removed through the updater.
        /// </summary>
        private float cityHealth;
        private float cityDefense;

        private int productionRate;

        //breakdown of tiles into resources
        private List<Tile> tileList;
        /// <summary>
        /// Agents posted here; addAgent and removeAgent keep each agent in the list at most once.
        /// </summary>
        private List<Agent> agentList;
        //child containing only Root building
        private Dictionary<string, Building> buildingList;
        /// <summary>
        /// Buildings queued for construction, keyed by building name just like buildingList, so a
        /// given name can be queued only once.
        /// </summary>
        private Dictionary<string, Building> buildingProjects;

        //military projects
        private List<Troop> troopProjects;

        //references
        private TileMap tileMap;
        private Tile homeTile;
        private Faction homeFaction;
        private Troop settlementGarrison;
        /// <summary>
        /// Holds the policy set and the running totals of building bonuses for this settlement, and
        /// receives every building change made through addBuilding and removeBuilding.
        /// </summary>
        private SettlementUpdater settlementUpdater;

        /// <summary>
        /// Used when a settlement is rebuilt from saved data: it sets no home tile, no tiles and no
        /// starting numbers, so the numeric stats stay at their default of zero until the setters
        /// and loadTile fill them in.
        /// </summary>
        public Settlement(TileMap tileMap, Faction faction) //constructor for attaching tiles to Settlement from XMLs
        {
            this.tileMap = tileMap;
            tileList = new List<Tile>();
            agentList = new List<Agent>();
            buildingList = new Dictionary<string, Building>();
            buildingProjects = new Dictionary<string, Building>();
            settlementGarrison = new Troop();
            troopProjects = new List<Troop>();

            isCollidable = true;

            homeFaction = faction;

            sprite = Program.getGame().Content.Load<Texture2D>("Settlement"); //placeholder sprite;
            spriteSize = 32;

            // Both constructors give every settlement the same starting set of seven policies.
            settlementUpdater = new SettlementUpdater(this, tileMap);
            settlementUpdater.addPolicy(new Policies.CentralHarvest());
            settlementUpdater.addPolicy(new Policies.Plantations());
            settlementUpdater.addPolicy(new Policies.HealthDefault());
            settlementUpdater.addPolicy(new Policies.LenientLaw());
            settlementUpdater.addPolicy(new Policies.FreeTrade());
            settlementUpdater.addPolicy(new Policies.NobilityTax());
            settlementUpdater.addPolicy(new Policies.ImperialRitual());

            // Root goes straight into the dictionary without passing through the updater, so none
            // of its values reach the updater's totals; it is the starting parent whose children
            // getAvailableBuildings offers.
            buildingList.Add("Root", BuildingTree.getSingleton().getBuilding("Root"));
        }

        //NEW SETTLEMENT CONSTRUCTOR
        public Settlement(TileMap tileMap, Tile parent, Faction faction)
        {
            this.tileMap = tileMap;
            tileList = new List<Tile>();
            agentList = new List<Agent>();
            buildingList = new Dictionary<string, Building>();
            buildingProjects = new Dictionary<string, Building>();
            settlementGarrison = new Troop();
            troopProjects = new List<Troop>();

            isCollidable = true;

            // Starting values for a freshly founded settlement: order starts at 100 and health and
            // defense at 1.1.
            population = 80000;
            popGrowth = 1.05f;
            foodSurplus = 100000;
            maximumSurplus = 300000;
            wealth = 0;
            productionRate = 3;
            cultureOutput = 4000;
            cityOrder = 100;
            cityHealth = 1.1f;
            orderRate = 1;
            cityDefense = 1.1f;

            // The parent tile serves both as the home tile and as the first entry of the tile
            // list.
            homeTile = parent;
            originCoord = homeTile.getOrigin(); //offset
            homeFaction = faction;

            sprite = Program.getGame().Content.Load<Texture2D>("Settlement"); //placeholder sprite;
            spriteSize = 32; //32x32 world objects;

            tileList.Add(parent);

            settlementUpdater = new SettlementUpdater(this, tileMap);
            settlementUpdater.addPolicy(new Policies.CentralHarvest());
            settlementUpdater.addPolicy(new Policies.Plantations());
            settlementUpdater.addPolicy(new Policies.HealthDefault());
            settlementUpdater.addPolicy(new Policies.LenientLaw());
            settlementUpdater.addPolicy(new Policies.FreeTrade());
            settlementUpdater.addPolicy(new Policies.NobilityTax());
            settlementUpdater.addPolicy(new Policies.ImperialRitual());

            buildingList.Add("Root", BuildingTree.getSingleton().getBuilding("Root"));
        }

        public override void drawWorldObject(WorldMapItem mapWindowItem) //called in super class to draw the settlement on the map
        {
            // The sum of the settlement's own origin and homeOrigin is scaled as one vector, e.g.
            // origin (64, 32) plus homeOrigin (10, 0) at scale 2 draws at (148, 64).
            Vector2 drawingCoord = (originCoord + homeOrigin) * scale;
            mapWindowItem.drawItemSprite(sprite, drawingCoord, scale, Color.White);
        }

        public override void updateWorldObject(TimeUnit timeDifference) //updates all settlement resources
        {
            // The position is re-read from the home tile on every update, before the updater runs,
            // so the sprite follows wherever that tile's origin now is.
            originCoord = homeTile.getOrigin();
            settlementUpdater.updateSettlement(timeDifference);
        }

        public Tile getHomeTile()
        {
            return homeTile;
        }

        public void setHomeTile(Tile t)
        {
            homeTile = t;
        }

        public Vector2 getTileCoord()
        {
            return homeTile.getArrayCoord();
        }

        //HOME FACTION ACCESSOR
        public Faction getFaction()
        {
            return homeFaction;
        }

        //TILE ACCESSORS
        public List<Tile> getTiles()
        {
            // Returns the list itself, so anything a caller adds or removes changes the
            // settlement's tiles directly; the same holds for the other collection accessors here.
            return tileList;
        }

        //BUILDING ACCESSORS
        public Dictionary<string, Building> getBuildingProjects()
        {
            return buildingProjects;
        }

        public Dictionary<string, Building> getBuildings()
        {
            return buildingList;
        }

        public int getProductionRate()
        {
            return productionRate;
        }

        public void setProductionRate(int pr)
        {
            productionRate = pr;
        }

        //LOADING TILES
        public void loadTile(SaveLoader saveLoader, Tile tile)
        {
            tileList.Add(tile);
        }

        //AGENT ACCESSORS
        public List<Agent> getAgents()
        {
            return agentList;
        }

        public void addAgent(Agent a)
        {
            if(!agentList.Contains(a))
                agentList.Add(a);
        }

        public void removeAgent(Agent a)
        {
            if (agentList.Contains(a))
                agentList.Remove(a);
        }

        /// <summary>
        /// Returns the first agent holding a PrefectRole, or null when no agent does, including
        /// when the list is empty.
        /// </summary>
        public Agent getPrefect()
        {
            for (int i = 0; i < agentList.Count; i++)
            {
                if (agentList.ElementAt(i).getAgentRole() is PrefectRole)
                    return agentList.ElementAt(i);
            }
            return null;
        }

        /// <summary>
        /// True as soon as any agent holds a GeneralRole; false for an empty list.
        /// </summary>
        public bool hasGeneral()
        {
            for (int i = 0; i < agentList.Count; i++)
            {
                if (agentList.ElementAt(i).getAgentRole() is GeneralRole)
                    return true;
            }
            return false;
        }

        //SETTLEMENT ACCESSORS
        public int getPopulation()
        {
            return population;
        }

        public void setPopulation(int pop)
        {
            population = pop;
        }

        public float getPopGrowth()
        {
            return popGrowth;
        }

        public void setPopGrowth(float f)
        {
            popGrowth = f;
        }

        public int getFoodSurplus()
        {
            return foodSurplus;
        }

        public int getMaxSurplus()
        {
            return maximumSurplus;
        }

        public void setFoodSurplus(int sur)
        {
            foodSurplus = sur;
        }

        public int getCultureOutput()
        {
            return cultureOutput;
        }

        public int getTotalCultureOutput()
        {
            // Adds the updater's accumulated building culture modifier to the base output, e.g. a
            // base of 4000 with a modifier of 500 gives 4500.
            return cultureOutput + settlementUpdater.getCultureModifier();
        }

        public void setCultureOutput(int cul)
        {
            cultureOutput = cul;
        }

        public float getHealth()
        {
            return cityHealth;
        }

        public void setHealth(float h)
        {
            cityHealth = h;
        }

        public int getWealth()
        {
            return wealth;
        }

        public void setWealth(int w)
        {
            wealth = w;
        }

        public float getDefense()
        {
            return cityDefense;
        }

        public void setDefense(float f)
        {
            cityDefense = f;
        }

        public int getOrder()
        {
            return cityOrder;
        }

        public void setOrder(int r)
        {
            cityOrder = r;
        }

        public float getOrderRate()
        {
            return orderRate;
        }

        public void setOrderRate(float r)
        {
            orderRate = r;
        }

        //POLICY ACCESSORS
        public PolicySet getPolicySet()
        {
            return settlementUpdater.getPolicySet();
        }

        public void swapPolicy(Policy p)
        {
            settlementUpdater.swapPolicy(p);
        }

        //MILITARY ACCESSORS
        public Troop getGarrison()
        {
            return settlementGarrison;
        }

        public void setGarrison(Troop t)
        {
            settlementGarrison = t;
        }

        public List<Troop> getTroopProjects()
        {
            return troopProjects;
        }

        //TILE ACCESSORS
        public bool containsTile(Tile tile)
        {
            // Compares each tile with == and returns true on the first match; an empty list gives
            // false.
            for (int i = 0; i < tileList.Count; i++)
            {
                if (tileList[i] == tile)
                    return true;
            }
            return false;
        }

        //BUILDING ACCESSORS
        public void addBuilding(Building b)
        {
            // Keyed by name, so a second building with the same name is ignored; the updater folds
            // in the bonuses before the building is stored, keeping its totals matched to this
            // dictionary.
            if (!buildingList.ContainsKey(b.getName()))
            {
                settlementUpdater.addBuilding(b);
                buildingList.Add(b.getName(), b);
            }
        }

        public void removeBuilding(Building b)
        {
            // Mirrors addBuilding: an unknown name does nothing, otherwise the updater subtracts
            // the bonuses before the entry is dropped.
            if (buildingList.ContainsKey(b.getName()))
            {
                settlementUpdater.removeBuilding(b);
                buildingList.Remove(b.getName());
            }
        }

        public void addBuildProject(Building b)
        {
            // Duplicate names are ignored, and queuing never touches the updater, whose totals
            // change only when addBuilding is called.
            if (!buildingProjects.ContainsKey(b.getName()))
                buildingProjects.Add(b.getName(), b);
        }

        public void removeBuildProject(Building b)
        {
            if (buildingProjects.ContainsKey(b.getName()))
                buildingProjects.Remove(b.getName());
        }

        //TROOP PROJECT ACCESSORS
        public void addTroopProject(Troop t)
        {
            // Each troop can be queued at most once.
            if (!troopProjects.Contains(t))
                troopProjects.Add(t);
        }

        public void removeTroopProject(Troop t)
        {
            if (troopProjects.Contains(t))
                troopProjects.Remove(t);
        }

        //BUILDING PRE-REQS
        public List<Building> getAvailableBuildings()
        {
            // Walks every built building's children and offers each child that is neither built
            // nor queued. Example: with Root built, its children A and B, and A queued, the result
            // is just B. A child listed under two built buildings is added once for each parent.
            List<Building> availableProjects = new List<Building>();
            for (int i = 0; i < buildingList.Count; i++)
            {
                //building must have children
                if (buildingList.ElementAt(i).Value.getChildren() == null)
                    continue;
                for (int j = 0; j < buildingList.ElementAt(i).Value.getChildren().Count; j++)
                {
                    //child must not be built and not already scheduled to be built
                    Building temp = buildingList.ElementAt(i).Value.getChildren().ElementAt(j);
                    if (buildingList.ContainsKey(temp.getName()))
                        continue;
                    if (buildingProjects.ContainsKey(temp.getName()))
                        continue;
                    availableProjects.Add(temp);
                }
            }
            return availableProjects;
        }

        //CHANGE IN SETTLEMENT FACTION
        public void changeSettlementFaction(Faction f)
        {
            // Battle history moves by one on each side before anything else happens.
            homeFaction.addBattleHistory(-1);
            f.addBattleHistory(1);
            // The settlement leaves the old faction first, so the count check below sees only the
            // settlements that faction still holds.
            homeFaction.removeSettlement(this);
            List<Agent> conquerorAgentList = new List<Agent>();
            foreach (Agent a in agentList)
            {
                // Ministers and prefects stay in place and switch to the new faction; agents in
                // any role other than these four are left untouched.
                if (a.getAgentRole() is MinisterRole || a.getAgentRole() is PrefectRole)
                    a.setHomeFaction(f);
                else if (a.getAgentRole() is SovereignRole || a.getAgentRole() is GeneralRole)
                {
                    //sovereign/general must walk home
                    if (homeFaction.getSettlementList().Count > 0)
                    {
                        // Sovereigns and generals head for the old faction's first remaining
                        // settlement and are put back on the map.
                        a.setDestination(homeFaction.getSettlementList().ElementAt(0));
                        a.setOnMap(true);
                        conquerorAgentList.Add(a);
                    }
                    else //no where to return, kill
                    {
                        // With no settlement left to return to, the agent is removed from the
                        // agent manager.
                        AgentManager.getSingleton().removeAgent(a);
                        conquerorAgentList.Add(a);
                    }
                }
            }
            // Removal happens in a second pass because removing from agentList inside the foreach
            // above would throw an InvalidOperationException.
            foreach (Agent a in conquerorAgentList)
            {
                agentList.Remove(a);
            }
            // The faction is replaced only after the loop, since the loop needs the old faction's
            // settlement list.
            homeFaction = f;
            f.addSettlement(this);
        }
    }
}
