using NAudio.CoreAudioApi;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DuckerLibrary
{
    /// <summary>
    /// Class handling microphone input.
    /// </summary>
    public class Microphone
    {
        /// <summary>
        /// Current recording deviec.
        /// </summary>
        private MMDevice _microphone;
        /// <summary>
        /// Current peak function.
        /// </summary>
        private DuckFunction _peakFunction;
        /// <summary>
        /// Current function used to duck other sessions.
        /// </summary>
        private DuckFunction _dfTrigger;
        /// <summary>
        /// Current peak filter.
        /// </summary>
        private PeakFilter _filter;
        /// <summary>
        /// The filtered peak.
        /// </summary>
        private float _filteredPeak = 0;
        /// <summary>
        /// The max peak.
        /// </summary>
        private float _maxPeak = 0;
        /// <summary>
        /// The trigger boolean.
        /// </summary>
        private bool _trigger = false;

        /// <summary>
        /// Pre-settigns for when microphone is a trigger.
        /// </summary>
        public bool TriggerOn { get; set; }

        /// <summary>
        /// The default trigger that allows this device to trigger update between light and aggressive ducking.
        /// </summary>
        public bool DefaultTrigger { get; set; }
        /// <summary>
        /// The mic trigger threshold.
        /// </summary>
        private float _threshold = 0.5F;

        /// <summary>
        /// Base constructor for a microphone.
        /// </summary>
        /// <param name="device">The device that is being used for input.</param>
        public Microphone(MMDevice device)
        {
            // For a non-capture device every field stays null, and PeakLogic, Function and Name
            // then do nothing or throw.
            if (device.DataFlow == DataFlow.Capture)
            {
                _microphone = device;
                _dfTrigger = new DuckFunction();
                _dfTrigger.DuckDefaults();
                _peakFunction = new DuckFunction();
                _peakFunction.PeakDefaults();

                // One input weight of 1 and one output weight of 0 make a pass-through filter.
                _filter = new PeakFilter(new float[] { 1 }, new float[] { 0 }, 1);     
                TriggerOn = true;           
            }
        }
        /// <summary>
        /// Applies a peak function to the microphone peak and filters it according to the current peak filter.
        /// </summary>
        public void PeakLogic()
        {
            if (_microphone != null)
            {
                // The raw meter peak is first shaped by the peak curve and then filtered, so
                // Threshold is compared with the shaped value.
                _filteredPeak = _filter.Filter(_peakFunction.ValueAt(_microphone.AudioMeterInformation.MasterPeakValue));
                if (_filteredPeak > _maxPeak)
                {
                    _maxPeak = _filteredPeak;
                }
                else
                {
                    // Rises to a new peak at once but decays slowly: from 1.0 with a filtered peak
                    // of 0 it falls to 0.95, then to 0.9025.
                    _maxPeak = (float)(_maxPeak * 0.95 + _filteredPeak * 0.05);
                }
            }
        }

        #region Getters and setters

        /// <summary>
        /// Returns the current filtered peak.
        /// </summary>
        public float Peak
        {
            get
            {
                return _filteredPeak;
            }
        }
        /// <summary>
        /// Returns the max peak.
        /// </summary>
        public float MaxPeak
        {
            get
            {
                return _maxPeak;
            }
        }

        /// <summary>
        /// Returns the DuckFunction.
        /// </summary>
        public DuckFunction Function
        {
            get
            {
                return _dfTrigger;
            }
            set
            {
                // Copies the values into the existing instance, so later changes to value do not
                // affect this microphone.
                _dfTrigger.AttackFormula = value.AttackFormula;
                // Copying a length through the getter moves a ratio, not the raw weight; relative
                // proportions are kept because all three lengths are copied.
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
        /// Returns the peak function.
        /// </summary>
        public DuckFunction PeakFunction
        {
            get
            {
                return _peakFunction;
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
        /// <summary>
        /// If true Microphone peak exceeds threshold.
        /// </summary>
        public bool Trigger
        {
            get
            {
                return _trigger;
            }
            set
            {
                _trigger = value;
            }
        }

        /// <summary>
        /// Gets or sets the threshold above which Microphone triggers ducking mechanism.
        /// </summary>
        /// <value>
        /// The mic threshold.
        /// </value>
        public float Threshold
        {
            get
            {
                return _threshold;
            }
            set
            {
                _threshold = value;
            }
        }

        /// <summary>
        /// Created to cotinue sintalx consistency throughout the library, checks if Microphone peaks are above threshold.
        /// </summary>
        /// <returns></returns>
        public bool ThresholdExeeded()
        {
            return Peak > Threshold;
        }

        /// <summary>
        /// Returns the name of the device.
        /// </summary>
        public string Name
        {
            get
            {
                return _microphone.FriendlyName;
            }
        }

        /// <summary>
        /// Gets or sets the microphone filter.
        /// </summary>
        /// <value>
        /// The microphone PeakFilter.
        /// </value>
        public PeakFilter Filter
        {

            get
            {
                return _filter;
            }
            set
            {
                setFilter(value);
            }
        }
        /// <summary>
        /// Variable passing method alowing _filter to be treated as a value type instead of a reference type.
        /// </summary>
        /// <param name="f"></param>
        private void setFilter(PeakFilter f)
        {
            if (f != null)
            {
                // Copies of the arrays, so the filter shares none with the caller; its histories
                // are reset to the new lengths.
                _filter.InputCoefficients = (float[])f.InputCoefficients.Clone();
                _filter.OutputCoefficients = (float[])f.OutputCoefficients.Clone();
                _filter.Multiplier = f.Multiplier;
            }
        }

        /// <summary>
        /// Returns the device of the microphone.
        /// </summary>
        public MMDevice Device
        {
            get
            {
                return _microphone;
            }
        }

        /// <summary>
        /// Returns the device identifier.
        /// </summary>
        public string Identifier
        {
            get
            {
                return _microphone.ID;
            }
        }
        /// <summary>
        /// Gets the template with current settings.
        /// </summary>
        /// <returns></returns>
        public TemplateDASC GetTemplate()
        {
            return new TemplateDASC(this);
        }
        #endregion

        /// <summary>
        /// Loads the settings from a template file.
        /// </summary>
        /// <param name="temp">The template for settings.</param>
        public void LoadSettings(TemplateDASC temp)
        {
            // Filter and both curves are replaced or overwritten from the template; Trigger is
            // also restored from it.
            Trigger = temp.Trigger;
            TriggerOn = temp.TriggerOn;
            DefaultTrigger = temp.DefaultTrigger;
            Threshold = temp.TriggerThreshold;            
            
            // Replaces the filter object, which drops its history, unlike the Filter setter, which
            // copies into the existing one.
            _filter = new PeakFilter(temp.InputCoefficients, temp.OutputCoefficients, temp.Multiplier);
            _dfTrigger.DuckPercent = temp.DF_DuckLevel;
            _dfTrigger.Length = temp.DF_TotalLength;
            _dfTrigger.AttackLength = temp.DF_AttackLength;
            _dfTrigger.SustainLength = temp.DF_SustainLength;
            _dfTrigger.ReleaseLength = temp.DF_ReleaseLength;
            _dfTrigger.AttackPower = temp.DF_AttackPower;
            _dfTrigger.ReleasePower = temp.DF_ReleasePower;
            _dfTrigger.AttackFormula = (Functions.Function.Formula)temp.DF_AttackFormula;
            _dfTrigger.ReleaseFormula = (Functions.Function.Formula)temp.DF_ReleaseFormula;
            _peakFunction.DuckPercent = temp.Peak_DuckLevel;
            _peakFunction.Length = temp.Peak_TotalLength;
            _peakFunction.AttackLength = temp.Peak_AttackLength;
            _peakFunction.SustainLength = temp.Peak_SustainLength;
            _peakFunction.ReleaseLength = temp.Peak_ReleaseLength;
            _peakFunction.AttackPower = temp.Peak_AttackPower;
            _peakFunction.ReleasePower = temp.Peak_ReleasePower;
            _peakFunction.AttackFormula = (Functions.Function.Formula)temp.Peak_AttackFormula;
            _peakFunction.ReleaseFormula = (Functions.Function.Formula)temp.Peak_ReleaseFormula;
            Logger.Log.AddEntry("Loaded Microphone settings.");

        }

        /// <summary>
        /// ToString override.
        /// </summary>
        /// <returns></returns>
        override public string ToString()
        {
            return Name;
        }
    }
}
