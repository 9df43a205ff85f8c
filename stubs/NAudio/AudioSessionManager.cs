// Stand-in for NAudio's AudioSessionManager: the render sessions of the audio file.
using System.Collections.Generic;
using System.Linq;
using NAudio.CoreAudioApi.Interfaces;

namespace NAudio.CoreAudioApi
{
    public delegate void SessionCreatedDelegate(object sender, IAudioSessionControl newSession);

    /// <summary>
    /// Sessions holds those there when the manager was made; later ones raise OnSessionCreated
    /// from the timer thread, as Windows raises it off the UI thread.
    /// </summary>
    public class AudioSessionManager
    {
        public event SessionCreatedDelegate OnSessionCreated;

        internal AudioSessionManager(AudioSystem system)
        {
            lock (system)
            {
                this.Sessions = new SessionCollection(system.Sessions.Values
                    .Where(s => s.State != AudioSessionState.AudioSessionStateExpired)
                    .Select(s => new AudioSessionControl(s)).ToList());
                system.SessionAdded += session => this.OnSessionCreated?.Invoke(this, session);
            }
        }

        public SessionCollection Sessions { get; }
    }

    public class SessionCollection
    {
        private readonly List<AudioSessionControl> sessions;

        internal SessionCollection(List<AudioSessionControl> sessions)
        {
            this.sessions = sessions;
        }

        public int Count
        {
            get { return this.sessions.Count; }
        }

        public AudioSessionControl this[int index]
        {
            get { return this.sessions[index]; }
        }
    }
}
