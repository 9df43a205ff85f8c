using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// A small button that draws a close mark; its owner listens to MouseClick.
    /// </summary>
    public partial class CloseButton : UserControl
    {
        public CloseButton()
        {
            this.InitializeComponent();
        }

        private void CloseButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Pen pen = new Pen(this.ForeColor, 2))
            {
                e.Graphics.DrawLine(pen, 3, 3, this.Width - 4, this.Height - 4);
                e.Graphics.DrawLine(pen, this.Width - 4, 3, 3, this.Height - 4);
            }
        }
    }
}
