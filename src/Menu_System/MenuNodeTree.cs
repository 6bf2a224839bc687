using System;
using System.Collections.Generic;
using System.Linq;
using Mandate.Window_System;

namespace Mandate.Menu_System
{
    /// <summary>
    /// Holds a list of menu nodes and a pointer to the node being shown; only the current node is
    /// drawn and updated.
    /// </summary>
    class MenuNodeTree
    {
        #region Data

        /// <summary>
        /// A list of Menu Nodes used in the function.
        /// </summary>
        protected List<MenuNode> menuTree;

        /// <summary>
        /// A pointer to the current Node on the tree.
        /// </summary>
        protected MenuNode currentNode;

        #endregion

        #region Constructor

        public MenuNodeTree()
        {
            menuTree = new List<MenuNode>();
        }

        #endregion

        // Node Tree Actions

        #region Node Tree Actions

        public void addMenuNode(MenuNode newNode)
        {
            // Duplicates are not checked, so the same node can be added twice.
            menuTree.Add(newNode);
        }

        public void removeMenuNode(MenuNode target)
        {
            // Removing a node does not reset currentNode, which may still point to it.
            if( menuTree.Contains(target) )
                menuTree.Remove(target);
        }

        #endregion

        // Nulde Navigation

        #region Node Navigation

        public MenuNode getCurrentNode()
        {
            return currentNode;
        }

        /// <summary>
        /// Configures the currentNode to point to the desired MenuNode
        /// </summary>
        /// <param name="newNode"></param>
        public void changeCurrentNode(MenuNode newNode)
        {
            // Must be called before drawMenu or updateMenu, because currentNode starts as null and
            // both dereference it.
            currentNode = newNode;
        }

        #endregion

        // Menu Actions

        #region Menu Actions
        /// <summary>
        /// Draws the current node and leaves up to the MenuNode class to draw all of its current contents
        /// </summary>
        public virtual void drawMenu(MenuItem menuItem)
        {
            currentNode.drawNode(menuItem);
        }

        /// <summary>
        /// Updates the current node and all of its contents
        /// </summary>
        public virtual void updateMenu()
        {
            currentNode.updateNode();
        }

        #endregion
    }
}
