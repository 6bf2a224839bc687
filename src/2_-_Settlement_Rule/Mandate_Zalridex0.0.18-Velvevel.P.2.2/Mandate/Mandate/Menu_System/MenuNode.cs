using System;
using System.Linq;
using System.Collections.Generic;


using Mandate.Window_System;

namespace Mandate.Menu_System
{
    class MenuNode
    {
        private MenuNode parentNode;
        private List<WindowItem> nodeItems;
        public MenuNodeTree homeTree;

        public MenuNode(MenuNodeTree t)
        {
            homeTree = t;
            nodeItems = new List<WindowItem>();
        }

        public MenuNode(List<WindowItem> links, MenuNodeTree t)
        {
            nodeItems = links;
            homeTree = t;
        }

        public MenuNode(MenuNode parent, MenuNodeTree t)
        {
            parentNode = parent;
            nodeItems = new List<WindowItem>();
            homeTree = t;
        }

        public MenuNode(MenuNode parent, List<WindowItem> links, MenuNodeTree t)
        {
            parentNode = parent;
            nodeItems = links;
            homeTree = t;
        }

        public MenuNode getParentNode()
        {
            return parentNode;
        }

        public List<WindowItem> getNodeButtons()
        {
            return nodeItems;
        }

        public void setParentNode(MenuNode parent)
        {
            parentNode = parent;
        }

        
        public void addButton(MenuButton newButton)
        {
            nodeItems.Add(newButton);
        }
        public void removeButton(MenuButton target)
        {
            if(nodeItems.Contains(target))
                nodeItems.Remove(target);
        }
        public void addItem(WindowItem newItem)
        {
            nodeItems.Add(newItem);
        }
        public void removeItem(WindowItem target)
        {
            if (nodeItems.Contains(target))
                nodeItems.Remove(target);
        }
        
        public void drawNode(Window_System.MenuItem menuItem)
        {
            for(int i = 0; i < nodeItems.Count; ++i)
            {
                nodeItems[i].drawWindowItem();
            }
        }

        public void updateNode()
        {
            for (int i = 0; i < nodeItems.Count; ++i)
            {
                nodeItems.ElementAt(i).updateWindowItem();
            }
        }
    }
}
