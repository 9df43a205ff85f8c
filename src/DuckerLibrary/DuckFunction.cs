using System;
using System.Linq;

namespace DuckerLibrary
{
    /// <summary>
    /// Duck curve with three start points: attack, sustain and release each having it's own function curve.
    /// </summary>
    public class DuckFunction
    {
        /// <summary>
        /// The attack function
        /// </summary>
        public Functions.Function _attack;
        /// <summary>
        /// The sustain function
        /// </summary>
        public Functions.Function _sustain;
        /// <summary>
        /// The release function
        /// </summary>
        public Functions.Function _release;
        /// <summary>
        /// The length of the whole duck function in ms.
        /// </summary>
        private int _length = 4000;

        /// <summary>
        /// Base constructor for a duck function.
        /// </summary>
        public DuckFunction()
        {
            // The default curve drops from full volume to 0.05, holds there, then comes back up to
            // 1.
            _attack = new Functions.Function(Functions.Function.Formula.onePerX, 1f, 0.05f, 0f, 0.5f);
            _sustain = new Functions.Function(Functions.Function.Formula.Line, 0.05f, 0.05f, 0.5f, 0.5f);
            _release = new Functions.Function(Functions.Function.Formula.onePerX, 0.05f, 1f, 0.5f, 0.5f);
            // Lengths are raw weights, not fractions; the getters divide each one by the sum of
            // all three.
            AttackLength = 0f;
            SustainLength = 0.5f;
            ReleaseLength = 0.5f;
        }

        /// <summary>
        /// Sets the defaults predefined for sessions and microphone being ducked.
        /// </summary>
        public void DuckDefaults()
        {
            AttackLength = 0f;
            SustainLength = 0.5f;
            ReleaseLength = 0.5f;
            // Moves all four inner endpoints, so the curve is held at 0.1 between attack and
            // release.
            DuckPercent = 0.1f;
        }

        /// <summary>
        /// Sets the defaults predefined for peak functions.
        /// </summary>
        public void PeakDefaults()
        {
            AttackLength = 0f;
            SustainLength = 0f;
            ReleaseLength = 1f;
            DuckPercent = 0f;
            // Peak defaults give a straight line over the whole range: with DuckPercent 0 it runs
            // from 0 to 1, so ValueAt(x) is about x.
            ReleaseFormula = Functions.Function.Formula.Line;
        }

        /// <summary>
        /// Returns the value of the function at point pos.
        /// </summary>
        /// <param name="pos">The position we want to know the value at.</param>
        /// <returns>Value at point pos.</returns>
        public float ValueAt(float pos)
        {
            float currentValue = 0;
            try
            {
                // Positions outside 0..1 count as the curve being finished and give full volume.
                if (pos > 1 || pos < 0)
                {
                    return 1;
                }
                // With AttackLength 0 only pos 0 reaches this branch, and 0/0 gives NaN, which is
                // mapped to 0 below.
                if (pos <= AttackLength)
                {
                    currentValue = _attack.Value(pos / AttackLength);
                }
                else if (pos <= AttackLength + SustainLength)
                {
                    // Example: lengths 0, 0.5, 0.5 and pos 0.25 give sustain input (0.25 - 0)/0.5
                    // = 0.5.
                    currentValue = _sustain.Value((pos - AttackLength) / SustainLength);
                }
                else if (pos < 1)
                {
                    currentValue = _release.Value((pos - (AttackLength + SustainLength)) / (ReleaseLength));
                }
                else
                {
                    currentValue = 1;
                }
                // NaN or infinity from a zero-length phase maps to 0, which means fully ducked;
                // finite values are clamped to 0..1.
                if (float.IsNaN(currentValue) || float.IsInfinity(currentValue))
                    return 0;
                return Math.Min(Math.Max(currentValue, 0f), 1f);
            }
            catch (Exception)
            {
            }
            // Any exception from a phase function returns full volume.
            return 1;
        }

        #region Getters and Setters        
        /// <summary>
        /// PLength of total duck function
        /// </summary>
        /// <value>
        /// The length.
        /// </value>
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }

        /// <summary>
        /// Percent ducked.
        /// </summary>
        /// <value>
        /// The duck PERCENT.
        /// </value>
        public float DuckPercent
        {
            get
            {
                return _sustain.Start;
            }
            set
            {
                // The attack end, both sustain points and the release start share one level so the
                // curve stays continuous.
                _attack.End = value;
                _sustain.Start = value;
                _sustain.End = value;
                _release.Start = value;
            }
        }

        /// <summary>
        /// Attack length relative to the total duck function.
        /// </summary>
        /// <value>
        /// The attack length.
        /// </value>
        public float AttackLength
        {
            get
            {
                // Example: raw lengths 0, 0.5 and 0.5 give 0/1 = 0; if all three are 0, the result
                // is NaN.
                return _attack.Length / (_attack.Length + _sustain.Length + _release.Length);
            }
            set
            {
                // The setter stores the raw weight, so reading it back gives a ratio and not the
                // stored value.
                _attack.Length = value;
            }
        }

        /// <summary>
        /// Sustain length relative to the total duck function.
        /// </summary>
        /// <value>
        /// The sustain length.
        /// </value>
        public float SustainLength
        {
            get
            {
                return _sustain.Length / (_attack.Length + _sustain.Length + _release.Length);
            }
            set
            {
                _sustain.Length = value;
            }
        }

        /// <summary>
        /// Release length relative to the total duck function.
        /// </summary>
        /// <value>
        /// The release length.
        /// </value>
        public float ReleaseLength
        {
            get
            {
                return _release.Length / (_attack.Length + _sustain.Length + _release.Length);
            }
            set
            {
                _release.Length = value;
            }
        }
        /// <summary>
        /// Exponent of the attack functions.
        /// </summary>
        /// <value>
        /// The attack power.
        /// </value>
        public float AttackPower
        {
            get
            {
                return _attack.Power;
            }
            set
            {
                _attack.Power = value;
            }
        }
        /// <summary>
        /// The exponent of the release function.
        /// </summary>
        /// <value>
        /// The release power.
        /// </value>
        public float ReleasePower
        {
            get
            {
                return _release.Power;
            }
            set
            {
                _release.Power = value;
            }
        }
        /// <summary>
        /// The function of the attack phase.
        /// </summary>
        /// <value>
        /// The attack formula.
        /// </value>
        public Functions.Function.Formula AttackFormula
        {
            get
            {
                return _attack.Type;
            }
            set
            {
                _attack.Type = value;
            }
        }
        /// <summary>
        /// The function of the release phase.
        /// </summary>
        /// <value>
        /// The release formula.
        /// </value>
        public Functions.Function.Formula ReleaseFormula
        {
            get
            {
                return _release.Type;
            }
            set
            {
                _release.Type = value;
            }
        }
        #endregion

    }
}
