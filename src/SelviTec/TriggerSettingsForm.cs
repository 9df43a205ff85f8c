using System.Windows.Forms;
using DuckerLibrary;

namespace SelviTec
{
    /// <summary>
    /// Rotary knobs for a trigger's duck curve; each knob's 0..1000 is 0..1 of its value and is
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
            this.duckPercentKnob.Value = (int)(this.function.DuckPercent * 1000);
            this.attackKnob.Value = (int)(this.function.AttackLength * 1000);
            this.sustainKnob.Value = (int)(this.function.SustainLength * 1000);
            this.releaseKnob.Value = (int)(this.function.ReleaseLength * 1000);
        }

        private void duckPercentKnob_Changed(object sender, int value)
        {
            this.function.DuckPercent = value / 1000f;
        }

        private void attackKnob_Changed(object sender, int value)
        {
            this.function.AttackLength = value / 1000f;
        }

        private void sustainKnob_Changed(object sender, int value)
        {
            this.function.SustainLength = value / 1000f;
        }

        private void releaseKnob_Changed(object sender, int value)
        {
            this.function.ReleaseLength = value / 1000f;
        }
    }
}
