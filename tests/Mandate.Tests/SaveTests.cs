/*
 * Saves worlds with SaveManager, loads them back and compares what describe makes of them: the
 * clock date and one line per settlement. The first test runs days, saves, and then lists and
 * loads through a second SaveManager; it runs on and saves a second ID. The second test sets up by
 * hand a walking sovereign, a led army and two minister missions. It saves and loads them under a
 * culture that writes decimals with a comma. Each save file written to the working directory is
 * deleted at the end.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using Mandate.Save_System;
using Mandate.Window_System;
using Mandate.World;
using Mandate.World.Agent_Logic;
using Mandate.World.Settlement_Logic;

namespace Mandate.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// The SaveManager of a game just started (the menus' singleton lists what was there at its start)
        /// </summary>
        private static SaveManager startedGame()
        {
            // The nonPublic flag lets Activator call the non-public constructor, so each call
            // builds a new SaveManager instead of reusing one.
            return (SaveManager)Activator.CreateInstance(typeof(SaveManager), true);
        }

        private static void runDays(WorldManager world, int days)
        {
            Window gameWindow = new Window(Game1.spriteBatch, new Rectangle(0, 0, 800, 600), true, false, false, false, Color.White);
            // Each updateWindow hands the map this GameTime, with 350 ms elapsed, so the clock
            // moves the same amount on every update.
            WorldMapItem map = new WorldMapItem(world, gameWindow, new TimeUnit(), new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(35 * 10)));
            gameWindow.addItem(map);
            // One window update per count.
            for (int i = 0; i < days; i++)
                gameWindow.updateWindow();
        }

        private static string[] describe(WorldManager world)
        {
            Clock clock = world.getWorldClock();
            // The first entry is the date. The agents of each settlement are reduced to role type
            // name plus largest goal and then sorted, so their order in the list cannot change the
            // result.
            return new[] { clock.getYear() + "/" + clock.getSeason() + "/" + clock.getMonth() + "/" + clock.getDay() }
                .Concat(Enumerable.Range(0, world.getFactionManager().getFactionCount()).Select(i => world.getFactionManager().getFactionAtIndex(i))
                    .SelectMany(f => f.getSettlementList().Select(s => string.Join(" ", f.getFactionName(), s.getTileCoord(), s.getPopulation(),
                        s.getFoodSurplus(), s.getWealth(), s.getGarrison().getTotalQuantity(), s.getTiles().Count, s.getBuildings().Count,
                        string.Join(",", s.getAgents().Select(a => a.getAgentRole().GetType().Name + a.getAgentMotivation().findLargestGoal()).OrderBy(a => a))))))
                .ToArray();
        }

        [Fact]
        public void SavedWorldComesBackThroughSaveManagerAndRunsOn()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld("Qi-Prefect-1");
                runDays(world, 60);
                string[] saved = describe(world);

                // Saved through one instance; the lookups below go through another one, built
                // after the file exists.
                startedGame().saveFile(world, "Qi-Prefect-1", "1");

                // the game closed and started again lists the save from the working directory
                SaveManager restarted = startedGame();
                Assert.Contains("Qi-Prefect-1", restarted.getCharacters());
                // IDs are listed per character; the file for this one is Qi-Prefect-1_1.msf, as
                // the deletions below show.
                Assert.Equal(new[] { "1" }, restarted.getIDs("Qi-Prefect-1"));
                // The listed save time must carry AM or PM.
                Assert.Matches("[AP]M", restarted.getSaveTimes("Qi-Prefect-1")[0]);

                WorldManager loaded = restarted.loadFile("Qi-Prefect-1", "1");
                // Every settlement line and the date must match the world as it was saved.
                Assert.Equal(saved, describe(loaded));
                Assert.Equal(world.getPlayer().getSettlement().getTileCoord(), loaded.getPlayer().getSettlement().getTileCoord());
                Assert.IsType<PrefectRole>(loaded.getPlayer().getAgentRole());
                Assert.Equal(world.getAgentManager().getAgentList().Count, loaded.getAgentManager().getAgentList().Count);

                // The loaded world must keep running, and a second save must join the first under
                // the same character.
                runDays(loaded, 60);
                restarted.saveFile(loaded, "Qi-Prefect-1", "2");
                Assert.Equal(new[] { "1", "2" }, restarted.getIDs("Qi-Prefect-1"));
                Assert.Equal(describe(loaded), describe(restarted.loadFile("Qi-Prefect-1", "2")));

                File.Delete("Qi-Prefect-1_1.msf");
                File.Delete("Qi-Prefect-1_2.msf");
            });
        }

        [Fact]
        public void WalkersArmiesAndMissionsComeBackAsSaved()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld("Zhao-Minister-1");
                FactionManager factions = world.getFactionManager();

                // Qi's sovereign walks from its lost capital to its other city
                Faction qi = factions.getFaction("Qi");
                Settlement refuge = qi.getSettlementList()[1];
                // Losing the capital puts Qi's sovereign on the map, heading for the refuge.
                qi.getSettlementList()[0].changeSettlementFaction(factions.getFaction("Qin"));

                // Zhao's general leads an army against Yan
                Faction zhao = factions.getFaction("Zhao");
                Settlement target = factions.getFaction("Yan").getSettlementList()[0];
                Agent general = world.getAgentManager().getAgentList().First(a => a.getAgentRole() is GeneralRole && a.getFaction() == zhao);
                GeneralRole role = (GeneralRole)general.getAgentRole();
                Troop troop = new Troop();
                troop.setInfantryQuan(500);
                // The army is built by hand at the general's origin. The role's fields are loaded
                // directly, and the general leaves its settlement, as a led army's general would.
                Army army = new Army(troop, general, general.getOrigin());
                army.setHomeFaction(zhao);
                army.setDestination(target.getTileCoord());
                ArmyManager.addArmy(army);
                role.setLeadingArmy(true);
                role.loadLedArmy(null, army);
                role.loadArmyTarget(null, target);
                general.getSettlement().removeAgent(general);
                general.removeHomeSettlement();

                // ministers of Zhao's capital on a building and a troop mission
                Settlement capital = zhao.getSettlementList()[0];
                Agent[] ministers = capital.getAgents().Where(a => a.getAgentRole() is MinisterRole).ToArray();
                capital.setWealth(100000);
                ministers[0].getMission().addBuildingObjective(BuildingTree.getSingleton().getBuilding("Granary").createClone(), capital);
                Troop recruits = new Troop();
                recruits.setInfantryQuan(40);
                ministers[1].getMission().addTroopObjective(recruits, capital);
                // Progress of 12 against an objective of 40, so the save must keep the current
                // troop apart from the target.
                ministers[1].getMission().getCurrentTroop().setInfantryQuan(12);

                // a step along its way, saved where a comma marks the decimals
                Agent sovereign = qi.getSovereign();
                // A fractional offset, so the saved origin must carry decimals.
                sovereign.setOrigin(sovereign.getOrigin() + new Vector2(0.5f, 0.25f));
                SaveManager saves = startedGame();
                WorldManager loaded = null;
                // Under de-DE a decimal prints with a comma; saving and loading both run in it,
                // and inCulture restores the culture afterwards.
                GameHost.inCulture("de-DE", () =>
                {
                    saves.saveFile(world, "Zhao-Minister-1", "1");
                    loaded = saves.loadFile("Zhao-Minister-1", "1");
                });
                File.Delete("Zhao-Minister-1_1.msf");

                Agent walker = loaded.getFactionManager().getFaction("Qi").getSovereign();
                Assert.True(walker.getOnMap());
                Assert.Equal(refuge.getTileCoord(), walker.getDestinationCoord());
                // Exact equality: the fractional origin must survive the comma culture unchanged.
                Assert.Equal(sovereign.getOrigin(), walker.getOrigin());

                Agent loadedGeneral = loaded.getAgentManager().getAgentList().First(a => a.getAgentRole() is GeneralRole && a.getFaction().getFactionName() == "Zhao");
                GeneralRole loadedRole = (GeneralRole)loadedGeneral.getAgentRole();
                Assert.True(loadedRole.getLeadingArmy());
                Assert.Equal(500, loadedRole.getLedArmy().getTroop().getInfantryQuan());
                Assert.Equal(target.getTileCoord(), loadedRole.getArmyTarget().getTileCoord());
                Assert.Contains(loadedRole.getLedArmy(), loaded.getArmyManager().getArmies());

                // The missions are taken in the agents' order, which must match the order of
                // ministers[0] and ministers[1] before saving.
                Mission[] missions = loaded.getFactionManager().getFaction("Zhao").getSettlementList()[0].getAgents()
                    .Where(a => a.getAgentRole() is MinisterRole).Select(a => a.getMission()).ToArray();
                Assert.Equal("Granary", missions[0].getBuildingObjective().getName());
                Assert.Equal(40, missions[1].getTroopObjective().getInfantryQuan());
                Assert.Equal(12, missions[1].getCurrentTroop().getInfantryQuan());

                // and the loaded world saves again
                saves.saveFile(loaded, "Zhao-Minister-1", "2");
                File.Delete("Zhao-Minister-1_2.msf");
            });
        }
    }
}
