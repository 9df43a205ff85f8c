using System;
using System.Collections;
using System.Runtime.Serialization.Json;
using NAudio.CoreAudioApi;
using Functions;
using System.Windows.Forms;

namespace DuckerLibrary {
    /// <summary>
    /// Equality and hashing reflect over every public property, so a property added here changes
    /// both template comparison and the hash.
    /// </summary>
    [Serializable]
    public class TemplateDASC : IEquatable<TemplateDASC> {
        public String DisplayName { get; set; }
        public String SessionIdentifier { get; set; }
        public Boolean isMicrophone { get; set; }
        public Boolean Trigger { get; set; }
        public Boolean Target { get; set; }
        public Boolean TriggerOn { get; set; }
        public Boolean TargetOn { get; set; }
        public Boolean DefaultTarget { get; set; }
        public Boolean DefaultTrigger { get; set; }
        public float OriginalVolume { get; set; }
        public float DuckThreshold { get; set; }
        public float TriggerThreshold { get; set; }
        public float MinVolume { get; set; }
        public float MaxVolume { get; set; }
        public float Multiplier { get; set; }
        public float[] InputCoefficients { get; set; }
        public float[] OutputCoefficients { get; set; }
        public float DF_DuckLevel { get; set; }
        public int DF_TotalLength { get; set; }
        public float DF_AttackLength { get; set; }
        public float DF_SustainLength { get; set; }
        public float DF_ReleaseLength { get; set; }
        public float DF_AttackPower { get; set; }
        public float DF_ReleasePower { get; set; }
        public int DF_AttackFormula { get; set; }
        public int DF_ReleaseFormula { get; set; }
        public float Peak_DuckLevel { get; set; }
        public int Peak_TotalLength { get; set; }
        public float Peak_AttackLength { get; set; }
        public float Peak_SustainLength { get; set; }
        public float Peak_ReleaseLength { get; set; }
        public float Peak_AttackPower { get; set; }
        public float Peak_ReleasePower { get; set; }
        public int Peak_AttackFormula { get; set; }
        public int Peak_ReleaseFormula { get; set; }

        public TemplateDASC() {

        }

        /// <summary>
        /// Captures the session's current settings. The coefficient arrays are stored as the same
        /// references the filter holds, not copies.
        /// </summary>
        public TemplateDASC(DuckerASC _asc) {
            DisplayName = _asc.ASC.DisplayName;
            SessionIdentifier = _asc.ASC.GetSessionIdentifier;
            isMicrophone = false;
            Trigger = _asc.Trigger;
            Target = _asc.Target;
            TriggerOn = _asc.TriggerOn;
            TargetOn = _asc.TargetOn;
            DefaultTarget = _asc.DefaultTarget;
            DefaultTrigger = _asc.DefaultTrigger;
            OriginalVolume = _asc.OriginalVolume;
            DuckThreshold = _asc.DuckThreshold;
            TriggerThreshold = _asc.TriggerThreshold;
            MinVolume = _asc.MinVolume;
            MaxVolume = _asc.MaxVolume;
            Multiplier = _asc.Filter.Multiplier;
            InputCoefficients = _asc.Filter.InputCoefficients;
            OutputCoefficients = _asc.Filter.OutputCoefficients;
            DF_DuckLevel = _asc.Function.DuckPercent;
            DF_TotalLength = _asc.Function.Length;
            DF_AttackLength = _asc.Function.AttackLength;
            DF_SustainLength = _asc.Function.SustainLength;
            DF_ReleaseLength = _asc.Function.ReleaseLength;
            DF_AttackPower = _asc.Function.AttackPower;
            DF_ReleasePower = _asc.Function.ReleasePower;
            DF_AttackFormula = (int)_asc.Function.AttackFormula;
            DF_ReleaseFormula = (int)_asc.Function.ReleaseFormula;
            Peak_DuckLevel = _asc.PeakFunction.DuckPercent;
            Peak_TotalLength = _asc.PeakFunction.Length;
            Peak_AttackLength = _asc.PeakFunction.AttackLength;
            Peak_SustainLength = _asc.PeakFunction.SustainLength;
            Peak_ReleaseLength = _asc.PeakFunction.ReleaseLength;
            Peak_AttackPower = _asc.PeakFunction.AttackPower;
            Peak_ReleasePower = _asc.PeakFunction.ReleasePower;
            Peak_AttackFormula = (int)_asc.PeakFunction.AttackFormula;
            Peak_ReleaseFormula = (int)_asc.PeakFunction.ReleaseFormula;
        }

