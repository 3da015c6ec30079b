/*
 * Entry point that creates the game, runs its loop and disposes it afterwards.
 */
namespace TestGame
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (var game = new TestGameXNA())
                game.Run();
        }
    }
}
