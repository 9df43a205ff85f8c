/*
 * Gives callers a thin public facade over a DuckerASM. Each call is forwarded to it, and its
 * new-session and process-closed events are raised again under the same names, so callers never
 * subscribe to the manager directly. Settings are applied in a fixed order: defaults from the
 * whole settings object first, then the selected template, then LoadSettings.
 */
namespace DuckerLibrary
{
    using Functions;
    using NAudio.CoreAudioApi;
    using System.Collections.Generic;

    public class Ducker
    {
        private DuckerASM _asm;
        public delegate void NewSessionEventHandler(DuckerASC newSession);
        public event NewSessionEventHandler NewSession;
        public delegate void ProcessClosedEventHandler(DuckerASC Session);
        public event ProcessClosedEventHandler ProcessClosed;

        public Ducker()
        {
            this._asm = new DuckerASM();
            this._asm.NewSession += new DuckerASM.NewSessionEventHandler(this._asm_NewSession);
            this._asm.ProcessClosed += new DuckerASM.ProcessClosedEventHandler(this._asm_ProcessClosed);
        }

        /// <summary>
        /// Relays only when something is subscribed, since invoking a null event field would throw.
        /// </summary>
        private void _asm_ProcessClosed(DuckerASC Session)
        {
            if (this.ProcessClosed != null)
            {
                this.ProcessClosed(Session);
            }
        }

        /// <summary>
        /// Same null check as the process-closed relay, for sessions the manager reports as new.
        /// </summary>
        private void _asm_NewSession(DuckerASC newSession)
        {
            if (this.NewSession != null)
            {
                this.NewSession(newSession);
            }
        }

        public void Tick(int timerInterval)
        {
            this._asm.Tick(timerInterval);
        }

        public void ReturnVolumes()
        {
            this._asm.ReturnVolumes();
        }

        public void UnRegister()
        {
            this._asm.Unregister();
        }

        public List<DuckerASC> AudioSessions
        {
            get
            {
                return this._asm.AudioSessions;
            }
        }

        public DuckerLibrary.Microphone Mic
        {
            get
            {
                return this._asm.Mic;
            }
        }

        /// <summary>
        /// Indexes the template dictionary with the selected name, so the name must be a key there.
        /// </summary>
        public void Settings(string selected, DuckerLibrary.Settings set)
        {
            this._asm.LoadDefaults(set);
            this._asm.SetSettings(set.TemplateDictionary[selected]);
            this._asm.LoadSettings();
            Logger.Log.AddEntry("Settings loaded.");
        }
    }
}
