/*
 * Renders a horizontal level meter into an off-screen bitmap that a stretched picture box
 * displays. A caller passes a level from 0 to 1 to Draw each time it changes. Draw clears the
 * bitmap and fills the level in the chosen style. It then overlays the draggable lower and upper
 * limit markers, a slowly falling peak marker and an optional threshold line, and hands the bitmap
 * to the picture box. Mouse handlers on the picture box move Min and Max, keep Min no greater than
 * Max and raise Changed, but the markers only move on the next Draw call; the bitmap, its Graphics
 * and the gradients follow the control size through the Resize handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace UserControls
{
    public class PeakBar : UserControl
    {
        #region Fields and Properties
        /// <summary>
        /// Held as an int so Draw can switch on the raw number; Type casts to and from BarType.
        /// </summary>
        private int type;
        public BarType Type { get { return (BarType)type; } set { type = (int)value; } }
        /// <summary>
        /// The fill styles by name: Normal the bands (0), NormalTarget the solid fill (2),
        /// Threshold the blended gradient (3).
        /// </summary>
        public enum BarType { Normal = 0, NormalTarget = 2, Threshold = 3 }
        /// <summary>
        /// Peak marker position as a fraction of the width; it jumps up with rising levels and
        /// falls back gradually.
        /// </summary>
        private float _maxVal;

        /// <summary>
        /// Off-screen image that Draw paints into; it must match the control size in pixels, since
        /// every x in Draw is a fraction multiplied by Width.
        /// </summary>
        private Bitmap bitmap;
        /// <summary>
        /// Pixel x of the current level, value * Width, shared by all the fill cases in Draw.
        /// </summary>
        private int lim;
        /// <summary>
        /// Scratch rectangle reused for every fill in Draw.
        /// </summary>
        private Rectangle rect;
        /// <summary>
        /// Graphics bound to bitmap; it has to be rebuilt whenever bitmap is replaced.
        /// </summary>
        private Graphics g;

        /// <summary>
        /// Created once in the constructor and released in the Disposed handler.
        /// </summary>
        private Brush volumeBrush, back, limitBrush, limitMouseOverBrush, maxValBrush, thresholdBrush;
        /// <summary>
        /// Both are laid out over the control width, so they are rebuilt on every non-empty resize.
        /// </summary>
        private LinearGradientBrush _gradientBrush, _tripleGradientBrush;

        private Color _startColor = Color.Green;
        private Color _endColor = Color.Red;
        private Color _backColor = Color.LightGray;
        private Color _maxValColor = Color.Blue;
        private Color _thresholdColor = Color.DarkViolet;
        private Color _limitColor = Color.Black;
        private Color _limitMouseOverColor = Color.DarkGray;

        /// <summary>
        /// A negative Min keeps the lower marker hidden, since Draw shows each marker only while
        /// its limit is in range and Min &lt;= Max.
        /// </summary>
        private float _limMin = -1;
        private float _limMax = -1;

        /// <summary>
        /// Hover flags set by MouseMove; they only switch the triangle brush, and only on the next
        /// Draw.
        /// </summary>
        private bool mouseoverMin = false;
        private bool mouseoverMax = false;
        /// <summary>
        /// Set by a left press near a marker and cleared on release; while one is set, MouseMove
        /// moves that limit.
        /// </summary>
        private bool draggingMin = false;
        private bool draggingMax = false;

        /// <summary>
        /// Per-frame drop of the peak marker; it grows by _reductionOriginal each frame the level
        /// stays below, so the fall speeds up. After 10 such frames the peak has dropped 0.0001 ×
        /// (1 + 2 + … + 10) = 0.0055.
        /// </summary>
        private float _reduction = 0.0001f;
        private float _reductionOriginal = 0.0001f;

        public delegate void ChangedEventHandler(object sender);
        /// <summary>
        /// Raised from MouseMove on every move while a limit is dragged, after Min and Max have
        /// been updated.
        /// </summary>
        public event ChangedEventHandler Changed;
        #endregion
        /// <summary>
        /// InitializeComponent runs first because it creates pictureBox1, which the lines below
        /// size. The bitmap is made at the control size so the stretching picture box shows it
        /// pixel for pixel.
        /// </summary>
        public PeakBar()
        {
            this.InitializeComponent();

            // Hooks the release of the GDI objects created below.
            this.Disposed += new System.EventHandler(this.PeakBar_Disposed);
            // Private Object Definitions
            this.volumeBrush = new SolidBrush(Color.FromArgb(0, 120, 215));
            this.back = new SolidBrush(_backColor);
            this.limitBrush = new SolidBrush(_limitColor);
            this.limitMouseOverBrush = new SolidBrush(_limitMouseOverColor);
            this.maxValBrush = new SolidBrush(_maxValColor);
            this.thresholdBrush = new SolidBrush(_thresholdColor);

            // Public Object Definitions
            this.pictureBox1.Width = this.Width;
            this.pictureBox1.Height = this.Height;
            this.bitmap = new Bitmap(this.Width, this.Height);
            this.g = Graphics.FromImage(this.bitmap);
            this.g.SmoothingMode = SmoothingMode.AntiAlias;

            // Linear Gradient Brush Definitions
            ResetGradientBrushes();

            this._limitColor = Color.Black;

            // avoid flickering
            this.DoubleBuffered = true;
        }
        /// <summary>
        /// Both brushes span the whole control width rather than only the filled part, so each
        /// color belongs to a position and a short bar shows only the start of the gradient. The
        /// two-color gradient runs from x -1 to Width + 1, putting its end colors just outside the
        /// control. The blend holds green to 50 %, ramps to yellow by 80 %, holds yellow to 90 %
        /// and ramps to red at 100 %; a level of 0.85 shows green, the ramp and solid yellow.
        /// </summary>
        private void ResetGradientBrushes()
        {
            this._gradientBrush = new LinearGradientBrush(new Point(-1, 0), new Point(this.Width + 1, 0), this._startColor, this._endColor);

            this._tripleGradientBrush = new LinearGradientBrush(this.ClientRectangle, Color.Black, Color.Black, 0f, false);
            ColorBlend cblend = new ColorBlend();
            cblend.Positions = new[] { 0.0f, 0.50f, 0.80f, .90f, 1.0f };
            cblend.Colors = new[] { Color.Green, Color.Green, Color.Yellow, Color.Yellow, Color.Red };
            _tripleGradientBrush.InterpolationColors = cblend;
        }
        #region Member Variable Deletions
        /// <summary>
        /// Releases the picture box, bitmap, brushes and Graphics, each created in the constructor
        /// or the Resize handler.
        /// </summary>
        private void PeakBar_Disposed(object sender, EventArgs e)
        {
            this.pictureBox1.Dispose();

            this.bitmap.Dispose();

            this.volumeBrush.Dispose();
            this.back.Dispose();
            this.limitBrush.Dispose();
            this.limitMouseOverBrush.Dispose();
            this.maxValBrush.Dispose();
            this.thresholdBrush.Dispose();

            this._gradientBrush.Dispose();
            this._tripleGradientBrush.Dispose();

            this.g.Dispose();
        }
        #endregion
        #region Properties
        /// <summary>
        /// Lower limit as a fraction of the width. The setter neither clamps nor orders it; Draw
        /// shows the marker only when 0 &lt;= Min &lt;= Max, and dragging keeps it within 0..1.
        /// </summary>
        public float Min
        {
            get { return this._limMin; }
            set { this._limMin = value; }
        }
        /// <summary>
        /// Upper limit as a fraction of the width; Draw shows it only when Min &lt;= Max &lt;= 1.
        /// </summary>
        public float Max
        {
            get { return this._limMax; }
            set { this._limMax = value; }
        }
        #endregion


        #region Public Interface
        /// <summary>
        /// Rebuilds the whole meter on each call, so limit, hover and size changes appear only once
        /// it is called again. With Width 347, a value of 0.5 gives lim 173. Order matters because
        /// each layer paints over the one before: level fill, then the blanked areas outside the
        /// limits with their markers, then the peak, then the threshold. A threshold of -1 or below
        /// skips the threshold line.
        /// </summary>
        public void Draw(float value, float threshold = -1)
        {
            this.g.Clear(this._backColor);

            this.lim = (int)(value * this.Width);
            switch (this.type)
            {
                // Paints the three bands across the full width, each starting where the earlier
                // one is then overpainted, and covers everything from lim rightward with the
                // background. With Width 347, green starts at -1, yellow at 173 and red at 260; a
                // level of 0.6 gives lim 208 and leaves green and part of yellow showing.
                case 0: // bar type
                    // green
                    this.rect.X = -1;
                    this.rect.Y = -1;
                    this.rect.Width = (int)(.50f * this.Width);
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(Brushes.Green, this.rect);

                    // yellow
                    this.rect.X = (int)(.50f * this.Width);
                    this.rect.Y = -1;
                    this.rect.Width = (int)(.75f * this.Width);
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(Brushes.Yellow, this.rect);

                    // red
                    this.rect.X = (int)(.75f * this.Width);
                    this.rect.Y = -1;
                    this.rect.Width = this.Width;
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(Brushes.Red, this.rect);

                    this.rect.X = this.lim;
                    this.rect.Y = -1;
                    this.rect.Width = this.Width;
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(this.back, this.rect);
                    break;
                // Fills from the left edge to lim with the two-color gradient.
                case 1: // shade type
                    this.rect.X = -1;
                    this.rect.Y = -1;
                    this.rect.Width = this.lim + 1;
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(this._gradientBrush, this.rect);
                    break;
                // Solid fill in the volume color up to the level.
                case 2: // filled in type  
                    this.rect.X = -1;
                    this.rect.Y = -1;
                    this.rect.Width = this.lim - 1;
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(this.volumeBrush, this.rect);
                    break;
                // Same extent as the shade case, painted with the green, yellow, red blend.
                case 3: // triple gradient type
                    this.rect.X = -1;
                    this.rect.Y = -1;
                    this.rect.Width = this.lim + 1;
                    this.rect.Height = this.Height + 1;
                    this.g.FillRectangle(this._tripleGradientBrush, this.rect);
                    break;

            }

            /* 
             *  Limit ==> Lower
             * 
             *  the _limMin is a value between 0..1 that would indicate where the lower limit line
             *  should be near and allow the user to drag it near. if _limMin is 1.0, then the line
             *  should be nearly completely at the right edge. if it is 0.0, it should be nearly at the
             *  left edge. if it were 0.5, it would be near the middle.
             *  
             */
            if (this._limMin >= 0 && this._limMin <= this._limMax)
            {
                // Blanks everything left of the lower limit, then draws a strip in the volume
                // color through the middle half of the height, so the range below Min is shown as
                // excluded.
                this.rect.X = -1;
                this.rect.Y = -1;
                this.rect.Width = (int)(this._limMin * this.Width) + 1;
                this.rect.Height = this.Height + 1;
                this.g.FillRectangle(this.back, this.rect);

                this.rect.X = -1;
                this.rect.Y = (this.Height - 1) / 4;
                this.rect.Width = (int)(this._limMin * this.Width) + 1;
                this.rect.Height = (this.Height - 1) / 2 - 1;
                this.g.FillRectangle(this.volumeBrush, this.rect);

                // Right-pointing triangle with its flat side on the limit and its tip Height/2 to
                // the right at mid-height. With Width 347, Height 20 and Min 0.3, the flat side
                // sits at x 104 and the tip at (114, 9).
                Point a = new Point((int)(_limMin * this.Width), -1);
                Point b = new Point((int)(_limMin * this.Width), this.Height - 2);
                Point c = new Point((int)(_limMin * this.Width) + this.Height / 2, (this.Height - 2) / 2);

                if (this.mouseoverMin)
                {
                    this.g.FillPolygon(this.limitMouseOverBrush, new Point[] { a, b, c }); // draw triangle
                }
                else
                {
                    this.g.FillPolygon(this.limitBrush, new Point[] { a, b, c }); // draw triangle
                }

            }

            /* 
            *  Limit ==> Upper
            * 
            *  _limMax is a value between 0..1 indicating where the upper limit line should be placed and
            *  allow the user to drag it near.
            *  
            */
            if (this._limMax <= 1 && this._limMax >= this._limMin)
            {
                // Blanks from the upper limit to the right edge, hiding any level beyond Max.
                this.rect.X = (int)(this._limMax * this.Width);
                this.rect.Y = -1;
                this.rect.Width = this.Width;
                this.rect.Height = this.Height + 1;
                this.g.FillRectangle(this.back, this.rect);

                // Mirror of the lower triangle, shifted 2 pixels left, with its tip Height/2 to
                // the left of the flat side.
                Point a = new Point((int)(this._limMax * this.Width) - 2, -1);
                Point b = new Point((int)(this._limMax * this.Width) - 2, this.Height - 2);
                Point c = new Point((int)(this._limMax * this.Width) - this.Height / 2 - 2, (this.Height - 2) / 2);

                if (this.mouseoverMax)
                {
                    this.g.FillPolygon(this.limitMouseOverBrush, new Point[] { a, b, c }); // draw triangle
                }
                else
                {
                    this.g.FillPolygon(this.limitBrush, new Point[] { a, b, c }); // draw triangle
                }
            }

            /*
             *  Max Value
             *  
             *  records how high the sound meter has reached
             * 
             */
            if (this.Type != BarType.NormalTarget)
            {
                // The peak jumps to the level whenever the level reaches the decayed peak, and the
                // fall step resets; otherwise the peak drops by the current step. NormalTarget
                // draws no peak marker and leaves this state untouched.
                if ((_maxVal - _reduction) <= value)
                {
                    _maxVal = value;
                    _reduction = _reductionOriginal;
                }
                else
                {
                    _maxVal = _maxVal - _reduction;
                    _reduction += _reductionOriginal;
                }
                // A 2-pixel marker ending at the peak's x; a peak of 1 puts it flush with the
                // right edge.
                this.rect.X = (int)(_maxVal * this.Width - 2);
                this.rect.Y = -1;
                this.rect.Width = 2;
                this.rect.Height = this.Height + 1;
                this.g.FillRectangle(this.maxValBrush, this.rect);
            }


            /*
             *  Threshold
             * 
             *  threshold value is simply drawn, just like any other volume-like thing no-limits
             *  strategy would be used.
            */
            if (threshold > -1)
            {
                // Scales by Width - 4 rather than Width, so a threshold of 1 lands at Width - 4
                // and the 2-pixel line stays inside the control.
                this.rect.X = (int)(threshold * (this.Width - 4));
                this.rect.Y = -1;
                this.rect.Width = 2;
                this.rect.Height = this.Height + 1;
                this.g.FillRectangle(this.thresholdBrush, this.rect);
            }


            this.pictureBox1.Image = this.bitmap;
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Starts a drag when the press lands within a tenth of the width of a limit, compared as
        /// fractions of Width; Min is tested first, so it wins where both are in range. With Width
        /// 347 and Min 0.3, a press at x 120 gives 0.346, which is 0.046 away, so Min is dragged. A
        /// press elsewhere starts no drag.
        /// </summary>
        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (Math.Abs(((float)e.Location.X / this.Width) - this._limMin) < .1f)
                {
                    this.draggingMin = true;
                }
                else if (Math.Abs(((float)e.Location.X / this.Width) - this._limMax) < .1f)
                {
                    this.draggingMax = true;
                }
            }
        }
        /// <summary>
        /// Any left release ends both drags.
        /// </summary>
        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.draggingMin = false;
                this.draggingMax = false;
            }
        }
        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Same tenth-of-width hit test as the press, again giving Min precedence over Max.
            if (Math.Abs(((float)e.Location.X / this.Width) - this._limMin) < .1f)
            {
                this.mouseoverMin = true;
                this.mouseoverMax = false;
            }
            else if (Math.Abs(((float)e.Location.X / this.Width) - this._limMax) < .1f)
            {
                this.mouseoverMax = true;
                this.mouseoverMin = false;
            }
            else
            {
                this.mouseoverMin = false;
                this.mouseoverMax = false;
            }

            // Moves the lower limit to the pointer, clamped to 0..1, and pushes the upper limit
            // along so Min never exceeds Max.
            if (this.draggingMin == true)
            {
                this._limMin = Math.Max(Math.Min((float)e.Location.X / this.Width, 1), 0);
                if (this._limMin > this._limMax)
                {
                    this._limMax = this._limMin;
                }
                if (this.Changed != null)
                {
                    this.Changed(this);
                }
            }

            // Mirror of the lower-limit drag: pulling Max below Min drags Min down with it.
            if (this.draggingMax == true)
            {
                this._limMax = Math.Max(Math.Min((float)e.Location.X / this.Width, 1), 0);
                if (this._limMax < this._limMin)
                {
                    this._limMin = this._limMax;
                }
                if (this.Changed != null)
                {
                    this.Changed(this);
                }
            }
        }
        private void pictureBox1_Resize(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Draw works in control pixels, so the bitmap, its Graphics and both gradients must follow
        /// the size. The bitmap is made before its Graphics. Auto-scaling can resize the bar inside
        /// InitializeComponent, before the constructor has made them. An empty size, as in a
        /// minimized window, keeps the last ones, since neither can be made for it.
        /// </summary>
        private void PeakBar_Resize(object sender, EventArgs e)
        {
            this.pictureBox1.Width = this.Width;
            this.pictureBox1.Height = this.Height;
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }
            this.g?.Dispose();
            // The picture box still holds the old bitmap, so it is detached before that bitmap is
            // disposed and replaced.
            this.pictureBox1.Image = null;
            this.bitmap?.Dispose();
            this.bitmap = new Bitmap(this.Width, this.Height);
            this.g = Graphics.FromImage(this.bitmap);
            this.g.SmoothingMode = SmoothingMode.AntiAlias;
            this._gradientBrush?.Dispose();
            this._tripleGradientBrush?.Dispose();
            this.ResetGradientBrushes();
        }
        /// <summary>
        /// Leaving the picture box clears both hover flags; the triangle colors change on the next
        /// Draw.
        /// </summary>
        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            this.mouseoverMax = false;
            this.mouseoverMin = false;
        }
        #endregion
        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(347, 150);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
            // 
            // PeakBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBox1);
            this.Name = "PeakBar";
            this.Size = new System.Drawing.Size(347, 150);
            this.Resize += new System.EventHandler(this.PeakBar_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
