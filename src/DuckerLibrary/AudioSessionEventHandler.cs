/*
 * Receives NAudio callbacks for one DuckerASC session and writes disconnects and state changes to
 * the shared log, tagged with the session name. Every other callback does nothing.
 */
namespace DuckerLibrary
{
    using NAudio.CoreAudioApi;
    using NAudio.CoreAudioApi.Interfaces;
    using System;

    class AudioSessionEventHandler : IAudioSessionEventsHandler
    {
        /// <summary>
        /// Copied from the session's Name when the handler is built, so a later rename is not
        /// reflected. The parameterless constructor leaves it null, which string concatenation
        /// prints as empty.
        /// </summary>
        private string name;

        public AudioSessionEventHandler()
        {
        }

        public AudioSessionEventHandler(DuckerASC dASC)
        {
            this.name = dASC.Name;
        }

        public void OnChannelVolumeChanged(uint count, IntPtr newVolumes, uint index)
        {
        }

        public void OnDisplayNameChanged(string name)
        {
        }

        public void OnGroupingParamChanged(ref Guid groupingID)
        {
        }

        public void OnIconPathChanged(string iconPath)
        {
        }

        public void OnSessionDisconnected(AudioSessionDisconnectReason reason)
        {
            Logger.Log.AddEntry(this.name + " disconnected: " + reason);
        }

        public void OnStateChanged(AudioSessionState state)
        {
            Logger.Log.AddEntry(this.name + " state change: " + state);
        }

        public void OnVolumeChanged(float volume, bool isMuted)
        {
        }
    }
}
