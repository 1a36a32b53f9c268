// Stand-in board: the pseudo-terminal that serves as a board's hidraw device file.
using System;
using System.Runtime.InteropServices;

namespace StandInBoard
{
    /// <summary>
    /// A pseudo-terminal in raw mode. The programs open SlavePath as the board's device file;
    /// the stand-in reads and writes the master side.
    /// </summary>
    public class Pty
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] public static extern int symlink(string target, string linkPath);

        const int O_RDWR = 2;
        const int O_NOCTTY = 0x100;

        private int master;
        private int slave;
        public readonly string SlavePath;

        public Pty()
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new InvalidOperationException("no pseudo-terminal");
            SlavePath = Marshal.PtrToStringAnsi(ptsname(master));
            // The slave stays open here, so the master does not fail while no program has it open.
            slave = open(SlavePath, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
        }

        /// <summary>
        /// Blocks until count bytes have come; false when the pseudo-terminal fails.
        /// </summary>
        public bool Read(byte[] buffer, int count)
        {
            byte[] part = new byte[count];
            for (int done = 0; done < count; )
            {
                int n = (int)read(master, part, (IntPtr)(count - done));
                if (n <= 0)
                    return false;
                Array.Copy(part, 0, buffer, done, n);
                done += n;
            }
            return true;
        }

        public void Write(byte[] buffer)
        {
            write(master, buffer, (IntPtr)buffer.Length);
        }
    }
}
