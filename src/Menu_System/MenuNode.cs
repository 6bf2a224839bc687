using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.Window_System;

namespace Mandate.Menu_System
{
    /// <summary>
    /// A node of a MenuNodeTree that holds window items. Navigation asks homeTree to switch nodes;
    /// the node never changes the tree's current node itself.
    /// </summary>
    class MenuNode
    {
        #region Data

        /// <summary>
        /// The parent node, used when navigating the tree
        /// </summary>
        protected MenuNode parentNode;

        /// <summary>
        /// Explicity "pointers" to the children nodes, used when navigating the tree
        /// </summary>
        protected Dictionary<String, MenuNode> childNodes;

        /// <summary>
        /// The nodeTree this entire thing abides by, used for drawing and updating
        /// </summary>
        public MenuNodeTree homeTree;

        /// <summary>
        /// A group of WindowItems managed by the node, for drawing and updating
        /// </summary>
        protected List<WindowItem> window_Items;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the node members
        /// </summary>
        /// <param name="tree"></param>
        public MenuNode(MenuNodeTree tree)
        {
            homeTree = tree;

            window_Items = new List<WindowItem>();

            childNodes = new Dictionary<String, MenuNode>();
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes the caller makes to it
        /// show up in this node.
        /// </summary>
        public MenuNode(List<WindowItem> links, MenuNodeTree t) : this(t)
        {
            window_Items = links;
        }

        public MenuNode(MenuNode parent, MenuNodeTree t) : this(t)
        {
            parentNode = parent;
        }

        public MenuNode(MenuNode parent, List<WindowItem> links, MenuNodeTree t) : this(links, t)
        {
            parentNode = parent;
        }

        #endregion

        #region Methods

        #region Node Navigation Methods

        /// <summary>
        /// Sets primary pointer (this) to its parent. Asks the controller to update the focal point
        /// </summary>
        public void goToParent()
        {
            // parentNode is null for nodes built without a parent, and that null is passed on
            // unchanged.
            homeTree.changeCurrentNode(parentNode);
        }

        /// <summary>
        /// Sets primary pointer (this) to its desired child. Asks the controller to update the focal point
        /// </summary>
        /// <param name="key"></param>
        public void goToChild(String key)
        {
            // The Dictionary indexer throws KeyNotFoundException for an unknown key.
            homeTree.changeCurrentNode(childNodes[key]);
        }

        public MenuNode getParentNode()
        {
            return parentNode;
        }

        public void setParentNode(MenuNode parent)
        {
            parentNode = parent;
        }

        #endregion

        #region WindowItem Execution Methods

        /// <summary>
        /// Returns the live list, so callers that add or remove entries change what this node draws
        /// and updates.
        /// </summary>
        public List<WindowItem> getNodeButtons()
        {
            return window_Items;
        }

        #region Adding WindowItems

        public void addButton(WindowItem button)
        {
            window_Items.Add(button);
        }

        /// <summary>
        /// Instructs the object to add an item to its own list of items
        /// </summary>
        /// <param name="item"></param>
        public void addItem(WindowItem item)
        {
            window_Items.Add(item);
        }

        #endregion

        #region Removing WindowItmes

        /// <summary>
        /// Remove the specified button.
        /// </summary>
        /// <param name="button"></param>
        public void removeButton(WindowItem button)
        {
            // Removes only the first matching occurrence; an absent item is ignored.
            if( window_Items.Contains(button) )
                window_Items.Remove(button);
        }

        public void removeItem(WindowItem target)
        {
            if (window_Items.Contains(target))
                window_Items.Remove(target);
        }

        #endregion

        #region Draw and Update Method Relays

        /// <summary>
        /// Draws all of the buttons in its own list in sequential order
        /// </summary>
        public void drawNode(MenuItem menuItem)
        {
            for (int i = 0; i < window_Items.Count; i++)
            {
                // Each item receives the menu's sprite batch just before it draws, so items always
                // draw into the batch the calling menu is using.
                window_Items[i].setSpriteBatch(menuItem.getSpriteBatch());

                window_Items[i].drawWindowItem();
            }
        }

        /// <summary>
        /// Updates all of the buttons in its owbn list in sequential order
        /// </summary>
        public void updateNode()
        {
            for (int i = 0; i < window_Items.Count; i++)
            {
                window_Items[i].updateWindowItem();
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
