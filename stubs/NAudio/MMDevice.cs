// Stand-in for NAudio's MMDevice and the parts of it that are read: a device of the audio file.
using System;

namespace NAudio.CoreAudioApi
{
    /// <summary>
    /// A render or capture device of the stand-in's audio system.
    /// </summary>
    public class MMDevice
    {
        internal MMDevice(DataFlow dataFlow, string id, string friendlyName, AudioMeterInformation meter, AudioSessionManager sessionManager)
        {
            this.DataFlow = dataFlow;
            this.ID = id;
            this.DeviceFriendlyName = friendlyName;
            this.FriendlyName = friendlyName;
            this.AudioMeterInformation = meter;
            this.AudioSessionManager = sessionManager;
        }

        public DataFlow DataFlow { get; }

        public string ID { get; }

        public string DeviceFriendlyName { get; }

        public string FriendlyName { get; }

        /// <summary>
        /// The peak of a capture device; null on the render device.
        /// </summary>
        public AudioMeterInformation AudioMeterInformation { get; }

        /// <summary>
        /// The sessions of a render device; null on the capture device.
        /// </summary>
        public AudioSessionManager AudioSessionManager { get; }
    }

    /// <summary>
    /// The current peak of a device or a session, 0..1.
    /// </summary>
    public class AudioMeterInformation
    {
        private readonly Func<float> peak;

        internal AudioMeterInformation(Func<float> peak)
        {
            this.peak = peak;
        }

        public float MasterPeakValue
        {
            get { return this.peak(); }
        }
    }
}
