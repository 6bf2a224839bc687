namespace Mandate.Menu_System
{
    /// <summary>
    /// What a MenuButton does when it is clicked.
    /// </summary>
    abstract class ButtonEffect
    {
        protected MenuButton parentButton;

        protected MenuNode homeNode;

        public abstract void click();
    }
}
