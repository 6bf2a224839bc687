/*
 * Runs a faction's civics on their month, season or year schedule and, yearly, recomputes how
 * strongly three fuzzy controllers favour dictatorship, prefecture and regionalism. The
 * constructor loads variables and rules from the "Civic Fuzzy" source through FuzzyReader. All
 * three controllers get the same seven inputs, the "Power" output and the shared Power rules, plus
 * their own Sov, Pref or Min rules. Before each yearly civic runs, updateIntensities scores the
 * faction's settlements, runs the controllers, normalizes the three results to sum to one and
 * writes them into every civic. getIntensities reads them back from the first civic.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Mandate.World.Fuzzy_Logic;

namespace Mandate.World.Faction_Logic
{
    class FactionUpdater
    {
        private CivicSet civicSet;
        private Faction homeFaction;

        //fuzzy rule and variable fields, used when calculating which civic to pick from set
        private FuzzyController dictatorAI;
        private FuzzyController prefectureAI;
        private FuzzyController regionalismAI;

        /// <summary>
        /// Last normalized triple, in dictator, prefect, minister order, as computed by
        /// updateIntensities.
        /// </summary>
        private float[] fuzzyIntensities;

        public FactionUpdater(Faction home)
        {
            civicSet = new CivicSet(home);
            homeFaction = home;
            dictatorAI = new FuzzyController();
            prefectureAI = new FuzzyController();
            regionalismAI = new FuzzyController();

            // One reader serves all three controllers. Variables are added in a fixed order, and
            // updateIntensities supplies its input values in that same order.
            FuzzyReader fuzzyReader = new FuzzyReader("Civic Fuzzy");
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Culture Output"));
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Military Success"));
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Wealth Distribution"));
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Troop Distribution"));
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Faction Density"));
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Political Power"));
            dictatorAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Material Power"));
            dictatorAI.addOutputVariable(fuzzyReader.getFuzzyVariable("Power"));

            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Culture Output"));
            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Military Success"));
            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Wealth Distribution"));
            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Troop Distribution"));
            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Faction Density"));
            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Political Power"));
            prefectureAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Material Power"));
            prefectureAI.addOutputVariable(fuzzyReader.getFuzzyVariable("Power"));

            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Culture Output"));
            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Military Success"));
            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Wealth Distribution"));
            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Troop Distribution"));
            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Faction Density"));
            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Political Power"));
            regionalismAI.addFuzzyVariable(fuzzyReader.getFuzzyVariable("Material Power"));
            regionalismAI.addOutputVariable(fuzzyReader.getFuzzyVariable("Power"));


            // Material and political power rules are the only ones that differ between the
            // controllers, chosen by the Sov, Pref and Min prefixes.
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Sov Low Material Power"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Sov Medium Material Power"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Sov High Material Power"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Sov Low Political Power"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Sov Medium Political Power"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Sov High Political Power"));

            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Pref Low Material Power"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Pref Medium Material Power"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Pref High Material Power"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Pref Low Political Power"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Pref Medium Political Power"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Pref High Political Power"));

            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Min Low Material Power"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Min Medium Material Power"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Min High Material Power"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Min Low Political Power"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Min Medium Political Power"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Min High Political Power"));

            // These six rules map political and material power to the Power output, and all three
            // controllers receive the same set.
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Low Power Political"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Low Power Material"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Medium Power Political"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("Medium Power Material"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("High Power Political"));
            dictatorAI.addRule(fuzzyReader.getFuzzyRule("High Power Material"));

            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Low Power Political"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Low Power Material"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Medium Power Political"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("Medium Power Material"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("High Power Political"));
            prefectureAI.addRule(fuzzyReader.getFuzzyRule("High Power Material"));

            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Low Power Political"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Low Power Material"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Medium Power Political"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("Medium Power Material"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("High Power Political"));
            regionalismAI.addRule(fuzzyReader.getFuzzyRule("High Power Material"));
        }

        public void updateFaction(TimeUnit timeDifference)
        {
            // Runs nothing unless at least a month, season or year has passed, so day-only steps
            // skip every civic.
            if ((timeDifference.month != 0) || (timeDifference.season != 0) || (timeDifference.year != 0))
            {
                for (int i = 0; i < civicSet.getCivicList().Count; i++)
                {
                    Civic currentCivic = civicSet.getCivic(i);

                    // A season or year change also counts as a month passing. Intervals are
                    // compared as exact strings, so a civic with any other interval value never
                    // updates here.
                    if ((currentCivic.getInterval() == "month") && ((timeDifference.month != 0) || (timeDifference.season != 0) || (timeDifference.year != 0)))
                        currentCivic.updateFaction(homeFaction, timeDifference);

                    if ((currentCivic.getInterval() == "season") && ((timeDifference.season != 0) || (timeDifference.year != 0)))
                        currentCivic.updateFaction(homeFaction, timeDifference);

                    // Intensities are recomputed before each yearly civic, so with two yearly
                    // civics they are computed twice in the same step.
                    if ((currentCivic.getInterval() == "year") && (timeDifference.year != 0))
                    {
                        updateIntensities();

                        currentCivic.updateFaction(homeFaction, timeDifference);
                    }

                }
            }
        }

        public CivicSet getCivicSet()
        {
            return civicSet;
        }

        public void addCivic(Civic civic)
        {
            civicSet.addCivic(civic);
        }
        public void removeCivic(Civic civic)
        {
            civicSet.removeCivic(civic);
        }
        public void swapCivic(Civic civic)
        {
            civicSet.swapCivic(civic);
        }

        /// <summary>
        /// Reads the three weights from the civic at index 0 only; updateIntensities writes the
        /// same values into every civic, so any civic would give the same answer after a yearly
        /// update.
        /// </summary>
        public float[] getIntensities()
        {
            Civic dictatorship = civicSet.getCivic(0);


            return new float[] { dictatorship.getIntensity("Dictatorship"), dictatorship.getIntensity("Prefecture"), dictatorship.getIntensity("Regionalism") };
        }

        protected void updateIntensities()
        {
            float culture = 0.0f;

            // The battle history score is shifted up by 10 before it is used as the
            // military-success input.
            float battleVeto = homeFaction.getBattleHistory();
            // Army and wealth distributions are fixed at 33 for every role, so only culture,
            // battle history and density vary between years.
            float[] armyDistribution = new float[] { 33.0f, 33.0f, 33.0f };
            float[] wealthDistribution = new float[] { 33.0f, 33.0f, 33.0f };
            float factionDensity = 0.0f;

            // Distances are measured from the sovereign's settlement, so the faction must have a
            // sovereign with a settlement.
            Settlement sovSettlement = homeFaction.getSovereign().getSettlement();
            for (int i = 0; i < homeFaction.getSettlementList().Count; i++)
            {
                Settlement currentSettlement = homeFaction.getSettlementList().ElementAt(i);
                culture += currentSettlement.getTotalCultureOutput();

                if (currentSettlement != sovSettlement)
                {
                    Vector2 distance = sovSettlement.getTileCoord() - currentSettlement.getTileCoord();

                    // Manhattan tile distance. It is divided by the full settlement count,
                    // including the sovereign's own zero: distances 0, 3 and 5 give a density of 8
                    // / 3 ≈ 2.67. An empty settlement list makes both averages 0/0, which is NaN
                    // for floats.
                    factionDensity += Math.Abs(distance.X) + Math.Abs(distance.Y);

                }
            }

            culture = culture / homeFaction.getSettlementList().Count;
            factionDensity = factionDensity / homeFaction.getSettlementList().Count;

            // All three input arrays are identical except for the distribution slots, and those
            // all hold 33.
            float[] dictatorIntensities = new float[] { culture, battleVeto + 10.0f, wealthDistribution[0], armyDistribution[0], factionDensity };
            float[] prefectIntensities = new float[] { culture, battleVeto + 10.0f, wealthDistribution[1], armyDistribution[1], factionDensity };
            float[] ministerIntensities = new float[] { culture, battleVeto + 10.0f, wealthDistribution[2], armyDistribution[2], factionDensity };


            dictatorAI.executeRules(dictatorIntensities);
            float dictatorIntensity = dictatorAI.getDeffuzification();

            prefectureAI.executeRules(prefectIntensities);
            float prefectIntensity = prefectureAI.getDeffuzification();

            regionalismAI.executeRules(ministerIntensities);
            float ministerIntensity = regionalismAI.getDeffuzification();


            // Normalizes the outputs to shares of one: 2, 1 and 1 become 0.5, 0.25 and 0.25. If
            // all three outputs are zero the shares are NaN.
            float intensitySum = dictatorIntensity + prefectIntensity + ministerIntensity;
            dictatorIntensity = dictatorIntensity / intensitySum;
            prefectIntensity = prefectIntensity / intensitySum;
            ministerIntensity = ministerIntensity / intensitySum;

            fuzzyIntensities = new float[] { dictatorIntensity, prefectIntensity, ministerIntensity };

            // Every civic, not only the yearly ones, receives the same three weights under the
            // keys Dictatorship, Prefecture and Regionalism.
            for (int i = 0; i < civicSet.getCivicList().Count; i++)
            {
                Civic currentCivic = civicSet.getCivicList().ElementAt(i).Value;
                currentCivic.setIntensity("Dictatorship", dictatorIntensity);
                currentCivic.setIntensity("Prefecture", prefectIntensity);
                currentCivic.setIntensity("Regionalism", ministerIntensity);
            }
        }



    }
}
