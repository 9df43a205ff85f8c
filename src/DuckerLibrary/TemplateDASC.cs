/*
 * Captures the settings of either a DuckerASC session or a Microphone as flat serializable
 * properties: flags, volumes, thresholds, filter coefficients, and two envelope groups (DF_ from
 * Function, Peak_ from PeakFunction) with their formulas stored as ints. Equality is by value over
 * every public property, found by reflection. StructuralComparisons makes the coefficient arrays
 * compare element by element. The first property that differs is written to Logger.Log.
 * GetHashCode walks the same properties with the same comparer, so equal templates hash alike, and
 * the == and != operators route through Equals.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Json;
using NAudio.CoreAudioApi;
using Functions;
using System.Windows.Forms;

namespace DuckerLibrary {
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
        /// <summary>
        /// The DF_ and Peak_ groups hold the same fields for two envelopes; the formula fields keep
        /// the enum's underlying int, so 0, 1 and 2 map to Line, Sine and onePerX.
        /// </summary>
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

        /// <summary>
        /// Leaves every property at its default: null strings and arrays, false flags and zero
        /// numbers, for code that builds the object and then sets properties.
        /// </summary>
        public TemplateDASC() {

        }

        /// <summary>
        /// Copies a session's state field by field and marks it as not a microphone; the identifier
        /// comes from the session's GetSessionIdentifier rather than a device ID.
        /// </summary>
        public TemplateDASC(DuckerASC asc) {
            DisplayName = asc.ASC.DisplayName;
            SessionIdentifier = asc.ASC.GetSessionIdentifier;
            isMicrophone = false;
            Trigger = asc.Trigger;
            Target = asc.Target;
            TriggerOn = asc.TriggerOn;
            TargetOn = asc.TargetOn;
            DefaultTarget = asc.DefaultTarget;
            DefaultTrigger = asc.DefaultTrigger;
            OriginalVolume = asc.OriginalVolume;
            DuckThreshold = asc.DuckThreshold;
            TriggerThreshold = asc.TriggerThreshold;
            MinVolume = asc.MinVolume;
            MaxVolume = asc.MaxVolume;
            Multiplier = asc.Filter.Multiplier;
            InputCoefficients = asc.Filter.InputCoefficients;
            OutputCoefficients = asc.Filter.OutputCoefficients;
            DF_DuckLevel = asc.Function.DuckPercent;
            DF_TotalLength = asc.Function.Length;
            DF_AttackLength = asc.Function.AttackLength;
            DF_SustainLength = asc.Function.SustainLength;
            DF_ReleaseLength = asc.Function.ReleaseLength;
            DF_AttackPower = asc.Function.AttackPower;
            DF_ReleasePower = asc.Function.ReleasePower;
            DF_AttackFormula = (int)asc.Function.AttackFormula;
            DF_ReleaseFormula = (int)asc.Function.ReleaseFormula;
            Peak_DuckLevel = asc.PeakFunction.DuckPercent;
            Peak_TotalLength = asc.PeakFunction.Length;
            Peak_AttackLength = asc.PeakFunction.AttackLength;
            Peak_SustainLength = asc.PeakFunction.SustainLength;
            Peak_ReleaseLength = asc.PeakFunction.ReleaseLength;
            Peak_AttackPower = asc.PeakFunction.AttackPower;
            Peak_ReleasePower = asc.PeakFunction.ReleasePower;
            Peak_AttackFormula = (int)asc.PeakFunction.AttackFormula;
            Peak_ReleaseFormula = (int)asc.PeakFunction.ReleaseFormula;
        }

        /// <summary>
        /// A microphone is only ever a trigger, so Target is forced false, and the volume fields
        /// get fixed values (1, 1, 0, 1). TargetOn and DefaultTarget are never assigned and stay
        /// false. The identifier is the device ID.
        /// </summary>
        public TemplateDASC(Microphone mic) {
            DisplayName = mic.Name;
            SessionIdentifier = mic.Device.ID;
            isMicrophone = true;
            Trigger = mic.Trigger;
            TriggerOn = mic.TriggerOn;
            Target = false;
            DefaultTrigger = mic.DefaultTrigger;
            OriginalVolume = 1.0f;
            DuckThreshold = 1.0f;
            TriggerThreshold = mic.Threshold;
            MinVolume = 0.0f;
            MaxVolume = 1.0f;
            Multiplier = mic.Filter.Multiplier;
            InputCoefficients = mic.Filter.InputCoefficients;
            OutputCoefficients = mic.Filter.OutputCoefficients;
            DF_DuckLevel = mic.Function.DuckPercent;
            DF_TotalLength = mic.Function.Length;
            DF_AttackLength = mic.Function.AttackLength;
            DF_SustainLength = mic.Function.SustainLength;
            DF_ReleaseLength = mic.Function.ReleaseLength;
            DF_AttackPower = mic.Function.AttackPower;
            DF_ReleasePower = mic.Function.ReleasePower;
            DF_AttackFormula = (int)mic.Function.AttackFormula;
            DF_ReleaseFormula = (int)mic.Function.ReleaseFormula;
            Peak_DuckLevel = mic.PeakFunction.DuckPercent;
            Peak_TotalLength = mic.PeakFunction.Length;
            Peak_AttackLength = mic.PeakFunction.AttackLength;
            Peak_SustainLength = mic.PeakFunction.SustainLength;
            Peak_ReleaseLength = mic.PeakFunction.ReleaseLength;
            Peak_AttackPower = mic.PeakFunction.AttackPower;
            Peak_ReleasePower = mic.PeakFunction.ReleasePower;
            Peak_AttackFormula = (int)mic.PeakFunction.AttackFormula;
            Peak_ReleaseFormula = (int)mic.PeakFunction.ReleaseFormula;
        }

        /// <summary>
        /// Returns false at the first property whose values differ, so a template differing in
        /// several properties logs only one line.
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
                    // Null values such as a missing DisplayName or coefficient array add 0. The
                    // properties have public setters, so changing one after the object is put in a
                    // hash set or used as a dictionary key changes its hash.
                    hash = hash * 31 + StructuralComparisons.StructuralEqualityComparer.GetHashCode(value);
                }
                return hash;
            }
        }

        public override bool Equals(object obj) {
            if (Object.ReferenceEquals(obj, null)) {
                return false;
            }
            // The as cast yields null for any object that is not a TemplateDASC, which then
            // reports unequal.
            TemplateDASC template = obj as TemplateDASC;
            if (template == null) {
                return false;
            } else {
                return this.Equals(template);
            }
        }

        public static bool operator ==(TemplateDASC a, TemplateDASC b) {
            // Also covers both sides being null, so two null references compare equal.
            if (Object.ReferenceEquals(a, b)) {
                return true;
            }

            // Casting to object makes these null tests use reference comparison instead of calling
            // this operator again and recursing.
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
