/*
 * Runs xUnit tests inside GameHost.run and checks the game world built from the shipped data
 * files: world setup, a year of simulation driven through a window's update loop, shipped fuzzy
 * rules, the building tree and settlement bonuses, parsing under a comma-decimal culture, clock
 * rollover, independence of clones, minister troop raising, sovereign defence planning and trade
 * under different rituals. Most tests call GameHost.newWorld first, because they then read shared
 * state such as the static SettlementManager.getList or the BuildingTree singleton. Several tests
 * drive helpers through a lambda that resets one input, runs one update and returns one number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;
using Mandate.Map_Creation;
using Mandate.Window_System;
using Mandate.World;
using Mandate.World.Agent_Logic;
using Mandate.World.Fuzzy_Logic;
using Mandate.World.Settlement_Logic;
using Mandate.World.Settlement_Logic.Policies;

namespace Mandate.Tests
{
    public class WorldTests
    {
        [Fact]
        public void BeginBuildsAWorldFromTheShippedFilesThatRunsAYear()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();

                // A 70-tile map makes (69, 69) the last tile on both axes, so it must exist.
                Assert.Equal(70, TileMap.getMapSize());
                Assert.NotNull(world.getWorldMap().getTile(new Vector2(69, 69)));
                FactionManager factions = world.getFactionManager();
                string[] names = Enumerable.Range(0, factions.getFactionCount()).Select(i => factions.getFactionAtIndex(i).getFactionName()).ToArray();
                // Faction order is checked as well as names, because index 0 (Qin) is the faction
                // whose intensities are read after the year.
                Assert.Equal(new[] { "Qin", "Zhao", "Yan", "Wei", "Hann", "Chu", "Qi" }, names);

                List<Settlement> settlements = SettlementManager.getList();
                foreach (Settlement settlement in settlements)
                {
                    // Each settlement must be listed by its own faction and have a prefect and
                    // exactly five ministers.
                    Assert.Contains(settlement, settlement.getFaction().getSettlementList());
                    Assert.NotNull(settlement.getPrefect());
                    Assert.Equal(5, settlement.getAgents().Count(a => a.getAgentRole() is MinisterRole));
                }
                for (int i = 0; i < factions.getFactionCount(); i++)
                    Assert.IsType<SovereignRole>(factions.getFactionAtIndex(i).getSovereign().getAgentRole());
                // Qi, the last faction in the list, is the player's faction.
                Assert.Equal("Qi", world.getPlayer().getFaction().getFactionName());
                Assert.IsType<GeneralRole>(world.getPlayer().getAgentRole());
                // the player is its faction's general, in its capital
                Assert.Contains(world.getPlayer(), world.getAgentManager().getAgentList());
                // The capital is taken as the first settlement in the faction's list.
                Assert.Contains(world.getPlayer(), world.getPlayer().getFaction().getSettlementList()[0].getAgents());
                // Assert.Single with a predicate fails on zero or several matches, so the player
                // is the only general of its faction.
                Assert.Single(world.getAgentManager().getAgentList(), a => a.getAgentRole() is GeneralRole && a.getFaction() == world.getPlayer().getFaction());

                // Populations and ritual names are copied to arrays before the year runs, so the
                // checks after the loop compare old values with new ones.
                int[] population = settlements.Select(s => s.getPopulation()).ToArray();
                string[] ritual = settlements.Select(s => s.getPolicySet().retrievePolicy("ritual").getName()).ToArray();

                // a year of days, on the clock as the map screen runs it
                Window gameWindow = new Window(Game1.spriteBatch, new Rectangle(0, 0, 800, 600), true, false, false, false, Color.White);
                // Each update is given 35 × 10 = 350 ms of elapsed game time.
                WorldMapItem map = new WorldMapItem(world, gameWindow, new TimeUnit(), new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(35 * 10)));
                gameWindow.addItem(map);
                Clock clock = world.getWorldClock();
                // The clock starts running; two toggles leave it running again, which the loop
                // below needs in order to reach year 1.
                Assert.False(clock.isClockPaused());
                clock.toggleClock();
                Assert.True(clock.isClockPaused());
                clock.toggleClock();
                // Each updateWindow call updates the map item added to the window, and the loop
                // ends once the world clock reaches year 1.
                while (world.getWorldClock().getYear() < 1)
                    gameWindow.updateWindow();

                Assert.NotEqual(population, settlements.Select(s => s.getPopulation()).ToArray());
                // PolicyMaking has chosen the settlements' policies for the year
                Assert.NotEqual(ritual, settlements.Select(s => s.getPolicySet().retrievePolicy("ritual").getName()).ToArray());
                float[] intensities = factions.getFactionAtIndex(0).getIntensities();
                // The faction's intensities must sum to 1, checked to three decimal places.
                Assert.Equal(1f, intensities.Sum(), 3);
            });
        }

        [Fact]
        public void ShippedFuzzyRulesWeighTheirInputs()
        {
            GameHost.run(() =>
            {
                // the sovereign's choice of a city to attack, as SovereignRole builds it
                FuzzyReader reader = new FuzzyReader("Sovereign Fuzzy");
                // Inputs to executeRules are matched to variables in the order they were added:
                // proximity first, then defenses.
                FuzzyController attack = new FuzzyController();
                attack.addFuzzyVariable(reader.getFuzzyVariable("City Proximity"));
                attack.addFuzzyVariable(reader.getFuzzyVariable("City Defenses"));
                attack.addRule(reader.getFuzzyRule("Low Priority"));
                attack.addRule(reader.getFuzzyRule("Medium Priority"));
                attack.addRule(reader.getFuzzyRule("High Priority"));
                attack.addOutputVariable(reader.getFuzzyVariable("City Priority Output"));

                // 5 is near and 20 is weakly defended, so the high-priority rule should dominate.
                attack.executeRules(new List<float> { 5, 20 });
                float nearAndWeak = attack.getDeffuzification();
                attack.executeRules(new List<float> { 60, 250 });
                float farAndStrong = attack.getDeffuzification();
                Assert.InRange(nearAndWeak, 50, 100);
                Assert.InRange(farAndStrong, 0, 50);
                // Assert.Throws<Exception> needs the exact type Exception, so one input for two
                // variables must raise a plain Exception and not a subclass.
                Assert.Throws<Exception>(() => attack.executeRules(new List<float> { 5 }));

                // a rule of lesser intensity weighs the least of its antecedents (near: 1, defenses: 0.6)
                FuzzyVariable priority = reader.getFuzzyVariable("City Priority Output");
                // The test changes the rule object through the reader, so it relies on the
                // controller holding that same rule instance.
                reader.getFuzzyRule("High Priority").setIntensity(0.5f);
                attack.executeRules(new List<float> { 5, 70 });
                // The High output membership is 0.5 × min(1, 0.6) = 0.3.
                Assert.Equal(0.3f, priority.getFuzzyValue(priority.getMemberSet("High")), 3);
                attack.getDeffuzification();

                // a faction's power, through the intermediate political and material power
                FuzzyReader civic = new FuzzyReader("Civic Fuzzy");
                // Builds a new controller on every call. Five inputs are given for seven
                // variables; the last two, the political and material powers, are set by the rules
                // prefixed with the who argument ("Sov" or "Min"). The "Power" rules then combine
                // those two intermediate values into the output.
                Func<string, float[], float> power = (who, inputs) =>
                {
                    FuzzyController controller = new FuzzyController();
                    foreach (string variable in new[] { "Culture Output", "Military Success", "Wealth Distribution", "Troop Distribution", "Faction Density", "Political Power", "Material Power" })
                        controller.addFuzzyVariable(civic.getFuzzyVariable(variable));
                    controller.addOutputVariable(civic.getFuzzyVariable("Power"));
                    foreach (string level in new[] { "Low", "Medium", "High" })
                    {
                        controller.addRule(civic.getFuzzyRule(who + " " + level + " Material Power"));
                        controller.addRule(civic.getFuzzyRule(who + " " + level + " Political Power"));
                    }
                    foreach (string level in new[] { "Low", "Medium", "High" })
                    {
                        controller.addRule(civic.getFuzzyRule(level + " Power Political"));
                        controller.addRule(civic.getFuzzyRule(level + " Power Material"));
                    }
                    controller.executeRules(inputs);
                    return controller.getDeffuzification();
                };
                // The two calls differ only in wealth and troop distribution (90 against 10) and
                // faction density (2 against 60).
                float compact = power("Sov", new float[] { 80, 10, 90, 90, 2 });
                float scattered = power("Sov", new float[] { 80, 10, 10, 10, 60 });
                Assert.True(compact > scattered, compact + " " + scattered);
                // With identical inputs, the "Min" rule set must rate power higher than the "Sov"
                // set.
                Assert.True(power("Min", new float[] { 80, 10, 33, 33, 60 }) > power("Sov", new float[] { 80, 10, 33, 33, 60 }));
            });
        }

        [Fact]
        public void BuildingTreeLoadsTheBuildingsReachableFromRoot()
        {
            GameHost.run(() =>
            {
                BuildingTree tree = BuildingTree.getSingleton();
                Building root = tree.getBuilding("Root");
                // Root's children must come out in this order.
                Assert.Equal(new[] { "Granary", "Barracks", "Market", "Temple" }, root.getChildren().Select(b => b.getName()));

                // Single throws unless Granary has exactly one child.
                Building irrigation = tree.getBuilding("Granary").getChildren().Single();
                // Assert.Same checks that a child is the same instance the tree returns by name,
                // not a copy.
                Assert.Same(tree.getBuilding("Irrigation"), irrigation);
                Assert.Equal(0.2f, irrigation.getTileHarvestMultipliers()["Grassland"]);
                Assert.Equal(0.05f, irrigation.getTileHealthMultipliers()["Marsh"]);
                Assert.Equal(90, irrigation.getBuildingValue().getInternalValue("Agriculture"));
                Assert.Equal(0.1f, tree.getBuilding("Granary").getHarvestMultiplier());
                // Asking for an unknown building name throws KeyNotFoundException.
                Assert.Throws<KeyNotFoundException>(() => tree.getBuilding("Palace"));

                // a settlement adds up its buildings' terrain bonuses terrain by terrain, and takes a removed one's off
                Settlement settlement = GameHost.newWorld().getSettlementManager().getSettlement(0);
                SettlementUpdater updater = GameHost.field<SettlementUpdater>(settlement, "settlementUpdater");
                // A building can be built from a 20-slot array. Here only slot 0 (a
                // terrain-to-multiplier dictionary) and slot 14 ("Harbour") are set, and the rest
                // stay null.
                object[] harbour = new object[20];
                harbour[0] = new Dictionary<string, float> { { "Ocean", 0.5f }, { "Grassland", 0.1f } };
                harbour[14] = "Harbour";
                settlement.addBuilding(irrigation.createClone());
                settlement.addBuilding(new Building(harbour));
                // The dictionary is fetched once and read again after the removal, so the updater
                // must change this same instance in place.
                Dictionary<string, float> harvest = updater.getTileHarvestMultipliers();
                Assert.Equal(0.5f, harvest["Ocean"], 3);
                // Grassland adds up per terrain, 0.2 from irrigation plus 0.1 from the harbour =
                // 0.3. Ocean comes only from the harbour and Plains only from irrigation.
                Assert.Equal(0.3f, harvest["Grassland"], 3);
                Assert.Equal(0.2f, harvest["Plains"], 3);
                settlement.removeBuilding(irrigation);
                // After removal only the harbour's 0.1 remains, and Plains keeps its key with
                // value 0.
                Assert.Equal(0.1f, harvest["Grassland"], 3);
                Assert.Equal(0f, harvest["Plains"], 3);
                // The tree's own Irrigation keeps 0.2, so the settlement's totals did not write
                // into the shipped building.
                Assert.Equal(0.2f, irrigation.getTileHarvestMultipliers()["Grassland"]);
            });
        }

        [Fact]
        public void ShippedFilesReadAlikeWhereACommaMarksTheDecimals()
        {
            GameHost.run(() =>
            {
                GameHost.newWorld();
                // de-DE writes decimals with a comma, so every parse below must not depend on the
                // current culture.
                GameHost.inCulture("de-DE", () =>
                {
                    Assert.Equal(1.8, new Tile(2, 0, Vector2.Zero).getFoodYield(), 3);
                    // The nonPublic flag lets Activator use the non-public constructor, which
                    // builds a new tree that parses its files under de-DE instead of returning the
                    // singleton loaded earlier.
                    BuildingTree tree = (BuildingTree)Activator.CreateInstance(typeof(BuildingTree), true);
                    Assert.Equal(0.1f, tree.getBuilding("Granary").getHarvestMultiplier());
                    Assert.Equal(0.2f, tree.getBuilding("Irrigation").getTileHarvestMultipliers()["Grassland"]);
                    // A new reader parses the fuzzy file again under de-DE.
                    FuzzyVariable garrison = new FuzzyReader("Sovereign Fuzzy").getFuzzyVariable("Garrison Percentage");
                    garrison.updateFuzzyValue(0.6f);
                    // A garrison share of 0.6 gives a Low membership of 0.5.
                    Assert.Equal(0.5f, garrison.getFuzzyValue(garrison.getMemberSet("Low")), 3);
                });
            });
        }

        [Fact]
        public void ClockCountsEveryUnitFromZero()
        {
            GameHost.run(() =>
            {
                Clock clock = new Clock(35);
                // Each field is set to the value from which one more hour carries it over, so a
                // single hour cascades through every unit.
                clock.loadTimeCounter(null, new TimeUnit(0, 4, 3, 29, 9));
                clock.incrementHour();
                TimeUnit time = clock.getTime();
                // The carry ends with year 1 and every smaller unit at 0.
                Assert.Equal(new[] { 1, 0, 0, 0, 0 }, new[] { time.year, time.season, time.month, time.day, time.daySegment });
                // a year on but a season back is a difference all the same
                Assert.False(new TimeUnit(1, -1, 0, 0, 0).isZero());
                // A default TimeUnit counts as zero.
                Assert.True(new TimeUnit().isZero());
            });
        }

        [Fact]
        public void CopiesAreTheirOwn()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                BuildingTree tree = BuildingTree.getSingleton();
                Building irrigation = tree.getBuilding("Irrigation");
                Building copy = irrigation.createClone();
                // Editing the clone's dictionary and value must leave the tree's Irrigation
                // unchanged.
                copy.getTileHarvestMultipliers()["Grassland"] = 1;
                copy.getBuildingValue().changeInternalValue("Agriculture", 0);
                // Adding a child to a clone of Granary must not add it to the tree's Granary,
                // which Assert.Single checks.
                tree.getBuilding("Granary").createClone().addChild(irrigation);
                Assert.Equal(0.2f, irrigation.getTileHarvestMultipliers()["Grassland"]);
                Assert.Equal(90, irrigation.getBuildingValue().getInternalValue("Agriculture"));
                Assert.Single(tree.getBuilding("Granary").getChildren());

                Resource resource = new Resource(world.getWorldMap().getTile(new Vector2(3, 4)), "Iron", true, 1, 2, false);
                resource.setQuantity(2.5f);
                // The quantity of 2.5 must survive getCopy.
                Assert.Equal(resource.getQuantity(), resource.getCopy().getQuantity());
            });
        }

        [Fact]
        public void MinisterRaisesTroopsWithinTheSettlementsMeans()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                Settlement capital = world.getFactionManager().getFaction("Zhao").getSettlementList()[0];
                Mission mission = capital.getAgents().First(a => a.getAgentRole() is MinisterRole).getMission();
                Troop objective = new Troop();
                objective.setInfantryQuan(10);
                objective.setArcherQuan(10);
                // The objective is 10 infantry plus 10 archers, 20 troops in all.
                mission.addTroopObjective(objective, capital);
                mission.getCurrentTroop().setInfantryQuan(12);
                capital.setProductionRate(50);
                capital.setWealth(150);
                int garrison = capital.getGarrison().getTotalQuantity();

                // 12 of 20 raised; the wealth pays for 15 more
                mission.updateMission(capital);
                // The first update raises troops into the mission's current troop, not into the
                // garrison.
                Assert.Equal(garrison, capital.getGarrison().getTotalQuantity());
                // 12 already raised plus 15 = 27 infantry, and all 150 wealth is spent.
                Assert.Equal(27, mission.getCurrentTroop().getInfantryQuan());
                Assert.Equal(0, capital.getWealth());

                mission.updateMission(capital);
                // The second update adds 20 to the garrison, the objective's total rather than the
                // 27 raised, and the mission ends.
                Assert.Equal(garrison + 20, capital.getGarrison().getTotalQuantity());
                Assert.False(mission.hasMission());
            });
        }

        [Fact]
        public void SovereignDefendsAgainstTheStrongestEnemyCities()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                Faction qi = world.getFactionManager().getFaction("Qi");
                Settlement capital = qi.getSettlementList()[0];
                SovereignRole sovereign = (SovereignRole)qi.getSovereign().getAgentRole();
                // Every garrison is set to zero infantry, so the one garrison raised later stands
                // out as the only threat.
                foreach (Settlement s in SettlementManager.getList())
                    s.getGarrison().setInfantryQuan(0);

                // Reruns the sovereign's motivation update with a one-month TimeUnit, then reads
                // the capital's "Defend" value.
                Func<int> defence = () =>
                {
                    sovereign.updateMotivation(qi.getSovereign().getAgentMotivation(), new TimeUnit(0, 0, 1, 0, 0));
                    return sovereign.getSettlementMilitaryPlan(capital).getInternalValue("Defend");
                };
                int unthreatened = defence();
                // Yan's second city, near Qi's capital, with six enemy cities after it in the list
                world.getFactionManager().getFaction("Yan").getSettlementList()[1].getGarrison().setInfantryQuan(1000);
                // The message shows the baseline if the check fails.
                Assert.True(defence() > unthreatened, unthreatened + "");
            });
        }

        [Fact]
        public void TradeFollowsTheSettlementsRitual()
        {
            GameHost.run(() =>
            {
                WorldManager world = GameHost.newWorld();
                Settlement settlement = SettlementManager.getList()[0];
                FreeTrade trade = new FreeTrade();

                // Each call swaps in the ritual and sets wealth to zero, so the value returned is
                // the wealth gained from one month of trade.
                Func<Policy, int> monthOfTrade = ritual =>
                {
                    settlement.swapPolicy(ritual);
                    settlement.setWealth(0);
                    trade.updateSettlement(settlement, GameHost.field<SettlementUpdater>(settlement, "settlementUpdater"), world.getWorldMap(), new TimeUnit(0, 0, 1, 0, 0));
                    return settlement.getWealth();
                };
                int imperial = monthOfTrade(new ImperialRitual());
                int zhou = monthOfTrade(new ZhouRitual());
                int frugal = monthOfTrade(new FrugalRitual());
                Assert.True(imperial > 0);
                // Income must rise in the order Imperial, Zhou, Frugal.
                Assert.True(imperial < zhou && zhou < frugal, imperial + " " + zhou + " " + frugal);
            });
        }
    }
}
