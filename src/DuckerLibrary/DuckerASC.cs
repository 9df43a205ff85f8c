/*
 * Wraps one Windows audio session and drives its volume for ducking. PeakLogic turns the session's
 * meter peak into a filtered level, and Duck lowers the volume when this session is an enabled
 * target and that stored level passes DuckThreshold. FadeIn moves the volume back toward the
 * original over the target functions' timeline, and CheckInterrupt adopts any volume change made
 * outside this class as the new original. These methods share the current, original and at-duck
 * levels, the duck timestamps and the list of target functions. Writes from Duck, FadeIn and the
 * min/max setters go through Limit. When the owning process exits, the session is released and the
 * getters fall back to empty or zero values.
 */
namespace DuckerLibrary
{
    using Functions;
    using NAudio.CoreAudioApi;
    using NAudio.CoreAudioApi.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    public class DuckerASC
    {
        private AudioSessionControl _asc;
        private AudioSessionEventHandler _aseh;
        private DuckFunction _peakFunction;
        private DuckFunction _dfTrigger;
        private List<DuckFunction> _dfTarget;
        /// <summary>
        /// Volume to restore. It starts as the live session volume, CheckInterrupt replaces it on
        /// an outside change, and LoadSettings replaces it from the template.
        /// </summary>
        private float _levelOrig;
        private PeakFilter _filter;
        /// <summary>
        /// Output of the last PeakLogic call; both threshold checks and Peak read it.
        /// </summary>
        private float _filteredPeak;
        /// <summary>
        /// Peak hold that jumps up to new peaks and decays slowly in PeakLogic.
        /// </summary>
        private float _maxPeak;
        private float _maxVol;
        /// <summary>
        /// Volume this class last wrote; CheckInterrupt compares it with the live volume to spot
        /// outside changes.
        /// </summary>
        private float _levelCur;
        /// <summary>
        /// Time of the latest Duck. MinValue means no duck since construction or the last
        /// interrupt, which sends FadeIn straight to its restore branch.
        /// </summary>
        private DateTime _lastDuck;
        /// <summary>
        /// Start of the current duck run; FadeIn measures elapsed time from it.
        /// </summary>
        private DateTime _foStarted;
        /// <summary>
        /// Volume right after the first Duck of a run; FadeIn's attack phase interpolates from it.
        /// </summary>
        private float _levelAtDuck;
        /// <summary>
        /// Lower bound for Limit. It starts at 0, and SetDucks writes it into every target
        /// function.
        /// </summary>
        private float _minVol;
        /// <summary>
        /// True from the first Duck of a run until FadeIn leaves its attack phase. While set, later
        /// Duck calls cannot move the run's start time or level.
        /// </summary>
        private bool _duckStarted;
        private Process _process;

        public event MinMaxChangedEventHandler MinMaxChanged;
        public delegate void MinMaxChangedEventHandler(object sender);
        public delegate void ProcessClosedEventHandler(DuckerASC dasc);
        public event ProcessClosedEventHandler ProcessClosed;

        public bool Trigger { get; set; }
        public bool Target { get; set; }
        public bool TriggerOn { get; set; }
        public bool TargetOn { get; set; }
        public float TriggerThreshold { get; set; }
        public float DuckThreshold { get; set; }
        public bool DefaultTrigger { get; set; }
        public bool DefaultTarget { get; set; }

        
        public DuckerASC(AudioSessionControl asc)
        {
            _asc = asc;
            // Overwrites the session's display name with the owning process name, or with empty
            // when the lookup fails, so Name and the log show that name.
            _asc.DisplayName = getProcessName((int)_asc.GetProcessID);
            _aseh = new AudioSessionEventHandler(this);
            // Routes this session's disconnect and state-change callbacks to the log handler;
            // Unregister removes it again.
            _asc.RegisterEventClient(_aseh);
            this._filter = new PeakFilter();
            this._lastDuck = DateTime.MinValue;
            this._foStarted = DateTime.MinValue;
            this._dfTarget = new List<DuckFunction>();
            // MaxVolume starts at 1 while MinVolume stays 0, so Limit starts with the full 0..1
            // range.
            this._maxVol = 1f;
            // Original and current levels both start at the live volume, so CheckInterrupt sees no
            // outside change on its first call.
            this._levelOrig = _asc.SimpleAudioVolume.Volume;
            this._levelCur = _asc.SimpleAudioVolume.Volume;

            _peakFunction = new DuckFunction();
            _peakFunction.PeakDefaults();
            _dfTrigger = new DuckFunction();
            _dfTrigger.DuckDefaults();
            TriggerThreshold = 0.5f;
            DuckThreshold = 0.0f;

            Trigger = false;
            Target = false;
            TargetOn = true;
            TriggerOn = true;
            DefaultTrigger = false;
            DefaultTarget = false;

            // Replaces the filter created above with one built from a single input coefficient of
            // 1, one zero output coefficient and a multiplier of 1.
            _filter = new PeakFilter(new float[] { 1 }, new float[1], 1);

            try
            {
                // GetProcessById throws when no process has that id. The catch logs it, and the
                // session then gets no exit notification.
                _process = Process.GetProcessById(this.ProcessID);
                if (_process != null)
                {
                    // Exited is not raised at all unless EnableRaisingEvents is true.
                    _process.EnableRaisingEvents = true;
                    _process.Exited += Process_Exited;
                    Logger.Log.AddEntry( _process.ProcessName + " registered for process exited event." );
                }
            }
            catch (Exception ex)
            {
                Logger.Log.AddEntry(this.Name + " could not register to exit event: " + ex.Message);
            }
        }

        /// <summary>
        /// Detaches and disposes the process, then raises ProcessClosed while the session is still
        /// available, restores the original volume, and finally disposes and nulls the session.
        /// Afterwards Name is empty, Volume reads 0 and ignores writes, ProcessID is -1 and both
        /// state checks are false.
        /// </summary>
        private void Process_Exited(object sender, EventArgs e)
        {
            Logger.Log.AddEntry(this.Name + " process exited.");
            _process.Exited -= Process_Exited;
            _process.Dispose();
            if (ProcessClosed != null) { ProcessClosed(this); }
            try
            {
                this.ReturnOriginalVolume();
            }
            catch (Exception ex)
            {
                Logger.Log.AddEntry(this.Name + "couldn't return original volume: " + ex.Message);
            }
            _asc.Dispose();
            _asc = null;
        }

        /// <summary>
        /// Removes the handler registered in the constructor. It does nothing once the session has
        /// been released, and it logs any failure instead of throwing.
        /// </summary>
        public void Unregister()
        {
            try
            {
                if (_asc != null)
                {
                    _asc.UnRegisterEventClient(_aseh);
                }
            }
            catch (Exception ex)
            {
                Logger.Log.AddEntry("ASC unregitering error: " + ex.Message);
            }
            
        }

        public TemplateDASC GetTemplate()
        {
            return new TemplateDASC(this);
        }

        /// <summary>
        /// The getter returns the live trigger function, so changes made through it take effect.
        /// The setter copies the formula, power, length and duck-percent fields into that same
        /// instance, so existing references stay valid.
        /// </summary>
        public DuckFunction Function
        {
            get
            {
                return this._dfTrigger;
            }
            set
            {
                _dfTrigger.AttackFormula = value.AttackFormula;
                _dfTrigger.AttackLength = value.AttackLength;
                _dfTrigger.AttackPower = value.AttackPower;
                _dfTrigger.DuckPercent = value.DuckPercent;
                _dfTrigger.Length = value.Length;
                _dfTrigger.ReleaseFormula = value.ReleaseFormula;
                _dfTrigger.ReleaseLength = value.ReleaseLength;
                _dfTrigger.ReleasePower = value.ReleasePower;
                _dfTrigger.SustainLength = value.SustainLength;
            }
        }

        /// <summary>
        /// Same copy-in behaviour as Function. This function reshapes the raw meter peak in
        /// PeakLogic before filtering.
        /// </summary>
        public DuckFunction PeakFunction
        {
            get
            {
                return this._peakFunction;
            }
            set
            {
                _peakFunction.AttackFormula = value.AttackFormula;
                _peakFunction.AttackLength = value.AttackLength;
                _peakFunction.AttackPower = value.AttackPower;
                _peakFunction.DuckPercent = value.DuckPercent;
                _peakFunction.Length = value.Length;
                _peakFunction.ReleaseFormula = value.ReleaseFormula;
                _peakFunction.ReleaseLength = value.ReleaseLength;
                _peakFunction.ReleasePower = value.ReleasePower;
                _peakFunction.SustainLength = value.SustainLength;
            }
        }

        public string Name
        {
            get
            {

                if (this._asc != null)
                {
                    return this._asc.DisplayName;
                }
                return "";
            }
        }

        /// <summary>
        /// Strict comparison, so a filtered peak equal to the threshold does not count. The default
        /// TriggerThreshold is 0.5.
        /// </summary>
        public bool TriggerThresholdExeeded()
        {
            return (this._filteredPeak > TriggerThreshold);
        }

        /// <summary>
        /// With the default DuckThreshold of 0, any filtered peak above zero lets Duck proceed.
        /// </summary>
        public bool DuckThresholdExeeded()
        {
            return (this._filteredPeak > DuckThreshold);
        }

        public float Volume
        {
            get
            {
                if(_asc != null)
                {
                    return this._asc.SimpleAudioVolume.Volume;
                }
                return 0;

            }
            set
            {
                if (_asc != null)
                {
                    this._asc.SimpleAudioVolume.Volume = value;
                }
            }
        }

        public float OriginalVolume
        {
            get
            {
                return this._levelOrig;
            }
        }

        public PeakFilter Filter
        {
            get
            {
                return this._filter;
            }
            // The setter gives the current filter copies of the coefficients, so it does not share
            // the caller's arrays. A null value is ignored.
            set => setFilter(value);
        }

        /// <summary>
        /// Changes the existing filter instance rather than replacing it, so anyone holding the
        /// Filter reference sees the new coefficients.
        /// </summary>
        private void setFilter(PeakFilter f)
        {
            if (f == null)
            {
                return;
            } else
            {
                this._filter.InputCoefficients = (float[])f.InputCoefficients.Clone();
                this._filter.OutputCoefficients = (float[])f.OutputCoefficients.Clone();
                this._filter.Multiplier = f.Multiplier;
                return;
            }
        }

        /// <summary>
        /// Both state checks are false once the session is released, so a released session counts
        /// as neither active nor inactive.
        /// </summary>
        public bool isActive
        {
            get
            {
                return (this._asc != null) && (this._asc.State == AudioSessionState.AudioSessionStateActive);
            }
            
        }

        public bool isInActive
        {
            get
            {
                return (this._asc != null) && (this._asc.State == AudioSessionState.AudioSessionStateInactive);
            }

        }

        /// <summary>
        /// Writes OriginalVolume directly, without Limit, so the result can lie outside the
        /// MinVolume..MaxVolume range. Errors from the session are logged.
        /// </summary>
        public void ReturnOriginalVolume()
        {
            try
            {
                this.Volume = this.OriginalVolume;
            }
            catch (Exception ex)
            {
                Logger.Log.AddEntry(this.Name + " volume return error: " + ex.Message);
            }
        }

        /// <summary>
        /// Acts only when this session is a target, targeting is on, the list is non-empty and the
        /// stored filtered peak exceeds DuckThreshold.
        /// </summary>
        public void Duck(List<DuckFunction> functions)
        {
            if (Target && TargetOn)
            {
                if (functions.Count > 0)
                {
                    if (this.DuckThresholdExeeded())
                    {
                        // Removes null entries from the caller's list in place. The decrement
                        // re-checks the index that the removal shifted the next entry into.
                        for (int i = 0; i < functions.Count; i++)
                        {
                            if (functions[i] == null)
                            {
                                functions.RemoveAt(i);
                                i--;
                            }
                        }
                        // Keeps its own copy of the list, but shares the DuckFunction objects in
                        // it, which SetDucks later changes.
                        this._dfTarget = new List<DuckFunction>(functions);
                        // Takes the lower of the duck start level and the current level, so
                        // repeated ducks never raise the volume. Example: original 0.8 with
                        // CalculateValueAt(0) = 0.5 gives 0.4; if the current level is 0.3, then
                        // 0.3 is kept before Limit clamps it.
                        this.Volume = this.Limit(Math.Min(this.CalculateValueAt(0) * this._levelOrig, this._levelCur));
                        this._levelCur = this.Volume;
                        this._lastDuck = DateTime.Now;

                        // FadeIn's timing and interpolation rely on the start time and level
                        // staying fixed for the whole run.
                        if (!this._duckStarted)
                        {
                            this._foStarted = DateTime.Now;
                            this._levelAtDuck = this.Volume;
                        }
                        this._duckStarted = true;
                    }
                }
            }
        }

        /// <summary>
        /// Moves the volume back as time passes since the run started, in three phases measured
        /// against the longest target Length in milliseconds: an attack phase, a release phase up
        /// to the end of that length, then a plain restore. It does nothing until a target function
        /// list has been set.
        /// </summary>
        public void FadeIn()
        {
            if (this._dfTarget.Count > 0)
            {
                // Attack ends at the largest AttackLength times the largest Length, so
                // AttackLength works as a fraction; for example, 0.25 and 2000 give 500 ms.
                // Requiring _lastDuck to be past MinValue sends a run cleared by CheckInterrupt to
                // the restore branch.
                if (DateTime.Now < (this._foStarted + new TimeSpan(0, 0, 0, 0, (int)(this._dfTarget.Max(a => a.AttackLength) * this._dfTarget.Max(a => a.Length)))) && this._lastDuck > DateTime.MinValue)
                {
                    var avgDuckValue = this._dfTarget.Average(a => a.DuckPercent);
                    // The target level is the average duck percent applied to the smaller of
                    // original and max volume. Example: original 0.8, max 1 and average 0.2 give
                    // 0.16.
                    var targetLevel = Math.Min(this._levelOrig, this._maxVol) * avgDuckValue;
                    var rawDelta = this._levelAtDuck - targetLevel;
                    var curModifier = CalculateValueAt((float)((DateTime.Now - this._foStarted).TotalMilliseconds / (this._dfTarget.Max(a => a.Length))));
                    {
                        // Rescales the curve so that its value at 0 maps to the level at duck and
                        // the average duck percent maps to the target. Example: curve 1 at 0 and
                        // 0.6 now, average 0.2, level at duck 0.8 gives factor (0.6-0.2)/(1-0.2) =
                        // 0.5, so 0.16 + 0.5*0.64 = 0.48.
                        var factor = (curModifier - avgDuckValue) / (CalculateValueAt(0) - avgDuckValue);
                        var rawValue = targetLevel + factor * rawDelta;
                        this.Volume = this.Limit(rawValue);
                        this._levelCur = this.Volume;
                    }
                }
                else if (DateTime.Now < (this._foStarted + new TimeSpan(0, 0, 0, 0, this._dfTarget.Max(a => a.Length))) && this._lastDuck > DateTime.MinValue)
                {
                    // Leaving the attack phase ends the run, so the next Duck records a fresh
                    // start time and level.
                    this._duckStarted = false;
                    // After the attack phase, the curve value scales the capped original level
                    // directly instead of interpolating from the level at duck.
                    this.Volume = this.Limit(CalculateValueAt((float)((DateTime.Now - this._foStarted).TotalMilliseconds / (this._dfTarget.Max(a => a.Length)))) * (Math.Min(this._levelOrig, this._maxVol)));
                    this._levelCur = this.Volume;
                }
                else
                {
                    // Once the longest Length has passed, every call sets the capped original
                    // level again.
                    this.Volume = this.Limit(Math.Min(this._levelOrig, this._maxVol));
                    this._levelCur = this.Volume;
                    this._duckStarted = false;
                }
            }
        }

        /// <summary>
        /// Sets every target function's duck percent to the current MinVolume. Because the objects
        /// are shared, this also changes the DuckFunction objects that were passed to Duck.
        /// </summary>
        public void SetDucks()
        {
            for (int i = 0; i < this._dfTarget.Count(); i++)
            {
                this._dfTarget[i].DuckPercent = this._minVol;
            }
        }

        /// <summary>
        /// A difference between the level last written here and the live volume means something
        /// else changed it. That volume becomes the new original and current level, and the duck
        /// run is cleared. The comparison is exact on floats, so any change counts.
        /// </summary>
        public void CheckInterrupt()
        {
            if (this._levelCur != this.Volume && this._asc != null)
            {
                Logger.Log.AddEntry( "Interrupted." );
                this._levelOrig = this.Volume;
                this._levelCur = this._levelOrig;
                // An outside level beyond the clamp range widens MaxVolume or MinVolume instead of
                // being clamped back, and MinMaxChanged reports the change.
                if (this._levelCur > this._maxVol)
                {
                    this._maxVol = this._levelCur;
                    if(MinMaxChanged != null)
                    {
                        MinMaxChanged(this);
                    }
                }
                if (this._levelCur < this._minVol)
                {
                    this._minVol = this._levelCur;
                    if (MinMaxChanged != null)
                    {
                        MinMaxChanged(this);
                    }
                }
                this._lastDuck = DateTime.MinValue;
                this._foStarted = DateTime.MinValue;
                this._duckStarted = false;
            }
        }

        /// <summary>
        /// Shapes the raw meter peak with the peak function, runs the result through the filter and
        /// stores it. A released session feeds 0 into the filter instead.
        /// </summary>
        public void PeakLogic()
        {
            if (this._asc != null)
            {
                this._filteredPeak = this._filter.Filter(this._peakFunction.ValueAt(this._asc.AudioMeterInformation.MasterPeakValue));
            } else
            {
                this._filteredPeak = this._filter.Filter(0);
            }
            if (this._filteredPeak > this._maxPeak)
            {
                this._maxPeak = this._filteredPeak;
            }
            else
            {
                // Peak hold that rises at once and otherwise moves 2% of the way toward the new
                // value on each call. Example: hold 0.5 and peak 0.1 give 0.492.
                this._maxPeak = (float)(0.98 * this._maxPeak + 0.02 * this._filteredPeak);
            }
        }

        /// <summary>
        /// Averages ValueAt(f) over the target functions. Null entries add nothing but still count
        /// in the divisor, so values 1.0 and 0.5 plus one null give 0.5. It returns 1 only for a
        /// null list.
        /// </summary>
        public float CalculateValueAt(float f)
        {
            if (this._dfTarget != null)
            {
                float value = 0;
                for(int i = 0; i < this._dfTarget.Count; i ++)
                {
                    if(_dfTarget[i] != null)
                    {
                        value += this._dfTarget[i].ValueAt(f);
                    }
                }
                return value / this._dfTarget.Count;
            }
            return 1;
        }

        /// <summary>
        /// Clamps to [MinVolume, MaxVolume] with the minimum applied last, so if min exceeds max
        /// the result is min. Example: 1.2 with max 1 gives 1, and 0.05 with min 0.1 gives 0.1.
        /// </summary>
        private float Limit(float val)
        {
            return Math.Max(Math.Min(val, this._maxVol), this._minVol);
        }

        public float Peak
        {
            get
            {
                return this._filteredPeak;
            }
        }

        public float RawPeak
        {
            get
            {
                if(this._asc != null)
                {
                    return this._asc.AudioMeterInformation.MasterPeakValue;
                }
                return 0;
            }
        }

        public float MaxPeak
        {
            get
            {
                return this._maxPeak;
            }
        }

        /// <summary>
        /// Re-clamps the current level right away and writes it to the session, so changing a bound
        /// can move the volume immediately.
        /// </summary>
        public float MinVolume
        {
            get
            {
                return this._minVol;
            }
            set
            {
                this._minVol = value;
                this.Volume = this._levelCur = Limit(this._levelCur);
            }
        }

        /// <summary>
        /// Same immediate re-clamp as MinVolume; CheckInterrupt also raises this bound when an
        /// outside volume exceeds it.
        /// </summary>
        public float MaxVolume
        {
            get
            {
                return this._maxVol;
            }
            set
            {
                this._maxVol = value;
                this.Volume = this._levelCur = Limit(this._levelCur);
            }
        }

        public AudioSessionControl ASC
        {
            get
            {
                return this._asc;
            }
        }

        /// <summary>
        /// Returns -1 after the session has been released.
        /// </summary>
        public int ProcessID
        {
            get {
                if (this._asc != null)
                {
                    return (int)this._asc.GetProcessID;
                }
                return -1;
            }
        }

        public string SessionIdentifier
        {
            get
            {
                return this._asc.GetSessionIdentifier;
            }
        }

        public string IconPath
        {
            get
            {
                if (this._asc != null)
                {
                    return this._asc.IconPath;
                }
                return "";
            }
        }

        /// <summary>
        /// Copies a saved template onto this session and replaces the original level without
        /// touching the live volume. MinVolume is set before MaxVolume, and each setter clamps and
        /// writes the volume at once. Unlike the Filter setter, this builds a new filter object
        /// from the template's coefficients.
        /// </summary>
        public void LoadSettings(TemplateDASC temp)
        {
            this.Trigger = temp.Trigger;
            this.Target = temp.Target;
            this.TriggerOn = temp.TriggerOn;
            this.TargetOn = temp.TargetOn;
            this.DefaultTarget = temp.DefaultTarget;
            this.DefaultTrigger = temp.DefaultTrigger;
            this._levelOrig = temp.OriginalVolume;
            this.DuckThreshold = temp.DuckThreshold;
            this.TriggerThreshold = temp.TriggerThreshold;
            this.MinVolume = temp.MinVolume;
            this.MaxVolume = temp.MaxVolume;
            this._filter = new PeakFilter(temp.InputCoefficients, temp.OutputCoefficients, temp.Multiplier);
            if (this._dfTrigger == null) { this._dfTrigger = new DuckFunction(); }
            this._dfTrigger.DuckPercent = temp.DF_DuckLevel;
            this._dfTrigger.Length = temp.DF_TotalLength;
            this._dfTrigger.AttackLength = temp.DF_AttackLength;
            this._dfTrigger.SustainLength = temp.DF_SustainLength;
            this._dfTrigger.ReleaseLength = temp.DF_ReleaseLength;
            this._dfTrigger.AttackPower = temp.DF_AttackPower;
            this._dfTrigger.ReleasePower = temp.DF_ReleasePower;
            // Formulas are stored as numbers in the template and cast back to the Formula enum
            // here.
            this._dfTrigger.AttackFormula = (Functions.Function.Formula)temp.DF_AttackFormula;
            this._dfTrigger.ReleaseFormula = (Functions.Function.Formula)temp.DF_ReleaseFormula;
            if (this._peakFunction == null) { this._peakFunction = new DuckFunction(); }
            this._peakFunction.DuckPercent = temp.Peak_DuckLevel;
            this._peakFunction.Length = temp.Peak_TotalLength;
            this._peakFunction.AttackLength = temp.Peak_AttackLength;
            this._peakFunction.SustainLength = temp.Peak_SustainLength;
            this._peakFunction.ReleaseLength = temp.Peak_ReleaseLength;
            this._peakFunction.AttackPower = temp.Peak_AttackPower;
            this._peakFunction.ReleasePower = temp.Peak_ReleasePower;
            this._peakFunction.AttackFormula = (Functions.Function.Formula)temp.Peak_AttackFormula;
            this._peakFunction.ReleaseFormula = (Functions.Function.Formula)temp.Peak_ReleaseFormula;
            Logger.Log.AddEntry("Loaded " + this.Name + " settings.");
        }

        /// <summary>
        /// Returns the process name for the id, or logs and returns empty when the lookup throws.
        /// The Process object is disposed before returning.
        /// </summary>
        private string getProcessName(int id)
        {
            try
            {
                string name = "";
                using (Process p = Process.GetProcessById(id))
                {
                    if (p != null) { name = p.ProcessName; }
                }
                return name;
            }
            catch (Exception ex)
            {
                Logger.Log.AddEntry(ex.Message);
                return "";
            }
        }
        public override string ToString()
        {
            return this.Name;
        }
    }
}
