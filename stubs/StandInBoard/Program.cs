// Stand-in board: starts one or more boards under a root folder.
using System;
using System.IO;
using System.Threading;

namespace StandInBoard
{
    /// <summary>
    /// StandInBoard.exe ROOT SERIAL:VERSION [SERIAL:VERSION ...], for example
    /// StandInBoard.exe /tmp/boards 0000123:521 0000456:521. Runs until it is ended.
    /// </summary>
    public class Program
    {
        static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: StandInBoard.exe ROOT SERIAL:VERSION [SERIAL:VERSION ...]");
                return;
            }
            Start(args[0], args);
            Console.WriteLine("Boards ready; set SYVIREN_USB_ROOT=" + Path.GetFullPath(args[0]) + " for the programs. Input levels: " + Board.InputFile(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts a board for each SERIAL:VERSION argument after the first and writes the input
        /// file, if the root has none, with all levels and values 0.
        /// </summary>
        public static Board[] Start(string root, string[] args)
        {
            Directory.CreateDirectory(root);
            if (!File.Exists(Board.InputFile(root)))
                File.WriteAllText(Board.InputFile(root), "A 0x00000\nB 0x00000\nADC 0 0 0 0 0 0\n");
            Board[] boards = new Board[args.Length - 1];
            for (int i = 0; i < boards.Length; i++)
            {
                string[] parts = args[i + 1].Split(':');
                boards[i] = new Board(root, i + 1, parts[0], Convert.ToUInt16(parts[1], 16));
                boards[i].Start();
            }
            return boards;
        }
    }
}
