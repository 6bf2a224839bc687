/*
 * Back button effect: on click it makes the home node's tree jump to the parent of the stored
 * node. setParent retargets it.
 */
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonBackEffect : ButtonEffect
    {
        private MenuNode parentNode;

        public ButtonBackEffect (MenuNode pN, MenuButton p, MenuNode home)
        {
            parentButton = p;
            parentNode = pN;
            homeNode = home;
        }

        public MenuNode getParent()
        {
            return parentNode;
        }

        public void setParent(MenuNode par)
        {
            parentNode = par;
        }

        public override void click()
        {
            // Goes one level above parentNode, not to parentNode itself; homeNode must be non-null
            // since only the constructor sets it.
            homeNode.homeTree.changeCurrentNode(parentNode.getParentNode());
        }
    }
}
