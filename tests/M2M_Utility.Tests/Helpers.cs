/*
 * Gives the tests reflection access to private members, a lookup of the repository root, Modbus
 * frame building and two pseudo-terminal fixtures. DeviceOnPty runs a Python device stub reachable
 * at a temporary path, while PtyPeer holds the master side of a pty and answers each request with
 * bytes that a test picks. Both must be disposed, or the stub process or the descriptor outlives
 * the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

// The tests share FormStart.COMPort and the windowing system, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace M2M_Utility.Tests
{
    static class Helpers
    {
        /// <summary>
        /// Reaches private and static members, which the tests rely on.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                // Invoke wraps anything the method throws; unwrapping it lets Assert and xUnit
                // report the real exception.
                return target.GetType().GetMethod(method, Any).Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static T StaticField<T>(Type type, string name)
        {
            return (T)type.GetField(name, Any).GetValue(null);
        }

        public static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output folder until it reaches the one holding stubs/device.py.
            while (!File.Exists(Path.Combine(dir, "stubs", "device.py")))
            {
                // BaseDirectory ends with a slash, and GetDirectoryName of such a path returns the
                // same folder, which would loop forever.
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            return dir;
        }

        /// <summary>A Modbus RTU frame: the body and its CRC, low byte first.</summary>
        public static byte[] Frame(params byte[] body)
        {
            ushort crc = new clsMData().CRC16(body, body.Length);
            byte[] frame = new byte[body.Length + 2];
            body.CopyTo(frame, 0);
            frame[body.Length] = (byte)crc;
            frame[body.Length + 1] = (byte)(crc >> 8);
            return frame;
        }
    }

    /// <summary>stubs/device.py on a pseudo-terminal linked at a temporary path.</summary>
    sealed class DeviceOnPty : IDisposable
    {
        public readonly string Link = Path.Combine(Path.GetTempPath(), "m2m-test-" + Guid.NewGuid().ToString("N"));
        readonly Process process;

        public DeviceOnPty(string answer, int baud = 115200)
        {
            string script = Path.Combine(Helpers.RepoRoot(), "stubs", "device.py");
            // Output is redirected and read asynchronously so the child never blocks on a full
            // pipe.
            var info = new ProcessStartInfo("python3", $"\"{script}\" \"{answer}\" {baud} --link \"{Link}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            process = Process.Start(info);
            process.BeginOutputReadLine();
            // Waits up to 100 × 50 ms = 5 s for the stub to create the link; it does not fail if
            // the link never appears.
            for (int i = 0; i < 100 && !File.Exists(Link); i++)
            {
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            // Kills the process and waits for it to exit before its link is removed.
            process.Kill();
            process.WaitForExit();
            File.Delete(Link);
        }
    }

    /// <summary>
    /// The far end of a pseudo-terminal, whose serial end is SlavePath: it answers the next
    /// request with any bytes a test gives, which a well-behaved device never sends.
    /// </summary>
    sealed class PtyPeer : IDisposable
    {
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buffer, IntPtr count);
        [DllImport("libc")] static extern int close(int fd);

        readonly int master;
        public readonly string SlavePath;

        public PtyPeer()
        {
            master = posix_openpt(2 | 0x100); // O_RDWR | O_NOCTTY
            // grantpt and unlockpt must run before the slave end can be opened by its path.
            grantpt(master);
            unlockpt(master);
            SlavePath = Marshal.PtrToStringAnsi(ptsname(master));
        }

        public void AnswerNext(byte[] reply)
        {
            new Thread(() =>
            {
                // This read blocks until the request arrives, so the reply is never sent before it
                // is asked for; the thread runs in the background so that one left unanswered does
                // not keep the test run alive.
                read(master, new byte[1024], (IntPtr)1024);
                write(master, reply, (IntPtr)reply.Length);
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            close(master);
        }
    }
}
