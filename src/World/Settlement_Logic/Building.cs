/*
 * Describes a building type: its name, build time, cost and upkeep, the buildings it leads to, a
 * motivation value, and a set of float multipliers and int modifiers that are read through
 * getters. A building can be created empty, from a name and a time with every effect zeroed, or
 * from a twenty-slot object array in which null slots leave fields at their defaults. createClone
 * packs the current fields into that array form, copying both dictionaries and the motivation
 * value and giving the clone a new child list that holds the same Building objects.
 */
using System.Collections.Generic;
using Mandate.World.Value_Logic;
using Mandate.World.Settlement_Logic.Policies;
using Mandate.Map_Creation;
using Mandate.Window_System;

namespace Mandate.World.Settlement_Logic {
    class Building {
        protected string buildingName;
        protected int buildingTime;
        protected int buildingCost;
        protected int buildingUpkeep;
        /// <summary>
        /// addChild needs this list to be non-null; only the name-and-time constructor always
        /// creates it.
        /// </summary>
        protected List<Building> childBuildings;
        protected MotivationValue buildingValue;
        /// <summary>
        /// Keyed by string; this may be null, and the name-and-time constructor sets it to null
        /// explicitly.
        /// </summary>
        protected Dictionary<string, float> tileHarvestMultipliers;
        /// <summary>
        /// The name-and-time constructor never assigns this, so it stays null there.
        /// </summary>
        protected Dictionary<string, float> tileHealthMultipliers;
        protected float harvestMultiplier;
        protected float orderMultiplier;
        protected float healthMultiplier;
        protected float productionMultiplier;
        protected float cultureMultiplier;
        protected float tradeMultiplier;
        protected float defenseMultiplier;
        protected int surplusModifier;
        protected int cultureModifier;
        protected int moraleModifier;
        protected int experienceModifier;
        protected int techModifier;

        // Default constructor.
        public Building() { }

        // Add in a constructor using a string name and time.
        public Building(string s, int t) {
            buildingName = s;
            buildingTime = t;
            childBuildings = new List<Building>();
            buildingValue = new MotivationValue(null);
            tileHarvestMultipliers = null;
            harvestMultiplier = 0;
            orderMultiplier = 0;
            healthMultiplier = 0;
            productionMultiplier = 0;
            cultureMultiplier = 0;
            tradeMultiplier = 0;
            defenseMultiplier = 0;
            surplusModifier = 0;
            cultureModifier = 0;
            moraleModifier = 0;
            experienceModifier = 0;
            techModifier = 0;
        }

        /// <summary>
        /// Slots follow a fixed order: 0 and 1 hold the tile dictionaries, 2 to 8 the seven float
        /// multipliers, 9 to 13 the int modifiers, 14 to 17 the name, time, cost and upkeep, 18 the
        /// child list and 19 the motivation value. An array with fewer than twenty entries throws
        /// on indexing.
        /// </summary>
        public Building(object[] parameters) {
            if (parameters[0] != null)
                tileHarvestMultipliers = (Dictionary<string, float>)parameters[0];
            if (parameters[1] != null)
                tileHealthMultipliers = (Dictionary<string, float>)parameters[1];
            if (parameters[2] != null)
                harvestMultiplier = float.Parse(parameters[2] + "");
            if (parameters[3] != null)
                orderMultiplier = float.Parse(parameters[3] + "");
            if (parameters[4] != null)
                healthMultiplier = float.Parse(parameters[4] + "");
            if (parameters[5] != null)
                productionMultiplier = float.Parse(parameters[5] + "");
            if (parameters[6] != null)
                cultureMultiplier = float.Parse(parameters[6] + "");
            if (parameters[7] != null)
                tradeMultiplier = float.Parse(parameters[7] + "");
            if (parameters[8] != null)
                defenseMultiplier = float.Parse(parameters[8] + "");
            // Unboxing needs the slot to hold exactly an int; a boxed long or short throws
            // InvalidCastException.
            if (parameters[9] != null)
                surplusModifier = (int)parameters[9];
            if (parameters[10] != null)
                cultureModifier = (int)parameters[10];
            if (parameters[11] != null)
                moraleModifier = (int)parameters[11];
            if (parameters[12] != null)
                experienceModifier = (int)parameters[12];
            if (parameters[13] != null)
                techModifier = (int)parameters[13];

            // A null slot leaves the field at its type default, so an array with only nulls yields
            // a null name and a time, cost and upkeep of 0.
            if (parameters[14] != null)
                buildingName = (string)parameters[14];
            if (parameters[15] != null)
                buildingTime = (int)parameters[15];
            if (parameters[16] != null)
                buildingCost = (int)parameters[16];
            if (parameters[17] != null)
                buildingUpkeep = (int)parameters[17];
            // The list is stored by reference, so the caller's list and this building share it.
            if (parameters[18] != null)
                childBuildings = (List<Building>)parameters[18];
            if (parameters[19] != null)
                buildingValue = (MotivationValue)parameters[19];
        }

