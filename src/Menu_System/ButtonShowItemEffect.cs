/*
 * A click effect that shows or hides a group of windows and window items. In toggle mode each
 * registered window and item has its visibility and active flag flipped, so repeated clicks
 * alternate. Otherwise each one is set to a fixed flag recorded when it was added, and visibility
 * and activity always receive the same value. The flag lists run parallel to the target lists by
 * index, so targets must only be added through the add methods.
 */
using System.Collections.Generic;
using System.Linq;
using Mandate.Window_System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonShowItemEffect : ButtonEffect
    {
        private List<WindowItem> windowItems;
        private List<Window> windows;
        /// <summary>
        /// Index i holds the target flag for windows[i]. The list is filled only in non-toggle
        /// mode.
        /// </summary>
        private List<bool> visibleWinBools;
        private List<bool> visibleItemBools;
        /// <summary>
        /// Set once in the constructor. In toggle mode the flag lists are never filled and are
        /// never read.
        /// </summary>
        private bool isToggle;
        public ButtonShowItemEffect(bool toggle)
        {
            this.windowItems = new List<WindowItem>();
            this.windows = new List<Window>();
            this.visibleItemBools = new List<bool>();
            this.visibleWinBools = new List<bool>();
            this.isToggle = toggle;
        }

        /// <summary>
        /// Without a flag, the item is shown and activated on click in non-toggle mode.
        /// </summary>
        public void addWindowItem(WindowItem i)
        {
            windowItems.Add(i);
            if(!isToggle)
                visibleItemBools.Add(true);
        }

        /// <summary>
        /// In non-toggle mode vis becomes both the visibility and the activity set on click. In
        /// toggle mode it is ignored.
        /// </summary>
        public void addWindowItem(WindowItem i, bool vis)
        {
            windowItems.Add(i);
            if(!isToggle)
                visibleItemBools.Add(vis);
        }

        public void addWindow(Window w)
        {
            windows.Add(w);
            if(!isToggle)
                visibleWinBools.Add(true);
        }

        public void addWindow(Window w, bool vis)
        {
            windows.Add(w);
            if(!isToggle)
                visibleWinBools.Add(vis);
        }

        public override void click()
        {
            if (isToggle)
            {
                // Flipping rather than setting means an item that starts hidden becomes visible on
                // the first click and hidden again on the second.
                for (int i = 0; i < windows.Count; i++)
                {
                    (windows.ElementAt<Window>(i)).toggleVisible();
                    (windows.ElementAt<Window>(i)).toggleActive();
                }

                for (int i = 0; i < windowItems.Count; i++)
                {
                    windowItems.ElementAt<WindowItem>(i).toggleVisible();
                    windowItems.ElementAt<WindowItem>(i).toggleActive();
                }
            }
            else
            {
                // visibleWinBools[i] is paired with windows[i] because addWindow appends to both
                // lists together.
                for (int i = 0; i < windows.Count; i++)
                {
                    (windows.ElementAt<Window>(i)).setVisible((visibleWinBools.ElementAt<bool>(i)));
                    (windows.ElementAt<Window>(i)).setActive((visibleWinBools.ElementAt<bool>(i)));
                }

                for (int i = 0; i < windowItems.Count; i++)
                {
                    // An item added with vis false is hidden and deactivated on each click,
                    // whatever its current state.
                    windowItems.ElementAt<WindowItem>(i).setVisible(visibleItemBools.ElementAt<bool>(i));
                    windowItems.ElementAt<WindowItem>(i).setActive(visibleItemBools.ElementAt<bool>(i));

                }
            }
        }

    }
}
