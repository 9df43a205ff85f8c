using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A small button showing on (a filled green light) or off (an empty ring). A click flips
    /// IsOn before the MouseClick handlers run, so they read the new state.
    /// </summary>
    public partial class OnOffButton : UserControl
    {
        private bool isOn = true;

        public OnOffButton()
        {
            this.InitializeComponent();
        }

        public bool IsOn
        {
            get { return this.isOn; }
            set
            {
                this.isOn = value;
                this.Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            this.IsOn = !this.IsOn;
            base.OnMouseClick(e);
        }

        private void OnOffButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle light = new Rectangle(2, 2, this.Width - 5, this.Height - 5);
            if (this.isOn)
            {
                e.Graphics.FillEllipse(Brushes.LimeGreen, light);
            }
            e.Graphics.DrawEllipse(Pens.DimGray, light);
        }
    }
}
