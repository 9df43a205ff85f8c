using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;

namespace DuckerLibrary
{
    /// <summary>
    /// Client for catching different events of change, connection, etc.
    /// </summary>
    class NotificationClient : IMMNotificationClient
    {
        /// <summary>
        /// Base constructor.
        /// </summary>
        public NotificationClient()
        {
        }
        /// <summary>
        /// Called when the default audio device changes.
        /// </summary>
        public void OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
        {

        }

        /// <summary>
        /// Called when a device has been added.
        /// </summary>
        public void OnDeviceAdded(string pwstrDeviceId)
        {
        }

        /// <summary>
        /// Called when a device has been removed.
        /// </summary>
        public void OnDeviceRemoved(string deviceId)
        {
        }

        /// <summary>
        /// Called when a device has had it's state changed.
        /// </summary>
        public void OnDeviceStateChanged(string deviceId, DeviceState newState)
        {
        }
 
        /// <summary>
        /// Called when a property value of a device has been changed.
        /// </summary>
        public void OnPropertyValueChanged(string pwstrDeviceId, PropertyKey key)
        {
        }
    }
}
