/*
 * Holds a named technology's stock count and its attack and defense ratings for infantry, archers
 * and cavalry; the ratings are fixed at construction, and only the quantity changes afterwards.
 */
namespace Mandate.World.Settlement_Logic
{
    class Technology
    {
        string name;
        int quantity;

        int infAtk;
        int infDef;
        int arcAtk;
        int arcDef;
        int cavAtk;
        int cavDef;

        /// <summary>
        /// Arguments map in order to name, quantity, then the attack and defense pairs for
        /// infantry, archers and cavalry.
        /// </summary>
        public Technology(string n, int q, int iA, int iD, int aA, int aD, int cA, int cD)
        {
            name = n;
            quantity = q;
            infAtk = iA;
            infDef = iD;
            arcAtk = aA;
            arcDef = aD;
            cavAtk = cA;
            cavDef = cD;
        }

        public string getName() { return name; }
        public int getQuantity() { return quantity; }
        public int getInfantryAttack() { return infAtk; }
        public int getInfantryDefense() { return infDef; }
        public int getArcherAttack() { return arcAtk; }
        public int getArcherDefense() { return arcDef; }
        public int getCavalryAttack() { return cavAtk; }
        public int getCavalryDefense() { return cavDef; }

        /// <summary>
        /// Neither addQuantity nor subtractQuantity checks bounds, so quantity can drop below zero
        /// or overflow.
        /// </summary>
        public void addQuantity(int add)
        {
            quantity = quantity + add;
        }

        public void subtractQuantity(int sub)
        {
            quantity = quantity - sub;
        }
    }
}
