/*
 * Tracks a troop's infantry, archer and cavalry counts, with a morale and an experience value for
 * each, plus technologies keyed by name. The quantity setters clamp negative values to zero, while
 * morale and experience accept any value. Troops can be ranked by total size and merged.
 * Technology quantities are changed through the stored entry found by name.
 */
using System.Collections.Generic;

namespace Mandate.World.Settlement_Logic
{
    class Troop
    {
        private int infantryQuan, infantryMorale, infantryExp;
        private int archerQuan, archerMorale, archerExp;
        private int cavalryQuan, cavalryMorale, cavalryExp;

        /// <summary>
        /// Keyed by Technology.getName(), so two technologies with the same name cannot both be
        /// held.
        /// </summary>
        private Dictionary<string, Technology> techList;

        public Troop()
        {
            infantryQuan = 0;
            infantryMorale = 0;
            infantryExp = 0;

            archerQuan = 0;
            archerMorale = 0;
            archerExp = 0;

            cavalryQuan = 0;
            cavalryMorale = 0;
            cavalryExp = 0;

            techList = new Dictionary<string, Technology>();
        }

        /// <summary>
        /// For example, 10 infantry, 5 archers and 0 cavalry give 15.
        /// </summary>
        public int getTotalQuantity()
        {
            return infantryQuan + archerQuan + cavalryQuan;
        }

        public int getInfantryQuan()
        {
            return infantryQuan;
        }

        public int getInfantryMorale()
        {
            return infantryMorale;
        }

        public int getInfantryExp()
        {
            return infantryExp;
        }

        public int getArcherQuan()
        {
            return archerQuan;
        }

        public int getArcherMorale()
        {
            return archerMorale;
        }

        public int getArcherExp()
        {
            return archerExp;
        }

        public int getCavalryQuan()
        {
            return cavalryQuan;
        }

        public int getCavalryMorale()
        {
            return cavalryMorale;
        }

        public int getCavalryExp()
        {
            return cavalryExp;
        }

        /// <summary>
        /// A negative amount such as -3 is stored as 0; the other quantity setters do the same.
        /// </summary>
        public void setInfantryQuan(int q)
        {
            infantryQuan = q;
            if (infantryQuan < 0)
                infantryQuan = 0;
        }

        /// <summary>
        /// Not clamped, unlike the quantities.
        /// </summary>
        public void setInfantryMorale(int m)
        {
            infantryMorale = m;
        }

        public void setInfantryExp(int e)
        {
            infantryExp = e;
        }

        public void setArcherQuan(int q)
        {
            archerQuan = q;
            if (archerQuan < 0)
                archerQuan = 0;
        }

        public void setArcherMorale(int m)
        {
            archerMorale = m;
        }

        public void setArcherExp(int e)
        {
            archerExp = e;
        }

        public void setCavalryQuan(int q)
        {
            cavalryQuan = q;
            if (cavalryQuan < 0)
                cavalryQuan = 0;
        }

        public void setCavalryMorale(int m)
        {
            cavalryMorale = m;
        }

        public void setCavalryExp(int e)
        {
            cavalryExp = e;
        }

        public Dictionary<string, Technology> getTechnologies()
        {
            return techList;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if a technology with the same name is already
        /// present.
        /// </summary>
        public void addTechnology(Technology t)
        {
            techList.Add(t.getName(), t);
        }

        public void removeTechnology(Technology t)
        {
            if (techList.ContainsKey(t.getName()))
                techList.Remove(t.getName());
        }

        /// <summary>
        /// Matches by name, so the stored entry is changed, which may be a different object from t.
        /// Unknown names are ignored.
        /// </summary>
        public void addTechQuantity(Technology t, int i)
        {
            if (techList.ContainsKey(t.getName()))
            {
                techList[t.getName()].addQuantity(i);
            }
        }

        public void subtractTechQuantity(Technology t, int i)
        {
            if (techList.ContainsKey(t.getName()))
            {
                techList[t.getName()].subtractQuantity(i);
            }
        }

        /// <summary>
        /// Compares total quantity only: it returns 1 if this troop is larger, -1 if smaller and 0
        /// if equal, so 15 against 12 gives 1.
        /// </summary>
        public int compareQuantity(Troop t)
        {
             if(getTotalQuantity() > t.getTotalQuantity())
                return 1;
             else if(getTotalQuantity() < t.getTotalQuantity() )
                return -1;
            else
                 return 0;
        }

        /// <summary>
        /// Adds only the three quantities. Morale, experience and technologies of t are not merged,
        /// and t itself is not modified.
        /// </summary>
        public void addTroop(Troop t) {
             infantryQuan += t.infantryQuan;
             archerQuan += t.archerQuan;
             cavalryQuan += t.cavalryQuan;
        }
    }
}
