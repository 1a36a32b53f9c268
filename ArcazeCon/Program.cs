/*
 * Passes the command-line arguments unchanged to a new ConsoleApp, whose Run executes them left to
 * right.
 */
namespace ArcazeCon
{
    /// <summary>
    /// Arcaze-Konsol-Applikation
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            ConsoleApp app = new ConsoleApp();
            app.Run(args);
        }
    }
}
