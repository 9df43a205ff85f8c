using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A TrackBar that shows no focus cue.
    /// </summary>
    public class NoFocusTrackBar : TrackBar
    {
        protected override bool ShowFocusCues
        {
            get { return false; }
        }
    }
}
