namespace Mandate
{
#if WINDOWS || XBOX
    static class Program
    {
        private static Game1 game;

        /// <summary>
        /// The main entry point for the application.
        /// RETURN: none
        /// </summary>
        static void Main(string[] args)
        {
            using (game = new Game1())
            {
                game.Run();
            }
        }

        public static Game1 getGame()
        {
            return game;
        }
    }
#endif
}
