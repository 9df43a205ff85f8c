// Stand-in for the Windows audio system behind NAudio's Core Audio API, which needs ole32 and
// cannot run here. The audio system is a plain text file named by SELVITEC_AUDIO (default:
// audio.txt in the working directory), read again every 100 ms on a timer thread.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using NAudio.CoreAudioApi.Interfaces;

namespace NAudio.CoreAudioApi
{
    /// <summary>
    /// Reads the audio file: a line "mic peak" gives the capture device's peak, a line
    /// "pid peak [volume]" a render session owned by that process.
    /// </summary>
    internal class AudioSystem
    {
        private readonly string path;
        private readonly Timer timer;

        /// <summary>
        /// Every session seen so far, by process id; a session whose line is gone stays, expired.
        /// </summary>
        internal readonly Dictionary<int, AudioSession> Sessions = new Dictionary<int, AudioSession>();

        /// <summary>
        /// Peak of the default capture device, 0 when the file has no mic line.
        /// </summary>
        internal float MicPeak;

        /// <summary>
        /// Raised on the timer thread for a process id read for the first time.
        /// </summary>
        internal event Action<AudioSession> SessionAdded;

        internal AudioSystem()
        {
            this.path = Path.GetFullPath(Environment.GetEnvironmentVariable("SELVITEC_AUDIO") ?? "audio.txt");
            this.Read();
            this.timer = new Timer(state => this.Read(), null, 100, 100);
        }

        private void Read()
        {
            List<AudioSession> added = new List<AudioSession>();
            lock (this)
            {
                string[] lines = File.Exists(this.path) ? File.ReadAllLines(this.path) : new string[0];
                HashSet<int> present = new HashSet<int>();
                float mic = 0;
                foreach (string line in lines)
                {
                    string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    float peak;
                    if (parts.Length < 2 || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out peak))
                    {
                        continue;
                    }
                    int pid;
                    if (parts[0] == "mic")
                    {
                        mic = peak;
                    }
                    else if (int.TryParse(parts[0], out pid))
                    {
                        float volume;
                        float? fileVolume = null;
                        if (parts.Length > 2 && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out volume))
                        {
                            fileVolume = volume;
                        }
                        AudioSession session;
                        if (!this.Sessions.TryGetValue(pid, out session))
                        {
                            session = new AudioSession(pid, fileVolume ?? 1f);
                            this.Sessions.Add(pid, session);
                            added.Add(session);
                        }
                        present.Add(pid);
                        session.Update(peak, fileVolume);
                    }
                }
                this.MicPeak = mic;
                foreach (AudioSession session in this.Sessions.Values.Where(s => !present.Contains(s.ProcessId)))
                {
                    session.Update(0, null, false);
                }
            }
            foreach (AudioSession session in added)
            {
                this.SessionAdded?.Invoke(session);
            }
        }
    }

    /// <summary>
    /// One render session of the stand-in: its peak and state come from the file, its volume
    /// from the file's changes and from the program.
    /// </summary>
    internal class AudioSession : IAudioSessionControl
    {
        internal readonly int ProcessId;
        internal readonly string Identifier;
        internal readonly List<IAudioSessionEventsHandler> Clients = new List<IAudioSessionEventsHandler>();
        internal string DisplayName = "";
        internal float Peak;
        internal float Volume;
        internal AudioSessionState State = AudioSessionState.AudioSessionStateInactive;
        private float fileVolume;

        internal AudioSession(int processId, float volume)
        {
            this.ProcessId = processId;
            this.Volume = volume;
            this.fileVolume = volume;
            string name = processId.ToString();
            try
            {
                using (Process process = Process.GetProcessById(processId))
                {
                    name = process.ProcessName;
                }
            }
            catch (ArgumentException)
            {
            }
            // The same for every session of one executable, as on Windows.
            this.Identifier = "{0.0.0.00000000}|" + name + "%b{00000000-0000-0000-0000-000000000000}";
        }

        /// <summary>
        /// A volume that changed in the file is an outside change; a state change is told to the
        /// registered event clients.
        /// </summary>
        internal void Update(float peak, float? volume, bool present = true)
        {
            this.Peak = peak;
            if (volume.HasValue && volume.Value != this.fileVolume)
            {
                this.fileVolume = volume.Value;
                this.Volume = volume.Value;
            }
            AudioSessionState state = !present ? AudioSessionState.AudioSessionStateExpired
                : peak > 0 ? AudioSessionState.AudioSessionStateActive : AudioSessionState.AudioSessionStateInactive;
            if (state != this.State)
            {
                this.State = state;
                IAudioSessionEventsHandler[] clients;
                lock (this.Clients)
                {
                    clients = this.Clients.ToArray();
                }
                foreach (IAudioSessionEventsHandler client in clients)
                {
                    client.OnStateChanged(state);
                }
            }
        }
    }
}
