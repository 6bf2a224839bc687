/*
 * Moves an army over the world map and settles what happens when it touches a settlement or army
 * of another faction. The constructor places the army in the PartitionManager and builds its
 * collision detector from the partitions it landed in. Updates only advance movement, and
 * collisions reach handleCollision. Each call with a non-zero time step runs one round of siege or
 * battle and stops the army. When a side's troops reach zero it is removed. A won siege moves the
 * faction, the army's troops as garrison and the general into the settlement.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Mandate.Window_System;
using Mandate.World_Movement;
using Mandate.World;
using Mandate.World.Settlement_Logic;
using Mandate.World.Faction_Logic;
using Mandate.World.Agent_Logic;

namespace Mandate.World
{
    class Army : WorldObjectMovable
    {
        private Faction homeFaction;
        private Troop armyTroops;
        private Agent armyGeneral;

        public Army(Troop t, Agent g, Vector2 start)
        {
            armyTroops = t;
            armyGeneral = g;
            originCoord = start;

            currentPartitions = new List<Partition>();
            collidingObjects = new List<WorldObject>();
            isCollidable = true;

            sprite = Game1.textureDictionary["Army"];
            spriteSize = sprite.Bounds.Width;

            // Partitioning must run before findPartition and before the CollisionDetector is
            // built, so the detector sees the cells the army was just placed in.
            PartitionManager manager = PartitionManager.getSingleton();
            manager.partitionObject(this);
            currentPartitions = manager.findPartition(this);
            collisionDetector = new CollisionDetector(currentPartitions);
            navigator = new Navigator();
        }

        /// <summary>
        /// Unregisters the army from both ArmyManager and the partition grid, so it is no longer
        /// updated or hit by collisions through them.
        /// </summary>
        public void removeArmy()
        {
            ArmyManager.removeArmy(this);
            PartitionManager.getSingleton().removeObject(this);
        }

        public Faction getHomeFaction()
        {
            return homeFaction;
        }
        public void setHomeFaction(Faction f)
        {
            homeFaction = f;
        }
        public Troop getTroop()
        {
            return armyTroops;
        }
        public Agent getGeneral()
        {
            return armyGeneral;
        }

        public override void drawWorldObject(WorldMapItem window)
        {
            // Map position is offset by the home origin, then scaled. For example, origin (10,20),
            // home origin (5,5) and scale 2 draw at (30,50).
            Vector2 drawCoord = (originCoord + homeOrigin) * scale;
            window.drawItemSprite(sprite, drawCoord, scale, Color.White);
        }

        public override void updateWorldObject(TimeUnit timeDifference)
        {
            updateMovement(timeDifference);
        }

        /// <summary>
        /// Only settlements of another faction and other armies of another faction start combat;
        /// same-faction contacts and self-collision are ignored and movement continues.
        /// </summary>
        protected override void handleCollision(WorldObject collider, TimeUnit timeDifference)
        {
            if (collider is Settlement)
            {
                Settlement settlementCollider = (Settlement)collider;
                if (settlementCollider.getFaction() != homeFaction)
                {
                    calculateSiege(this, (Settlement)collider, timeDifference);
                    stopMovement();
                }
            }
            else if ((collider is Army) && (collider != this))
            {
                Army armyCollider = (Army)collider;
                if (armyCollider.getHomeFaction() != homeFaction)
                {
                    calculateBattle(this, (Army)collider, timeDifference);
                    stopMovement();
                }
            }
        }

        private void calculateSiege(Army army, Settlement settlement, TimeUnit timeDifference)
        {
            // A zero time step means no game time passed, so no siege round is resolved.
            if (timeDifference.day == 0 && timeDifference.month == 0 && timeDifference.season == 0 && timeDifference.year == 0)
                return;

            // Capture needs an empty garrison and a living army. The army's troop object becomes
            // the garrison and the general moves into the settlement. The cast assumes the
            // general's role is GeneralRole.
            if ((settlement.getGarrison().getTotalQuantity()) <= 0 && (armyTroops.getTotalQuantity()) > 0)
            {
                settlement.changeSettlementFaction(homeFaction);


                GeneralRole genRole = (GeneralRole)armyGeneral.getAgentRole();
                genRole.setLeadingArmy(false);
                settlement.addAgent(armyGeneral);
                armyGeneral.setHomeSettlement(settlement);
                settlement.setGarrison(armyTroops);
                removeArmy();
            }
            else if ((armyTroops.getTotalQuantity()) <= 0)
            {
                removeArmy();
                GeneralRole genRole = (GeneralRole)armyGeneral.getAgentRole();
                genRole.setLeadingArmy(false);
            }
            else
            {
                int casualty;
                Random random = new Random();

                // Casualties are a tenth of the larger force, at least 1. Garrison 50 against army
                // 120 gives 12; a coin flip then takes 12 infantry from the garrison, or 12 times
                // settlement defense from the army (1.5 gives 18, truncated).
                if (settlement.getGarrison().getTotalQuantity() > armyTroops.getTotalQuantity())
                    casualty = settlement.getGarrison().getTotalQuantity();
                else
                    casualty = armyTroops.getTotalQuantity();

                casualty = casualty / 10;

                if (casualty <= 0)
                    casualty = 1;

                int randomPick = random.Next(0, 2);

                if (randomPick == 0)
                    settlement.getGarrison().setInfantryQuan(settlement.getGarrison().getInfantryQuan() - casualty);
                else if (randomPick > 0)
                    armyTroops.setInfantryQuan(armyTroops.getInfantryQuan() - (int)(casualty * settlement.getDefense()));

            }
        }

        /// <summary>
        /// army1 is this army. Each round both sides lose the same infantry count, a tenth of the
        /// larger force with a floor of 1: 30 against 8 gives 3, and 5 against 4 gives 1.
        /// </summary>
        private void calculateBattle(Army army1, Army army2, TimeUnit timeDifference)
        {
            if (timeDifference.day == 0 && timeDifference.month == 0 && timeDifference.season == 0 && timeDifference.year == 0)
                return;

            // If army2 is empty it is removed as long as this army still has troops. If both are
            // empty, the next branch removes this army instead.
            if ((army2.armyTroops.getTotalQuantity()) <= 0 && (army1.armyTroops.getTotalQuantity()) > 0)
            {
                army2.removeArmy();
                GeneralRole genRole = (GeneralRole)army2.armyGeneral.getAgentRole();
                genRole.setLeadingArmy(false);
            }
            else if ((army1.armyTroops.getTotalQuantity()) <= 0)
            {
                removeArmy();
                GeneralRole genRole = (GeneralRole)armyGeneral.getAgentRole();
                genRole.setLeadingArmy(false);
            }
            else
            {
                int casualty;
                if (army2.armyTroops.getTotalQuantity() > armyTroops.getTotalQuantity())
                    casualty = army2.armyTroops.getTotalQuantity();
                else
                    casualty = armyTroops.getTotalQuantity();

                casualty = casualty / 10;

                if (casualty < 1)
                    casualty = 1;

                army2.armyTroops.setInfantryQuan(army2.armyTroops.getInfantryQuan() - casualty);
                armyTroops.setInfantryQuan(armyTroops.getInfantryQuan() - casualty);

            }

        }
    }
}
