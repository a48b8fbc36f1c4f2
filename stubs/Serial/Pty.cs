// Stand-in for the wire of a serial port: a pseudo-terminal whose master side a device stand-in
// (stubs/TTR, stubs/TTP) reads and writes, and whose slave side the program opens as its port
// under the name given (a link such as ./COM7 or /dev/ttyUSB0). The slave is kept open here in
// raw mode, so the program may close and reopen its port.
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Stubs.Serial
{
    public class Pty : Stream
    {
        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc", SetLastError = true)] static extern int grantpt(int fd);
        [DllImport("libc", SetLastError = true)] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc", SetLastError = true)] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
        [DllImport("libc", SetLastError = true)] static extern int symlink(string target, string link);

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        readonly int master, slave;

        /// <summary>The name under which the program finds the port (removed by Dispose).</summary>
        public readonly string Link;

        public Pty(string link)
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("no pseudo-terminal: errno " + Marshal.GetLastWin32Error());
            string name = Marshal.PtrToStringAnsi(ptsname(master));
            slave = open(name, O_RDWR | O_NOCTTY);
            var termios = new byte[256];
            tcgetattr(slave, termios);
            cfmakeraw(termios);
            tcsetattr(slave, 0, termios);
            Link = link;
            if (File.Exists(link) || Directory.Exists(link) || IsLink(link)) File.Delete(link);
            if (symlink(name, link) != 0)
                throw new IOException("link " + link + ": errno " + Marshal.GetLastWin32Error());
        }

        static bool IsLink(string path) => new FileInfo(path).Attributes.HasFlag(FileAttributes.ReparsePoint);

        /// <summary>Blocks until the program has written something; 0 once the pty is closed.</summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            var b = new byte[count];
            long n = (long)read(master, b, (IntPtr)count);
            if (n <= 0) return 0;
            Array.Copy(b, 0, buffer, offset, (int)n);
            return (int)n;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var b = new byte[count];
            Array.Copy(buffer, offset, b, 0, count);
            for (int done = 0; done < count;)
            {
                long n = (long)write(master, done == 0 ? b : SubArray(b, done), (IntPtr)(count - done));
                if (n <= 0) throw new IOException("pty write: errno " + Marshal.GetLastWin32Error());
                done += (int)n;
            }
        }

        static byte[] SubArray(byte[] b, int from) { var r = new byte[b.Length - from]; Array.Copy(b, from, r, 0, r.Length); return r; }

        protected override void Dispose(bool disposing)
        {
            try { if (IsLink(Link)) File.Delete(Link); } catch (IOException) { }
            close(slave);
            close(master);
            base.Dispose(disposing);
        }

        public override bool CanRead => true;
        public override bool CanWrite => true;
        public override bool CanSeek => false;
        public override void Flush() { }
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