        /// <summary>
        /// Microphones are never targets, so the target-only fields get fixed neutral values: full
        /// volume, DuckThreshold 1.0 and a 0 to 1 range.
        /// </summary>
        public TemplateDASC(Microphone _mic) {
            DisplayName = _mic.Name;
            SessionIdentifier = _mic.Device.ID;
            isMicrophone = true;
            Trigger = _mic.Trigger;
            TriggerOn = _mic.TriggerOn;
            // TargetOn, DefaultTarget and the formula flags that are not set stay at their
            // defaults (false or 0), which still take part in equality.
            Target = false;
            DefaultTrigger = _mic.DefaultTrigger;
            OriginalVolume = 1.0f;
            DuckThreshold = 1.0f;
            TriggerThreshold = _mic.Threshold;
            MinVolume = 0.0f;
            MaxVolume = 1.0f;
            Multiplier = _mic.Filter.Multiplier;
            InputCoefficients = _mic.Filter.InputCoefficients;
            OutputCoefficients = _mic.Filter.OutputCoefficients;
            DF_DuckLevel = _mic.Function.DuckPercent;
            DF_TotalLength = _mic.Function.Length;
            DF_AttackLength = _mic.Function.AttackLength;
            DF_SustainLength = _mic.Function.SustainLength;
            DF_ReleaseLength = _mic.Function.ReleaseLength;
            DF_AttackPower = _mic.Function.AttackPower;
            DF_ReleasePower = _mic.Function.ReleasePower;
            DF_AttackFormula = (int)_mic.Function.AttackFormula;
            DF_ReleaseFormula = (int)_mic.Function.ReleaseFormula;
            Peak_DuckLevel = _mic.PeakFunction.DuckPercent;
            Peak_TotalLength = _mic.PeakFunction.Length;
            Peak_AttackLength = _mic.PeakFunction.AttackLength;
            Peak_SustainLength = _mic.PeakFunction.SustainLength;
            Peak_ReleaseLength = _mic.PeakFunction.ReleaseLength;
            Peak_AttackPower = _mic.PeakFunction.AttackPower;
            Peak_ReleasePower = _mic.PeakFunction.ReleasePower;
            Peak_AttackFormula = (int)_mic.PeakFunction.AttackFormula;
            Peak_ReleaseFormula = (int)_mic.PeakFunction.ReleaseFormula;
        }

        /// <summary>
        /// Two templates match only when every property matches. The first mismatch is logged and
        /// stops the comparison.
        /// </summary>
        public bool Equals(TemplateDASC other) {
            if (other == null) {
                return false;
            }
            foreach (var prop in GetType().GetProperties()) {
                // The float[] coefficient properties are compared element by element.
                if (!StructuralComparisons.StructuralEqualityComparer.Equals(prop.GetValue(this), prop.GetValue(other))) {
                    Logger.Log.AddEntry("Inequality: " + prop.Name + ", " + prop.GetValue(this) + " != " + prop.GetValue(other));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Combines each property's hash with the usual 17/31 scheme. Arrays add the hash of their
        /// elements, so this agrees with Equals. unchecked lets the product wrap.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                int hash = 17;
                foreach (var prop in GetType().GetProperties()) {
                    object value = prop.GetValue(this);
                    hash = hash * 31 + StructuralComparisons.StructuralEqualityComparer.GetHashCode(value);
                }
                return hash;
            }
        }

        public override bool Equals(object obj) {
            if (Object.ReferenceEquals(obj, null)) {
                return false;
            }
            TemplateDASC asc = obj as TemplateDASC;
            if (asc == null) {
                return false;
            } else {
                return this.Equals(asc);
            }
        }

        /// <summary>
        /// The reference and null checks come first so that a null operand never reaches a.Equals.
        /// Both null gives true.
        /// </summary>
        public static bool operator ==(TemplateDASC a, TemplateDASC b) {
            if (Object.ReferenceEquals(a, b)) {
                return true;
            }

            if (((object)a == null) || ((object)b == null)) {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(TemplateDASC a, TemplateDASC b) {
            return !(a == b);
        }


    }
}
