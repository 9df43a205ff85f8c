// Stand-in for NAudio's AudioSessionControl and SimpleAudioVolume: a session of the audio file.
using System;
using System.Collections.Generic;
using NAudio.CoreAudioApi.Interfaces;

namespace NAudio.CoreAudioApi
{
    /// <summary>
    /// Wraps one stand-in session; event clients registered here are told its state changes.
    /// </summary>
    public class AudioSessionControl : IDisposable
    {
        private readonly AudioSession session;
        private readonly List<IAudioSessionEventsHandler> registered = new List<IAudioSessionEventsHandler>();

        public AudioSessionControl(IAudioSessionControl audioSessionControl)
        {
            // Unlike NAudio, which wraps any Core Audio session interface, this stub throws
            // InvalidCastException for an IAudioSessionControl that is not one of its own
            // AudioSession objects.
            this.session = (AudioSession)audioSessionControl;
            this.SimpleAudioVolume = new SimpleAudioVolume(this.session);
            this.AudioMeterInformation = new AudioMeterInformation(() => this.session.Peak);
        }

        public string DisplayName
        {
            get { return this.session.DisplayName; }
            set { this.session.DisplayName = value; }
        }

        /// <summary>
        /// The stand-in's sessions name no icon.
        /// </summary>
        public string IconPath
        {
            get { return ""; }
        }

        public uint GetProcessID
        {
            get { return (uint)this.session.ProcessId; }
        }

        public string GetSessionIdentifier
        {
            get { return this.session.Identifier; }
        }

        public AudioSessionState State
        {
            get { return this.session.State; }
        }

        public SimpleAudioVolume SimpleAudioVolume { get; }

        public AudioMeterInformation AudioMeterInformation { get; }

        public void RegisterEventClient(IAudioSessionEventsHandler eventClient)
        {
            // The lock matters because AudioSession.Update copies Clients on the timer thread
            // while clients are added here.
            lock (this.session.Clients)
            {
                this.session.Clients.Add(eventClient);
            }
            this.registered.Add(eventClient);
        }

        public void UnRegisterEventClient(IAudioSessionEventsHandler eventClient)
        {
            lock (this.session.Clients)
            {
                this.session.Clients.Remove(eventClient);
            }
            this.registered.Remove(eventClient);
        }

        /// <summary>
        /// Unregisters the event clients still registered through this wrapper.
        /// </summary>
        public void Dispose()
        {
            foreach (IAudioSessionEventsHandler eventClient in this.registered.ToArray())
            {
                this.UnRegisterEventClient(eventClient);
            }
        }
    }

    /// <summary>
    /// A session's volume, 0..1.
    /// </summary>
    public class SimpleAudioVolume
    {
        private readonly AudioSession session;

        internal SimpleAudioVolume(AudioSession session)
        {
            this.session = session;
        }

        public float Volume
        {
            get { return this.session.Volume; }
            set { this.session.Volume = value; }
        }
    }
}
