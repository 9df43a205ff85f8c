using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DuckerLibrary
{
    /// <summary>
    /// Audio session manager that handles all incoming change/connection/notification events about the current sound session.
    /// </summary>
    public class DuckerASM
    {
        #region Private_properties
        /// <summary>
        /// The current audio output device.
        /// </summary>
        private MMDevice _playback;
        /// <summary>
        /// The current audio input device.
        /// </summary>
        private MMDevice _recording;
        /// <summary>
        /// The multimedia device enumerator that enumarates the current audio session's devices.
        /// </summary>
        private MMDeviceEnumerator _enum;
        /// <summary>
        /// Notification client handling overall audio change events.
        /// </summary>
        private NotificationClient _notificationClient;
        /// <summary>
        /// The current microphone used in this audio session
        /// </summary>
        private Microphone _microphone;
        /// <summary>
        /// List of applications that are open in the current session
        /// </summary>
        public List<DuckerASC> _ascList = new List<DuckerASC>();
        /// <summary>
        /// List of settings available for duckable applications in the current session.
        /// </summary>
        private List<TemplateDASC> settings = new List<TemplateDASC>();
        #endregion

        #region Managers

        /// <summary>
        /// The mic time ducked.
        /// </summary>
        public TimeSpan MicTimeDucked { get; set; }
        /// <summary>
        /// The mic time fade in.
        /// </summary>
        public TimeSpan MicTimeFadeIn { get; set; }

        /// <summary>
        /// The mic threshold.
        /// </summary>
        public float MicThreshold { get; set; }
        /// <summary>
        /// The mic trigger.
        /// </summary>
        public bool MicTrigger { get; set; }

        /// <summary>
        /// Normal constructor.
        /// </summary>
        public DuckerASM()
        {
            // The enumerator must outlive this object's use of devices, since Unregister later
            // removes the callback from this same instance.
            _enum = new MMDeviceEnumerator();
            _notificationClient = new NotificationClient();
            // Both were just created with new, so the error branch here is not reached in
            // practice; registration happens before any device is queried.
            if (_enum != null && _notificationClient != null)
            {
                _enum.RegisterEndpointNotificationCallback(_notificationClient);
            }
            else
            {
                Logger.Log.AddEntry("ERROR: notificationClient");
            }
            // Playback is set first so that sessions exist in the list before the microphone
            // defaults are applied; LoadDefaults and LoadSettings act on whatever both calls
            // managed to create.
            setPlayback();
            setRecording();
        }

        /// <summary>
        /// Methods that initializes current playback device and initializes duckerASC objects for every application with the audio session.
        /// </summary>
        private void setPlayback()
        {
            try
            {
                // If no default render device exists this throws, _playback stays null and the
                // loop below is skipped, leaving the session list empty.
                _playback = _enum.GetDefaultAudioEndpoint(DataFlow.Render, Role.Multimedia);
                // Sessions opened after start-up arrive only through this event, so it is hooked
                // before the existing sessions are copied into the list.
                _playback.AudioSessionManager.OnSessionCreated +=
                    AudioSessionManager_OnSessionCreated;
                Logger.Log.AddEntry("Playback device: " + _playback.DeviceFriendlyName);
            }
            catch (Exception e)
            {
                Logger.Log.AddEntry("Playback device error: " + e.Message);
            }

            // The null check sits in the loop condition so a failed device lookup simply yields no
            // sessions instead of an exception.
            for (int n = 0; _playback != null && n < _playback.AudioSessionManager.Sessions.Count; n++)
            {
                // Each session is wrapped on its own, so one session that fails to wrap is logged
                // and skipped without losing the rest.
                try
                {
                    DuckerASC DASC = new DuckerASC(_playback.AudioSessionManager.Sessions[n]);
                    DASC.ProcessClosed += new DuckerASC.ProcessClosedEventHandler(DASC_ProcessClosed);
                    _ascList.Add(DASC);
                }
                catch (Exception e)
                {
                    Logger.Log.AddEntry("Audio session error: " + e.Message);
                }
            }
        }

        /// <summary>
        /// Catching event from a procesed process closing down and removing it from the current list of ducker audio session controls.
        /// </summary>
        /// <param name="dasc">The closed process.</param>
        private void DASC_ProcessClosed(DuckerASC dasc)
        {
            // The entry is removed before the event is raised, so handlers already see the list
            // without the closed session.
            lock (_ascList)
            {
                _ascList.Remove(dasc);
            }
            if (ProcessClosed != null)
            {
                ProcessClosed(dasc);
            }
        }

        /// <summary>
        /// Initializes current audio recording device.
        /// </summary>
        private void setRecording()
        {
            try
            {
                // When no capture device exists this throws before the defaults below are set, so
                // the Mic properties keep their zero values and _microphone stays null.
                _recording = _enum.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Multimedia);
                MicTimeDucked = new TimeSpan(0, 0, 2);
                MicTimeFadeIn = new TimeSpan(0, 0, 2);
                MicThreshold = 0.5F;
                MicTrigger = false;
                // Microphone only keeps the device when its data flow is Capture, which this
                // capture endpoint satisfies.
                _microphone = new Microphone(_recording);
                Logger.Log.AddEntry("Recording device: " + _recording.DeviceFriendlyName);
            }
            catch (Exception e)
            {
                Logger.Log.AddEntry(e.Message);
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Checks trigger conditions for every process opened in the currrent audio session and ducks or fades in with respect to current trigger conditions.
        /// </summary>
        /// <param name="timerInterval">Time since last call.</param>
        public void Tick(int timerInterval)
        {
            // Collects the duck curve of every trigger that fires this tick; an empty list is
            // still passed on to Duck.
            List<DuckFunction> functionList = new List<DuckFunction>();
            // Checking if any sessions or the microphone exceeded trigger criteria and adding respective trigger functions to list of functions.
            if (_microphone != null)
            {
                // PeakLogic runs before the threshold test so the comparison uses this tick's
                // filtered peak.
                _microphone.PeakLogic();
                // All three conditions must hold: the peak is above threshold, the source is
                // marked as a trigger, and triggering is switched on.
                if (_microphone.ThresholdExeeded() && _microphone.Trigger && _microphone.TriggerOn)
                {
                    functionList.Add(_microphone.Function);
                }
            }
            // A closed process removes its entry from another thread; the lock keeps that
            // removal out of the passes below.
            lock (_ascList)
            {
                for (int n = 0; n < _ascList.Count; n++)
                {
                    _ascList[n].PeakLogic();
                    // CheckInterrupt runs every tick, before the trigger test.
                    _ascList[n].CheckInterrupt();
                    if (_ascList[n].TriggerThresholdExeeded() && _ascList[n].Trigger && _ascList[n].TriggerOn)
                    {
                        functionList.Add(_ascList[n].Function);
                    }
                }
                // Ducking or fading in every current session with respect to current trigger conditions.
                for (int n = 0; n < _ascList.Count; n++)
                {
                    // Every session receives the full list of active functions, so one session can be
                    // ducked by several triggers in the same tick.
                    _ascList[n].Duck(functionList);
                }
                for (int n = 0; n < _ascList.Count; n++)
                {
                    // Fade-in runs in its own pass after every session has been ducked, so no session
                    // fades in before all ducking for the tick is done.
                    _ascList[n].FadeIn();
                }
            }
        }

        /// <summary>
        /// Setters for settings.
        /// </summary>
        /// <param name="set">The settings being set.</param>
        public void SetSettings(List<TemplateDASC> set)
        {
            // A null list is replaced by an empty one, so the LINQ queries in LoadSettings and the
            // session-created handler never see null.
            settings = set;
            if (settings == null)
            {
                settings = new List<TemplateDASC>();
            }
        }

        /// <summary>
        /// Loads the default settings.
        /// </summary>
        /// <param name="set">The settings being used.</param>
        public void LoadDefaults(Settings set)
        {
            // The trigger flag is cleared on the microphone and on every session; the functions
            // and filter are copied from set. Sessions that arrive later do not get these values.
            if (_microphone != null)
            {
                _microphone.Trigger = false;
                _microphone.Filter = set.TriggerPeakFilter;
                _microphone.Function = set.TriggerDuckFunction;
                _microphone.PeakFunction = set.TriggerPeakFunction;
            }
            lock (_ascList)
            {
                for (int n = 0; n < _ascList.Count; n++)
                {
                    _ascList[n].Trigger = false;
                    _ascList[n].PeakFunction = set.TriggerPeakFunction;
                    _ascList[n].Function = set.TriggerDuckFunction;
                    _ascList[n].Filter = set.TriggerPeakFilter;
                }
            }
        }

        /// <summary>
        /// Loads the preset setting.
        /// </summary>
        public void LoadSettings()
        {
            Logger.Log.AddEntry("Loading ASM settings.");
            // Only the first template flagged as microphone is used; any further ones are ignored.
            TemplateDASC micTemplate = settings.Where(a => a.isMicrophone).FirstOrDefault();
            if (_microphone != null && micTemplate != null)
            {
                _microphone.LoadSettings(micTemplate);
            }
            lock (_ascList)
            {
                for(int n = 0; n < _ascList.Count; n++)
                {
                    // Sessions are matched by session identifier, and the first matching template wins
                    // if identifiers repeat.
                    if (settings.Any(a => a.SessionIdentifier == _ascList[n].ASC.GetSessionIdentifier))
                    {
                        TemplateDASC tempDASC = settings.Where(a => a.SessionIdentifier == _ascList[n].ASC.GetSessionIdentifier).FirstOrDefault();
                        if (tempDASC != null)
                        {
                            _ascList[n].LoadSettings(tempDASC);
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Returns the volumes of the applications being ducked in the current audio session.
        /// </summary>
        public void ReturnVolumes()
        {
            lock (_ascList)
            {
                for (int n = 0; n < _ascList.Count; n++)
                {
                    _ascList[n].ReturnOriginalVolume();
                }
            }
        }

        #region Getters

        /// <summary>
        /// Returns the list of duckerASC objects that are being currently managed.
        /// </summary>
        public List<DuckerASC> AudioSessions
        {
            get
            {
                return _ascList;
            }
        }

        /// <summary>
        /// Returns the current microphone.
        /// </summary>
        public Microphone Mic
        {
            get
            {
                return _microphone;
            }
        }
        #endregion

        #region Delegates and events
        /// <summary>
        /// The new session event handler.
        /// </summary>
        /// <param name="newSession">The new session that catches the event.</param>
        public delegate void NewSessionEventHandler(DuckerASC newSession);
        /// <summary>
        /// Occurs when new session.
        /// </summary>
        public event NewSessionEventHandler NewSession;

        /// <summary>
        /// Methods handling opening of a new audio session.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="newSession">The new session.</param>
        private void AudioSessionManager_OnSessionCreated(object sender, IAudioSessionControl newSession)
        {
            // The raw COM session is wrapped here; the template is applied before the session is
            // added to the list and before NewSession fires, so listeners see it with its settings
            // loaded.
            AudioSessionControl ASC = new AudioSessionControl(newSession);
            DuckerASC dASC = new DuckerASC(ASC);
            Logger.Log.AddEntry("New session: " + dASC.Name);
            dASC.ProcessClosed += new DuckerASC.ProcessClosedEventHandler(DASC_ProcessClosed);
            if (settings.Any(a => a.SessionIdentifier == dASC.ASC.GetSessionIdentifier))
            {
                TemplateDASC tempDASC = settings.Where(a => a.SessionIdentifier == dASC.ASC.GetSessionIdentifier).FirstOrDefault();
                if (tempDASC != null)
                {
                    dASC.LoadSettings(tempDASC);
                }
            }
            _ascList.Add(dASC);
            if (NewSession != null)                
            {
                NewSession(dASC);
            }
        }

        /// <summary>
        /// Delegate for catching process being closed.
        /// </summary>
        /// <param name="Session">The closed session.</param>
        public delegate void ProcessClosedEventHandler(DuckerASC Session);

        /// <summary>
        /// Occurs when process we are managing is closed.
        /// </summary>
        public event ProcessClosedEventHandler ProcessClosed;
        #endregion

        /// <summary>
        /// Unregisters the all notifications.
        /// </summary>
        public void Unregister()
        {
            // Each session releases its own notifications before the device callback is removed
            // from the enumerator.
            lock (_ascList)
            {
                for (int n = 0; n < _ascList.Count; n++)
                {
                    _ascList[n].Unregister();
                }
            }
            if (_playback != null)
            {
                _playback.AudioSessionManager.OnSessionCreated -= AudioSessionManager_OnSessionCreated;
            }
            _enum.UnregisterEndpointNotificationCallback(_notificationClient);
        }

    }
}
