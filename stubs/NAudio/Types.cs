// Stand-in for the Core Audio types and interfaces of NAudio that the program names.
namespace NAudio.CoreAudioApi
{
    public enum DataFlow
    {
        Render,
        Capture
    }

    public enum Role
    {
        Multimedia = 1
    }

    public enum DeviceState
    {
        Active = 1
    }

    public struct PropertyKey
    {
    }
}

namespace NAudio.CoreAudioApi.Interfaces
{
    public enum AudioSessionState
    {
        AudioSessionStateInactive,
        AudioSessionStateActive,
        AudioSessionStateExpired
    }

    public enum AudioSessionDisconnectReason
    {
        DisconnectReasonDeviceRemoval
    }

    /// <summary>
    /// A session as the session manager hands it on.
    /// </summary>
    public interface IAudioSessionControl
    {
    }

    public interface IAudioSessionEventsHandler
    {
        void OnStateChanged(AudioSessionState state);
    }

    public interface IMMNotificationClient
    {
    }
}
