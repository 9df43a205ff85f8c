using System;
using System.Linq;

namespace DuckerLibrary
{
    /// <summary>
    /// Class representing a filter for the inputs for a microphone.
    /// </summary>
    public class PeakFilter
    {
        /// <summary>
        /// Inputs of peaks which we want to filter
        /// </summary>
        private float[] Inputs;
        /// <summary>
        /// Filtered outputs.
        /// </summary>
        private float[] Outputs;
        /// <summary>
        /// Filtered output multiplier.
        /// </summary>
        private float _multiplier = 1;

        /// <summary>
        /// Gets or sets the filter multiplier.
        /// </summary>
        /// <value>
        /// The filter multiplier.
        /// </value>
        public float Multiplier
        {
            get
            {
                return _multiplier;
            }
            set
            {
                _multiplier = value;
            }
        }

        /// <summary>
        /// Weights of the inputs.
        /// </summary>
        private float[] _inputCoefficients = new float[0];


        /// <summary>
        /// Weights of past outputs.
        /// </summary>
        private float[] _outputCoefficients = new float[0];

        /// <summary>
        /// Gets or sets the input coefficient.
        /// </summary>
        /// <value>
        /// The input coefficients.
        /// </value>
        public float[] InputCoefficients
        {
            get
            {
                return _inputCoefficients;
            }
            set
            {
                // The weights are scaled to sum to 1 in the caller's array itself; a sum of 0 is
                // left unscaled to avoid dividing by zero.
                float sum = value.Sum();
                if (sum == 0)
                    sum = 1;
                for (int n = 0; n < value.Length; n++)
                {
                    value[n] = value[n] / sum;
                }
                _inputCoefficients = value;
                // Setting coefficients resets the input history to zeros of the matching length.
                Inputs = new float[_inputCoefficients.Length];
            }
        }
        /// <summary>
        /// Gets or sets the output coefficient.
        /// </summary>
        /// <value>
        /// The output coefficients.
        /// </value>
        public float[] OutputCoefficients
        {
            get
            {
                return _outputCoefficients;
            }
            set
            {
                _outputCoefficients = value;
                // The output weights are not normalised, and the output history is reset to zeros.
                Outputs = new float[_outputCoefficients.Length];
            }
        }
        /// <summary>
        /// Base constructor.
        /// </summary>
        public PeakFilter()
        {
            InputCoefficients = new float[] { 1 };
            OutputCoefficients = new float[] { 0 };
            Multiplier = 1;
        }  
        /// <summary>
        /// More precised constructor including inputs, outputs and multiplier.
        /// </summary>
        public PeakFilter(float[] inputCoefficients, float[] outputCoefficients, float multiplier = 1)
        {
            InputCoefficients = inputCoefficients;
            OutputCoefficients = outputCoefficients;
            _multiplier = multiplier;
        }
        /// <summary>
        /// Adds a new input and applies a filter, returns the output value.
        /// </summary>
        /// <param name="newInput">New input we are going to add.</param>
        /// <returns></returns>
        public float Filter(float newInput)
        {
            int n;
            if (Inputs != null)
            {
                // Shifts history one step so the newest input is always last.
                for (n = 0; n < Inputs.Length - 1; n++)
                {
                    Inputs[n] = Inputs[n + 1];
                }
                Inputs[Inputs.Length - 1] = newInput;
            }
            float output = 0;
            // The filter is applied only when both histories match their weight arrays in length;
            // otherwise the output is 0.
            if (Inputs != null && Outputs != null && InputCoefficients != null && OutputCoefficients != null && Inputs.Length == InputCoefficients.Length && Outputs.Length == OutputCoefficients.Length)
            {
                // Applying filter to inputs
                for (n = 0; n < Inputs.Length; n++)
                {
                    // Weight n multiplies the input n steps back: y = sum(b[n]x[t-n]) -
                    // sum(a[n]y[t-1-n]).
                    output += Inputs[Inputs.Length - 1 - n] * InputCoefficients[n];
                }
                // Applying filter to outputs
                for (n = 0; n < Outputs.Length; n++)
                {
                    output -= Outputs[Outputs.Length - 1 - n] * OutputCoefficients[n];
                }
                // Returning output in range (0,1) and multiplied by current multiplier.
                output = Math.Min(Math.Max(output * _multiplier, 0f), 1f);
            }
            try
            {
                if (Outputs != null)
                {
                    for (n = 0; n < Outputs.Length - 1; n++)
                    {
                        Outputs[n] = Outputs[n + 1];
                    }
                    // The clamped value is stored, so the feedback terms only ever see values in
                    // 0..1.
                    Outputs[Outputs.Length - 1] = output;
                }
                return output;

            }
            catch (Exception e)
            {
                Logger.Log.AddEntry("Filter error: " + e.Message);
            }

            return 0;
        }

        /// <summary>
        /// Tells whether the fed-back outputs die away: every root of
        /// z^N + m·a[0]·z^(N−1) + … + m·a[N−1] lies strictly inside the unit circle, found by the
        /// Schur–Cohn step-down test. All-zero output coefficients are stable.
        /// </summary>
        public bool isStable()
        {
            double[] a = _outputCoefficients.Select(c => (double)c * _multiplier).ToArray();
            for (int i = a.Length; i > 0; i--)
            {
                double k = a[i - 1];
                if (Math.Abs(k) >= 1)
                {
                    return false;
                }
                double[] lower = new double[i - 1];
                for (int j = 0; j < i - 1; j++)
                {
                    lower[j] = (a[j] - k * a[i - 2 - j]) / (1 - k * k);
                }
                a = lower;
            }
            return true;
        }
    }
}
