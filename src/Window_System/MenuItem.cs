/*
 * Hosts a menu node tree inside a window. Updates are passed on to the tree, and drawing passes
 * this item to the tree so the tree can draw text through it. setMenuTree swaps the tree shown
 * from the next frame.
 */
using Mandate.Menu_System;

namespace Mandate.Window_System
{
    class MenuItem : WindowItem
    {
        private MenuNodeTree menuTree;
        private Window homeWindow;

        public MenuItem(MenuNodeTree t, Window h)
        {
            menuTree = t;
            homeWindow = h;
        }

        public MenuNodeTree getMenuTree()
        {
            return menuTree;
        }

        public void setMenuTree(MenuNodeTree newTree)
        {
            menuTree = newTree;
        }

        protected override void updateItem()
        {
            menuTree.updateMenu();
        }

        protected override void drawItem()
        {
            menuTree.drawMenu(this);
        }
    }
}
