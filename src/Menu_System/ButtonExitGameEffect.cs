/*
 * Button effect that asks the running game instance to exit on click.
 */
namespace Mandate.Menu_System
{
    class ButtonExitGameEffect : ButtonEffect
    {
        public ButtonExitGameEffect() { }

        public override void click() 
        {
            Program.getGame().Exit();
        }

    }
}
