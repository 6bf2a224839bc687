/*
 * Describes one resource on a tile: a name, trade and switch flags, an integer value and a base
 * quantity. getQuantity scales the base quantity by the home tile's population. getCopy builds a
 * new resource from the same fields.
 */
using System;


namespace Mandate.Map_Creation
{
    class Resource
    {
        private Tile homeTile;
        private String resourceName;
        private bool tradable;
        private int value;
        private float quantity;
        private bool switchResource;

        public Resource(Tile tile, String name, bool trade, int val, int quan, bool switchR)
        {
            this.homeTile = tile;
            this.resourceName = name;
            this.tradable = trade;
            this.value = val;
            this.quantity = quan;
            this.switchResource = switchR;
        }

        public Tile getHomeTile()
        {
            return this.homeTile;
        }

        public String getName()
        {
            return this.resourceName;
        }

        public bool isTradeable()
        {
            return this.tradable;
        }

        public bool isSwitchResource()
        {
            return this.switchResource;
        }

        public int getValue()
        {
            return this.value;
        }

        public float getQuantity()
        {
            float returnQuantity = this.quantity;

            // The multiplier is the population divided by 10000, and it is used only when it
            // exceeds 1. For example, a base of 4 with a quotient of 3 reports 12, while any
            // quotient of 1 or less returns the base unchanged.
            float populationMod = this.homeTile.getPopulation() / 10000;

            if (populationMod > 1)
                returnQuantity = returnQuantity*populationMod;

            return returnQuantity;
        }

        public void setQuantity(float q)
        {
            this.quantity = q;
        }

        public Resource getCopy()
        {
            Resource copy = new Resource(this.homeTile, this.resourceName, this.tradable,
                this.value, (int)this.quantity, this.switchResource);
            // The constructor only takes an int quantity, so the cast truncates a value such as
            // 2.5 to 2. Setting the quantity again restores the fractional part in the copy.
            copy.setQuantity(this.quantity);
            return copy;
        }
    }
}
