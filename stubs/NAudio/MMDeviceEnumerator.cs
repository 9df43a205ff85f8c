// Stand-in for NAudio's MMDeviceEnumerator: the devices of the audio file that AudioSystem reads.
using NAudio.CoreAudioApi.Interfaces;

namespace NAudio.CoreAudioApi
{
    /// <summary>
    /// Hands out the default render and capture devices of one audio file.
    /// </summary>
    public class MMDeviceEnumerator
    {
        private readonly AudioSystem system = new AudioSystem();
        private MMDevice render;
        private MMDevice capture;

        /// <summary>
        /// The render device takes the sessions there when it is first asked for; the capture
        /// device always exists.
        /// </summary>
        public MMDevice GetDefaultAudioEndpoint(DataFlow dataFlow, Role role)
        {
            if (dataFlow == DataFlow.Capture)
            {
                return this.capture ?? (this.capture = new MMDevice(DataFlow.Capture, "{0.0.1.00000000}", "Microphone", new AudioMeterInformation(() => this.system.MicPeak), null));
            }
            return this.render ?? (this.render = new MMDevice(DataFlow.Render, "{0.0.0.00000000}", "Speakers", null, new AudioSessionManager(this.system)));
        }

        /// <summary>
        /// The audio file has no device changes to tell, so no client is ever called.
        /// </summary>
        public void RegisterEndpointNotificationCallback(IMMNotificationClient client)
        {
        }

        public void UnregisterEndpointNotificationCallback(IMMNotificationClient client)
        {
        }
    }
}