        // Get the name.
        public string getName() {
            return buildingName;
        }

        // Get the children.
        public List<Building> getChildren() {
            return childBuildings;
        }

        // Get the build cost.
        public int getBuildCost() {
            return buildingCost;
        }

        // Get the build time.
        public int getBuildTime() {
            return buildingTime;
        }

        /// <summary>
        /// Returns the live reference; changes made through it alter this building.
        /// </summary>
        public MotivationValue getBuildingValue() {
            return buildingValue;
        }

        // Change build time.
        public void setBuildTime(int t) {
            buildingTime = t;
        }
        
        public void setBeliefVaue(MotivationValue b) {
            buildingValue = b;
        }

        // Add a child building.
        public void addChild(Building b) {
            // A clone has its own list, so children added here do not appear in clones made
            // earlier.
            childBuildings.Add(b);
        }

        /// <summary>
        /// May return null when the building was created without these multipliers; callers get the
        /// live dictionary, not a copy.
        /// </summary>
        public Dictionary<string, float> getTileHarvestMultipliers() {
            return tileHarvestMultipliers;
        }

        public Dictionary<string, float> getTileHealthMultipliers() {
            return tileHealthMultipliers;
        }

        public float getHarvestMultiplier() {
            return harvestMultiplier;
        }

        public float getOrderMultiplier() {
            return orderMultiplier;
        }

        public float getHealthMultiplier() {
            return healthMultiplier;
        }

        public float getProductionMultiplier() {
            return productionMultiplier;
        }

        public float getCultureMultiplier() {
            return cultureMultiplier;
        }

        public float getTradeMultiplier() {
            return tradeMultiplier;
        }

        public float getDefenseMultiplier() {
            return defenseMultiplier;
        }

        public int getSurplusModifier() {
            return surplusModifier;
        }

        public int getCultureModifier() {
            return cultureModifier;
        }

        public int getMoraleModifier() {
            return moraleModifier;
        }

        public int getExpModifier() {
            return experienceModifier;
        }

        public int getTechModifier() {
            return techModifier;
        }

        public int getBuildingUpkeep() {
            return buildingUpkeep;
        }

        public Building createClone() {
            // Number fields are boxed into the array and unpacked by the array constructor, which
            // parses the multipliers again from their text form.
            Building clone = new Building(new object[] {
                tileHarvestMultipliers == null ? null : new Dictionary<string, float>(tileHarvestMultipliers),
                tileHealthMultipliers == null ? null : new Dictionary<string, float>(tileHealthMultipliers),
                harvestMultiplier, orderMultiplier, healthMultiplier, productionMultiplier, cultureMultiplier,
                tradeMultiplier, defenseMultiplier, surplusModifier, cultureModifier, moraleModifier, experienceModifier, techModifier, buildingName, buildingTime, buildingCost,
                buildingUpkeep, childBuildings == null ? null : new List<Building>(childBuildings),
                buildingValue == null ? null : buildingValue.getClone()});

            return clone;
        }
    }
}
