using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A small button that draws a cog wheel; its owner listens to MouseClick.
    /// </summary>
    public partial class CogWheelButton : UserControl
    {
        public CogWheelButton()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Eight teeth around a wheel with a hole in its middle.
        /// </summary>
        private void CogWheelButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            float cx = this.Width / 2f, cy = this.Height / 2f, r = Math.Min(cx, cy);
            using (Pen tooth = new Pen(this.ForeColor, r / 3))
            using (Brush wheel = new SolidBrush(this.ForeColor))
            using (Brush hole = new SolidBrush(this.BackColor == Color.Transparent ? SystemColors.Control : this.BackColor))
            {
                for (int n = 0; n < 8; n++)
                {
                    double angle = n * Math.PI / 4;
                    e.Graphics.DrawLine(tooth, cx, cy, cx + (float)Math.Cos(angle) * (r - 1), cy + (float)Math.Sin(angle) * (r - 1));
                }
                e.Graphics.FillEllipse(wheel, cx - r * 0.7f, cy - r * 0.7f, r * 1.4f, r * 1.4f);
                e.Graphics.FillEllipse(hole, cx - r * 0.3f, cy - r * 0.3f, r * 0.6f, r * 0.6f);
            }
        }
    }
}
