/*
 * Link button effect: on click it makes the stored link node the current node of the home node's
 * menu tree. setLink changes the target for later clicks.
 */
using Mandate.State_Engine;

namespace Mandate.Menu_System
{
    class ButtonLinkEffect : ButtonEffect
    {
        private MenuNode buttonLink;

        public ButtonLinkEffect(MenuNode link, MenuButton p, MenuNode homeNode)
        {
            parentButton = p;
            buttonLink = link;
            this.homeNode = homeNode;
        }

        public MenuNode getLink()
        {
            return buttonLink;
        }

        public void setLink(MenuNode link)
        {
            buttonLink = link;
        }

        public override void click()
        {
            homeNode.homeTree.changeCurrentNode(buttonLink);
        }
    }
}
