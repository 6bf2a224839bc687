using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Mandate.Window_System;
using Mandate.World.Fuzzy_Logic;
using Microsoft.Xna.Framework;
using Mandate.World.Faction_Logic;
using Mandate.World.Faction_Logic.Civics;

namespace Mandate.World
{
    /// <summary>
    /// Holds the settlements, an optional sovereign and a rolling battle record. Per-tick behaviour
    /// is handed to its FactionUpdater.
    /// </summary>
    class Faction : WorldObject
    {
        private List<Settlement> settlementList;
        private String factionName;
        private Color factionColor;
        private Agent sovereign;
        private Queue<int> battleHistory;
        private FactionUpdater factionUpdater;

        public Faction(String name, Color color, Random r)
        {
            this.sovereign = null;
            this.factionName = name;
            this.factionUpdater = new FactionUpdater(this);
            this.settlementList = new List<Settlement>();
            this.battleHistory = new Queue<int>();
            this.factionColor = color;
            this.sprite = Program.getGame().Content.Load<Texture2D>("Border");

            factionUpdater.addCivic(new CommandChain(r));
            factionUpdater.addCivic(new PolicyMaking(r));
        }
        /// <summary>
        /// Get list of all settlements
        /// </summary>
        public List<Settlement> getSettlementList()
        {
            // Returns the live list, so a caller's changes alter this faction directly and skip
            // addSettlement and removeSettlement.
            return this.settlementList;
        }
        /// <summary>
        /// Get name
        /// </summary>
        public string getFactionName()
        {
            return this.factionName;
        }
        /// <summary>
        /// Get color
        /// </summary>
        public Color getFactionColor()
        {
            return this.factionColor;
        }
        /// <summary>
        /// Set a new color from player
        /// </summary>
        /// <param name="c"></param>
        public void setFactionColor(Color c)
        {
            this.factionColor = c;
        }
        /// <summary>
        /// Get the intensity value of each fuzzy rule
        /// </summary>
        /// <returns></returns>
        public float[] getIntensities()
        {
            return this.factionUpdater.getIntensities();
        }
        /// <summary>
        /// Get how much warfare was active
        /// </summary>
        /// <returns></returns>
        public int getBattleHistory()
        {
            // Sums at most the ten most recent entries, so entries 3, 0 and 5 give 8. An empty
            // history gives 0.
            int sum = 0;
            foreach (int b in this.battleHistory)
                sum += b;

            return sum;
        }
        /// <summary>
        /// Set name
        /// </summary>
        public void setFactionName(String name)
        {
            this.factionName = name;
        }
        /// <summary>
        /// Add a new settlement
        /// </summary>
        public void addSettlement(Settlement settlement)
        {
            // Duplicates are not checked, so a settlement added twice stays listed until it is
            // removed twice.
            this.settlementList.Add(settlement);
        }
        /// <summary>
        /// Remove a settlement
        /// </summary>
        public void removeSettlement(Settlement settlement)
        {
            if(this.settlementList.Contains(settlement))
                this.settlementList.Remove(settlement);
        }
        /// <summary>
        /// Get the character to whom this faction is loyal
        /// </summary>
        public Agent getSovereign()
        {
            return this.sovereign;
        }
        /// <summary>
        /// Set a sovereign
        /// </summary>
        public void addSovereign(Agent a)
        {
            // Only fills an empty slot. Replacing a sovereign needs removeSovereign first, or the
            // call is ignored.
            if (this.sovereign == null)
                this.sovereign = a;
        }
        /// <summary>
        /// Remove a sovereign
        /// </summary>
        public void removeSovereign()
        {
            this.sovereign = null;
        }
        /// <summary>
        /// Keep track of how much warfare was active
        /// </summary>
        /// <param name="i"></param>
        public void addBattleHistory(int i)
        {
            // The queue keeps only the ten newest entries, so adding an eleventh drops the oldest.
            this.battleHistory.Enqueue(i);
            while (this.battleHistory.Count > 10)
                this.battleHistory.Dequeue();
        }

        public override void updateWorldObject(TimeUnit timeDifference)
        {
            // A faction with no settlements removes itself from the manager, but its updater still
            // runs for this tick.
            if (this.settlementList.Count == 0)
                FactionManager.getSingleton().removeFaction(this);

            this.factionUpdater.updateFaction(timeDifference);
        }
        public override void drawWorldObject(WorldMapItem mapWindowItem)
        {

        }
    }
	
}
