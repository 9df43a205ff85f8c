/*
 * Gives a test an audio file at a fresh temporary path, published through SELVITEC_AUDIO, and
 * tracks the processes launched against it; Dispose kills those still running and deletes the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelviTec.Tests
{
    /// <summary>
    /// An audio file of the stand-in audio system, named by SELVITEC_AUDIO, and the processes
    /// that own its sessions.
    /// </summary>
    internal sealed class StandIn : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates the file, so File.Replace in Write always has a destination to
        /// replace.
        /// </summary>
        public readonly string Path = System.IO.Path.GetTempFileName();
        private readonly List<Process> processes = new List<Process>();

        public StandIn(params string[] lines)
        {
            this.Write(lines);
            Environment.SetEnvironmentVariable("SELVITEC_AUDIO", this.Path);
        }

        public int Start(string file, string arguments)
        {
            Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false });
            this.processes.Add(process);
            // ProcessName omits the directory and extension, so file must be a bare name such as
            // "player" for this wait to succeed.
            WaitFor(() => Process.GetProcessById(process.Id).ProcessName == file);
            return process.Id;
        }

        /// <summary>
        /// Replaces the file whole, so the timer never reads it half written.
        /// </summary>
        public void Write(params string[] lines)
        {
            File.WriteAllLines(this.Path + ".tmp", lines);
            // The temporary file is moved over the target with no backup kept.
            File.Replace(this.Path + ".tmp", this.Path, null);
        }

        public static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
            {
                // Pumps the Windows Forms message queue on this thread so its timers keep running
                // while the test waits.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // Checks once more after the 10000 ms limit, so a timeout fails the test instead of
            // returning silently.
            Assert.True(condition());
        }

        public void Dispose()
        {
            foreach (Process process in this.processes)
            {
                if (!process.HasExited)
                {
                    process.Kill();
                }
            }
            File.Delete(this.Path);
        }
    }
}
