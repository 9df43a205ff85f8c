using System.Windows.Forms;
using DuckerLibrary;
using UserControls;

namespace SelviTec
{
    /// <summary>
    /// Rotary knobs for a trigger's duck curve; each knob's 0..MaxValue is 0..1 of its value and is
    /// written to the curve as the knob turns.
    /// </summary>
    public partial class TriggerSettingsForm : Form
    {
        private DuckFunction function;

        /// <summary>
        /// The source is a trigger row's Source: a DuckerASC or the Microphone.
        /// </summary>
        public TriggerSettingsForm(object source)
        {
            InitializeComponent();
            this.function = source is DuckerASC session ? session.Function : ((Microphone)source).Function;
            this.Text = source + " duck curve";
            this.duckPercentKnob.Value = (int)(this.function.DuckPercent * RotaryButton.MaxValue);
            this.attackKnob.Value = (int)(this.function.AttackLength * RotaryButton.MaxValue);
            this.sustainKnob.Value = (int)(this.function.SustainLength * RotaryButton.MaxValue);
            this.releaseKnob.Value = (int)(this.function.ReleaseLength * RotaryButton.MaxValue);
        }

        private void duckPercentKnob_Changed(object sender, int value)
        {
            this.function.DuckPercent = (float)value / RotaryButton.MaxValue;
        }

        private void attackKnob_Changed(object sender, int value)
        {
            this.function.AttackLength = (float)value / RotaryButton.MaxValue;
        }

        private void sustainKnob_Changed(object sender, int value)
        {
            this.function.SustainLength = (float)value / RotaryButton.MaxValue;
        }

        private void releaseKnob_Changed(object sender, int value)
        {
            this.function.ReleaseLength = (float)value / RotaryButton.MaxValue;
        }
    }
}
