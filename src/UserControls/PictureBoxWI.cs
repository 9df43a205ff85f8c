using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace UserControls
{
    /// <summary>
    /// This class overrides .Net's InterpolationMode which is set to Default when it comes to resizing PictureBox, which blurs images.
    /// In order to maintain high quality resizing and scaling, Use this class instead of Picturebox for your project.
    /// Source: http://stackoverflow.com/questions/18657519/resize-picturebox-will-also-scale-image/18663948#18663948
    /// </summary>
    public class PictureBoxWI : PictureBox
    {
        /// <summary>
        /// Set on the paint Graphics before the base paints, so a stretched or zoomed image is
        /// scaled with this mode.
        /// </summary>
        public InterpolationMode InterpolationMode { get; set; }
        protected override void OnPaint(PaintEventArgs paintEventArgs)
        {
            paintEventArgs.Graphics.InterpolationMode = InterpolationMode;
            base.OnPaint(paintEventArgs);
        }
        
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
