using Mandate.World;
using Mandate.Window_System;
using Microsoft.Xna.Framework;

namespace Mandate.Display_System
{
    /// <summary>
    /// This class allows the player to view attributes of worldObjects.
    /// </summary>
    abstract class ObjectDisplayMenu : WindowItem
    {

        #region Data

        /// <summary>
        /// The worldObject to be displayed in this menu.
        /// </summary>
        protected WorldObject worldObject;

        #endregion

        #region Constructor

        protected ObjectDisplayMenu()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Drawing is skipped entirely while the menu is hidden, so subclasses need no visibility
        /// check of their own.
        /// </summary>
        public void drawObjectMenu()
        {
            if (isVisible)
                drawItem();
        }

        /// <summary>
        /// The settlement is stored through its WorldObject base, and subclasses read it from
        /// worldObject.
        /// </summary>
        public void setSettlement(Settlement t)
        {
            worldObject = t;
        }

        #endregion

        #region Logic Methods

        protected override abstract void drawItem();

        protected override void updateItem()
        {
        }

        #endregion

    }
}
