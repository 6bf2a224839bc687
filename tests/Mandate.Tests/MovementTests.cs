/*
 * Runs armies and a sovereign one update at a time on fresh worlds from GameHost.newWorld, and
 * checks where movement and collisions leave them. An army walks its path over passable tiles.
 * Another is held at an enemy settlement until it takes it. A sovereign leaves a lost capital for
 * its faction's next city.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using Mandate.Map_Creation;
using Mandate.World;
using Mandate.World.Agent_Logic;
using Mandate.World.Settlement_Logic;

namespace Mandate.Tests
{
    public class MovementTests
    {
        /// <summary>
        /// A non-zero step. The new TimeUnit() used below is zero, and updateMovement does not move
        /// an object for it.
        /// </summary>
        private static readonly TimeUnit aDay = new TimeUnit(0, 0, 0, 1, 0);

        private static Army raiseArmy(WorldManager world, Faction faction, Vector2 tile, int infantry)
        {
            Agent general = world.getAgentManager().getAgentList().First(a => a.getAgentRole() is GeneralRole && a.getFaction() == faction);
            Troop troop = new Troop();
            troop.setInfantryQuan(infantry);
            // Tile coordinates times the tile size give the pixel origin; at the 32 pixels used
            // below, tile (20, 30) is (640, 960).
            world.getArmyManager().addArmy(troop, general, tile * TileMap.getTileSize());
            Army army = world.getArmyManager().getArmies().Last();
            army.setHomeFaction(faction);
            return army;
        }

        [Fact]
        public void ArmyWalksTheNavigatorPathToItsDestination()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                Faction qin = world.getFactionManager().getFaction("Qin");
                Army army = raiseArmy(world, qin, new Vector2(20, 30), 100);
                Vector2 start = army.getOrigin();

                // no destination yet, then a paused clock: no step
                army.updateWorldObject(aDay);
                world.getArmyManager().setArmyDestination(army, new Vector2(26, 30));
                // The update above ran with no destination, so updateMovement returned before
                // stepping. This one has a destination but a zero TimeUnit, so it returns too.
                army.updateWorldObject(new TimeUnit());
                Assert.Equal(start, army.getOrigin());

                for (int i = 0; i < 400; i++)
                {
                    army.updateWorldObject(aDay);
                    // Adding half a tile before dividing by 32 picks the tile under the army's
                    // centre; for example, origin (650, 960) gives (666, 976) / 32, which is tile
                    // (20, 30).
                    Tile under = world.getWorldMap().getTile(new Vector2((int)(army.getOrigin().X + 16) / 32, (int)(army.getOrigin().Y + 16) / 32));
                    Assert.True(under.isTilePassable());
                }
                // The destination tile (26, 30) has its origin at (832, 960).
                Assert.InRange(Vector2.Distance(new Vector2(26, 30) * 32, army.getOrigin()), 0, 1);
                // Each step takes the army out of its partitions and partitions it again, so it
                // must still be found there.
                Assert.Contains(army, PartitionManager.getSingleton().findPartition(army).SelectMany(p => p.getObjects()));
            });
        }

        [Fact]
        public void ArmyStopsAtAnEnemySettlementAndTakesIt()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                Faction qin = world.getFactionManager().getFaction("Qin");
                Settlement target = world.getFactionManager().getFaction("Hann").getSettlementList()[0];
                target.getGarrison().setInfantryQuan(30);

                Army army = raiseArmy(world, qin, target.getTileCoord(), 100);
                world.getArmyManager().setArmyDestination(army, target.getTileCoord() + new Vector2(3, 0));

                // the siege holds the army where it stands until the garrison is gone
                for (int i = 0; i < 5; i++)
                {
                    army.updateWorldObject(aDay);
                    // Raised on the settlement's own tile, the army meets it at once and must keep
                    // the settlement's origin while the 30 defenders remain.
                    Assert.Equal(target.getOrigin(), army.getOrigin());
                }
                for (int i = 0; i < 100 && target.getFaction() != qin; i++)
                    army.updateWorldObject(aDay);

                Assert.Same(qin, target.getFaction());
                Assert.Contains(target, qin.getSettlementList());
                // Taking the city removes the army from the manager's list, leaves it where it
                // stood and frees its general.
                Assert.DoesNotContain(army, world.getArmyManager().getArmies());
                Assert.Equal(target.getOrigin(), army.getOrigin());
                Assert.False(((GeneralRole)army.getGeneral().getAgentRole()).getLeadingArmy());
            });
        }

        [Fact]
        public void SovereignOfALostCityWalksToItsFactionsNextCity()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                Faction qi = world.getFactionManager().getFaction("Qi");
                Settlement capital = qi.getSettlementList()[0];
                Settlement refuge = qi.getSettlementList()[1];
                Agent sovereign = qi.getSovereign();
                Assert.Same(capital, sovereign.getSettlement());

                capital.changeSettlementFaction(world.getFactionManager().getFaction("Qin"));
                Assert.True(sovereign.getOnMap());
                Assert.DoesNotContain(sovereign, capital.getAgents());

                // Capped at 1000 updates; the loop ends once the sovereign is off the map.
                for (int i = 0; i < 1000 && sovereign.getOnMap(); i++)
                    sovereign.updateWorldObject(aDay);

                Assert.False(sovereign.getOnMap());
                Assert.Same(refuge, sovereign.getSettlement());
                Assert.Contains(sovereign, refuge.getAgents());
                Assert.InRange(Vector2.Distance(refuge.getOrigin(), sovereign.getOrigin()), 0, 32);
                // Inside its refuge the sovereign is in no partition. updateMovement uses the same
                // test to stop after a collision takes an object out.
                Assert.DoesNotContain(sovereign, PartitionManager.getSingleton().getPartitions().SelectMany(p => p.getObjects()));
            });
        }
    }
}
