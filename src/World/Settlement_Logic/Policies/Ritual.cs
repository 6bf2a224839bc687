/*
 * Spreads a settlement's culture over the map and updates which tiles it owns. The Ritual base
 * does nothing on update. The Imperial, Zhou and Frugal subclasses are monthly root policies with
 * their own beliefs. Each calls calculateBaseCulture with its own multiplier (1.15, 1.1 or 0.95).
 * That method computes the output, credits the home tile and then walks diamond-shaped rings of
 * tiles around it. Each ring can gain or lose tiles in the settlement's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.Map_Creation;
using Mandate.World.Value_Logic;
using Mandate.World.Faction_Logic;
using Microsoft.Xna.Framework;

namespace Mandate.World.Settlement_Logic.Policies
{
    class Ritual : Policy
    {
        public Ritual() {}

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
        }

        public void calculateBaseCulture(float culturePolicyMult, Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            Tile homeTile = home.getHomeTile();
            List<Tile> homeTileList = home.getTiles();
            Faction home_faction = home.getFaction();

            // Output is truncated at each step. Base 80, modifier +20, multiplier 1.0 and the
            // Imperial 1.15 give 100, then 100, then 115.
            int cultureOutput = home.getCultureOutput();
            cultureOutput += updater.getCultureModifier();
            cultureOutput = (int)(cultureOutput * updater.getCultureMultiplier());
            cultureOutput = (int)(cultureOutput * culturePolicyMult);

            int xSign = 1;
            int ySign = -1;
            int switchXSign = 0;
            int switchYSign = 1;

            // Reach grows with the logarithm of output in the home tile's threshold base: output
            // 115 with threshold 10 gives floor(2.06) = 2 rings. Output of at least 1 but below
            // the threshold gives radius 0, so only the home tile is credited.
            int radius = (int)Math.Floor(Math.Log(cultureOutput, homeTile.getCultureThreshold()));

            Vector2 pencil = homeTile.getArrayCoord();
            //Adds to the home tile
            homeTile.addCulture(home, cultureOutput);
            //Adds to the rest of the tiles

            for (int i = 1; i < radius + 1; i++)
            {
                // Ring i starts i tiles left of home. Its four sides of i steps use signs (+1,-1),
                // (+1,+1), (-1,+1) and (-1,-1), covering the 4i tiles at Manhattan distance i. For
                // i=1 these are left, up, right and down. The sign and switch counters end each
                // ring back at their starting values, so every ring follows the same path.
                pencil = new Vector2(homeTile.getArrayCoord().X - i, homeTile.getArrayCoord().Y);
                for (int j = 0; j < 4; j += 1)
                {
                    for (int l = 0; l < i; l += 1)
                    {
                        Tile tileToEdit = tileMap.getTile(pencil);

                        // getTile may give null for positions off the map; those and untenable
                        // tiles are stepped over without changes.
                        if (tileToEdit != null && tileToEdit.isTileTenable())
                        {
                            // A tile is claimed only if the culture result is this settlement's
                            // faction and no one owns it yet. A tile already in this settlement's
                            // list that comes out for another faction is released and marked
                            // unowned.
                            if (tileToEdit.addCulture(home, cultureOutput) == home_faction)
                            {
                                if (!home.containsTile(tileToEdit) && (tileToEdit.isTileOwned() == false))
                                {
                                    homeTileList.Add(tileToEdit);
                                    tileToEdit.setIsOwned(true);
                                }
                            }
                            else
                            {
                                if (homeTileList.Contains(tileToEdit))
                                {
                                    homeTileList.Remove(tileToEdit);
                                    tileToEdit.setIsOwned(false);
                                }
                            }
                        }

                        pencil.X += xSign;
                        pencil.Y += ySign;



                    }
                    if (switchXSign == 1)
                    {
                        xSign = -xSign;
                        switchXSign = 0;
                    }
                    else
                        switchXSign++;

                    if (switchYSign == 1)
                    {
                        ySign = -ySign;
                        switchYSign = 0;
                    }
                    else
                        switchYSign++;

                }

            }
            //sets current culture output to 80 in case its not being set by any ideology
            home.setCultureOutput(80);

        }


    }

    class ImperialRitual : Ritual
    {
        public ImperialRitual() 
        {
            policyBeliefs = new IdeologyValue(null);
            policyBeliefs.changeInternalValue("Legalism", 80);
            policyBeliefs.changeInternalValue("Confucianism", 30);
            policyBeliefs.changeInternalValue("Culture", 100);

            type = "ritual";
            name = "Imperial Ritual";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            // Imperial ritual multiplies culture by 1.15, the highest of the three rituals.
            this.calculateBaseCulture(1.15f, home, updater, tileMap, timeDifference);
        }

    }

    class ZhouRitual : Ritual
    {
        public ZhouRitual()
        {
            policyBeliefs = new IdeologyValue(null);
            policyBeliefs.changeInternalValue("Legalism", 30);
            policyBeliefs.changeInternalValue("Confucianism", 90);
            policyBeliefs.changeInternalValue("Culture", 80);

            type = "ritual";
            name = "Zhou Ritual";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            // Zhou ritual multiplies culture by 1.1.
            this.calculateBaseCulture(1.1f, home, updater, tileMap, timeDifference);
        }

    }

    class FrugalRitual : Ritual
    {
        public FrugalRitual()
        {
            policyBeliefs = new IdeologyValue(null);
            policyBeliefs.changeInternalValue("Mohism", 90);
            policyBeliefs.changeInternalValue("Daoism", 50);
            policyBeliefs.changeInternalValue("Economy", 80);

            type = "ritual";
            name = "Frugal Ritual";
            interval = "month";
            rootPolicy = true;
        }

        public override void updateSettlement(Settlement home, SettlementUpdater updater, TileMap tileMap, TimeUnit timeDifference)
        {
            // Frugal ritual multiplies culture by 0.95, so it shrinks output and can lower the
            // ring radius.
            this.calculateBaseCulture(.95f, home, updater, tileMap, timeDifference);
        }

    }
}
