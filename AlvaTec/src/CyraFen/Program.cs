namespace CyraFen
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // The using block disposes the game and its graphics resources after Run returns.
            using (CyraFenGame game = new CyraFenGame())
            {
                game.Run();
            }
        }
    }
}
