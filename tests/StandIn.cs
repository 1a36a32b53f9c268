using System;
using System.IO;
using StandInBoard;
using SyviRen.Usb;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Two stand-in boards, 0000123 at V5.21 and 0000456 at V3.10, under a fresh root that
    /// UsbHid is pointed at.
    /// </summary>
    public class StandIn
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
        public readonly Board[] Boards;

        public StandIn()
        {
            Boards = StandInBoard.Program.Start(Root, new[] { "", "0000123:521", "0000456:310" });
            UsbHid.Root = Root;
        }

        public void SetInputs(string text)
        {
            File.WriteAllText(Board.InputFile(Root), text);
        }

        /// <summary>
        /// What action writes on the console.
        /// </summary>
        public static string Output(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
