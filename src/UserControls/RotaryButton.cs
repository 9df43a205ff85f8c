/*
 * Draws a rotary knob whose value runs from 0 to MaxValue and maps linearly to a dial angle from
 * 45 to 315 degrees. A left press on the control, its label or the middle picture box starts a
 * drag. Each mouse move then sets the value from the vertical distance to the press point,
 * recomputes the angle, raises Changed and updates the percentage label. The Paint handler renders
 * the dial into a bitmap eight times the client size and scales it down, while Draw rotates the
 * middle picture box's image when that box is visible. A double-click restores the value last
 * assigned through Value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Collections.Generic;
using UserControls.Properties;
using System.Windows;

namespace UserControls
{
    public class RotaryButton : UserControl
    {
        /// <summary>
        /// Win32 message that switches a window's redrawing off or on; SuspendDrawing and
        /// ResumeDrawing send it.
        /// </summary>
        private const int WM_SETREDRAW = 11;

        // MAX and MIN values for the rotary part
        public static int MaxValue = 1000;
        /// <summary>
        /// True between a left press and its release; CalculateAndDraw changes nothing while it is
        /// false.
        /// </summary>
        private bool _dragging;

        // current angle
        private double _angle = 0;
        // min value
        private int _minValue = 0;
        // midle of the control
        private Point _origin;
        // original value when "c" is pressed
        private int _originalValue = 0;

        /// <summary>
        /// current value of the control
        /// </summary>
        private int _value = 500;
        /// <summary>
        /// Value the knob returns to on double-click; only the Value setter changes it.
        /// </summary>
        private int _setValue = 500;

        /// <summary>
        /// Setting Value also makes it the double-click reset value, recomputes the angle,
        /// refreshes the label and middle image, and queues a repaint of the dial. The setter does
        /// not clamp; only dragging keeps the value within 0..MaxValue.
        /// </summary>
        public int Value { get { return _value; } set { this._value = value; this._setValue = value; this.CalculateAngle(); this.Draw(); this.Invalidate(); } }

        /// <summary>
        /// Win32 call used only to send WM_SETREDRAW.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        /// <summary>
        /// Reports the value after each drag move and after a double-click reset.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, int value);
        public event ChangedEventHandler Changed;

        /// <summary>
        /// Label mouse events are forwarded so a drag that starts or moves over the centered label
        /// still turns the knob. Both picture boxes start hidden, so the dial drawn by the Paint
        /// handler is what shows.
        /// </summary>
        public RotaryButton()
        {
            InitializeComponent();

            Resize += new EventHandler(this.RotaryButton_Resize);

            this.label1.MouseDown += new MouseEventHandler(this.label1_MouseDown);
            this.label1.MouseMove += new MouseEventHandler(this.label1_MouseMove);
            this.label1.MouseUp += new MouseEventHandler(this.label1_MouseUp);

            this.EnabledChanged += new EventHandler(this.RotaryButton_EnabledChanged);
            this.pictureBox1.Visible = false;
            this.pictureBox2.Visible = false;

            this.DoubleBuffered = true;
        }

        /// <summary>
        /// The middle picture box is visible only while the control is enabled, which also decides
        /// whether Draw rotates its image.
        /// </summary>
        private void RotaryButton_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                this.pictureBox2.Visible = true;
            }
            else
            {
                this.pictureBox2.Visible = false;
            }
            this.Draw();
        }

        /// <summary>
        /// The forwarded event carries label coordinates, which does not matter because the
        /// handlers read Control.MousePosition rather than the event's location.
        /// </summary>
        private void label1_MouseUp(object sender, MouseEventArgs e)
        {
            this.RotaryButton_MouseUp(sender, e);
        }

        private void label1_MouseMove(object sender, MouseEventArgs e)
        {
            this.RotaryButton_MouseMove(sender, e);
        }

        private void label1_MouseDown(object sender, MouseEventArgs e)
        {
            this.RotaryButton_MouseDown(sender, e);
        }

        /// <summary>
        /// Keeps both picture boxes at the control size and recenters the label. The label hides
        /// once Height squared drops below 1000, that is at a height of 31 pixels or less (31² =
        /// 961, 32² = 1024).
        /// </summary>
        private void RotaryButton_Resize(object sender, EventArgs e)
        {
            this.pictureBox1.Size = this.Size;
            this.pictureBox2.Size = this.Size;
            this.label1.Location = new Point(this.pictureBox2.Width / 2 - this.label1.Width / 2, (this.pictureBox2.Height / 2) - (this.label1.Height / 2));

            if (this.pictureBox2.Height * this.pictureBox2.Height < 1000)
            {
                this.label1.Visible = false;
            }
            else
            {
                this.label1.Visible = true;
            }
        }

        /// <summary>
        /// pictureBox2 becomes a child of pictureBox1 so its transparent background shows the dial
        /// image beneath. The label shows a whole percentage by integer division: 500 gives 50, 999
        /// gives 99.
        /// </summary>
        private void RotaryButton_Load(object sender, EventArgs e)
        {
            // initialize background images
            this.BackColor = Color.Transparent;
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox2.Parent = this.pictureBox1;
            this.pictureBox2.BackColor = Color.Transparent;
            this.label1.BackColor = Color.Transparent;
            this.label1.Text = (100 * this._value / MaxValue).ToString();
            this.label1.Location = new Point(this.pictureBox2.Width / 2 - this.label1.Width / 2, (this.pictureBox2.Height / 2) - (this.label1.Height / 2));

        }

        /// <summary>
        /// Converts the pointer's direction from the middle of pictureBox2 into an angle that grows
        /// clockwise from straight down, through left (90), up (180) and right (270). It then maps
        /// 45..315 linearly onto 0..MaxValue and clamps outside that arc. With the pointer straight
        /// above the center the angle is 180 and the value is (180 - 45) × 1000 / 270 = 500.
        /// </summary>
        private void Calculate()
        {
            this._angle = this.angleBetweenPoints(new Point(this.pictureBox2.Width / 2, this.pictureBox2.Height / 2), this.pictureBox2.PointToClient(Control.MousePosition)) + 180;

            if (this._angle >= 45 && this._angle <= 315)
            {
                this._value = (int)(MaxValue * (this._angle - 45) / 270);
            }
            else if (this._angle <= 45)
            {
                this._angle = 45;
                this._value = this._minValue;
            }
            else if (this._angle > 315)
            {
                this._angle = 315;
                this._value = MaxValue;
            }

        }

        /// <summary>
        /// Inverse of the value mapping: 0 gives 45°, 500 gives 180°, 1000 gives 315°.
        /// </summary>
        private void CalculateAngle()
        {
            this._angle = 45 + (this._value * 270.0 / MaxValue);
        }

        /// <summary>
        /// Vertical drag: each pixel the pointer moves above the press point adds 5 to the value
        /// held at the press, clamped to 0..MaxValue. From 500, moving 20 pixels up gives 600;
        /// moving 120 up would give 1100, which clamps to 1000.
        /// </summary>
        private void UpDownControl()
        {
            Point mousePos = this.pictureBox2.PointToClient(Control.MousePosition);
            int deltaY = this._origin.Y - mousePos.Y;
            this._value = Math.Min(Math.Max(this._originalValue + (deltaY * 5), this._minValue), MaxValue);
        }

        /// <summary>
        /// Refreshes the label. Then, only while pictureBox2 is visible, it rebuilds that box's
        /// image from a fresh copy of the middle resource rotated by angle - 180 about its center,
        /// so the middle value (180°) leaves it unturned. Redrawing of the box is switched off
        /// during the swap and switched back on with a refresh.
        /// </summary>
        private void Draw()
        {
            Image img = new Bitmap(Resources.Rotational_Button_Middle);
            this.label1.Text = (100 * this._value / MaxValue).ToString();
            this.label1.Location = new Point(this.pictureBox2.Width / 2 - this.label1.Width / 2, (this.pictureBox2.Height / 2) - (this.label1.Height / 2));
            if (pictureBox2.Visible == true)
            {
                RotaryButton.SuspendDrawing(this.pictureBox2);
                using (Graphics gr = Graphics.FromImage(img))
                {
                    gr.TranslateTransform((float)this.pictureBox2.Image.Width / 2, (float)this.pictureBox2.Image.Height / 2);
                    gr.RotateTransform((float)this._angle - 180);
                    gr.TranslateTransform(-(float)this.pictureBox2.Image.Width / 2, -(float)this.pictureBox2.Image.Height / 2);
                    gr.DrawImage(img, new Point(0, 0));
                }
                this.pictureBox2.Image = img;
                RotaryButton.ResumeDrawing(this.pictureBox2);
            }
        }

        /// <summary>
        /// Runs on every mouse move but acts only during a drag. It does not repaint; callers
        /// invalidate the control so Paint shows the new angle. Changed fires on each move, even
        /// when the clamped value stays the same.
        /// </summary>
        private void CalculateAndDraw()
        {
            if (this._dragging)
            {
                this.UpDownControl();
                this.CalculateAngle();
                if (this.Changed != null)
                {
                    this.Changed(this, this.Value);
                }
                this.SetText((100 * this._value / MaxValue).ToString());
            }
        }

        /// <summary>
        /// mouse down for the lower pictureBox
        /// </summary>
        private void pictureBox2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // set true the clicking flag
                this._dragging = true;
                // The press point and the value at the press are the baseline for UpDownControl's
                // vertical delta.
                this._origin = this.pictureBox2.PointToClient(Control.MousePosition);
                this._originalValue = this._value;
            }
        }

        /// <summary>
        /// mouse move for the lower pictureBox
        /// </summary>
        private void pictureBox2_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves over the middle box update the value and label but do not invalidate the
            // control.
            this.CalculateAndDraw();
        }

        /// <summary>
        /// mouse up for the lower pictureBox
        /// </summary>
        private void pictureBox2_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // disable clicking flag
                this._dragging = false;
            }
        }

        /// <summary>
        /// Restores the last value set through Value and refreshes the label and middle image; the
        /// control, the dial box and the label also route their DoubleClick here.
        /// </summary>
        private void pictureBox2_DoubleClick(object sender, EventArgs e)
        {
            this._value = this._setValue;
            this.CalculateAngle();
            if (this.Changed != null)
            {
                this.Changed(this, this.Value);
            }
            this.Draw();
        }
        /// <summary>
        /// Turns the vector from a to b a quarter turn, truncating each component to an int, then
        /// measures its angle against the x axis. Because the x-axis term is 0, the result is the
        /// turned vector's angle in degrees, from -180 to 180.
        /// </summary>
        private double angleBetweenPoints(Point a, Point b)
        {
            Point vectorFrom0 = new Point(b.X - a.X, b.Y - a.Y);
            vectorFrom0 = new Point((int)((vectorFrom0.X * Math.Cos(Math.PI / 2)) - (vectorFrom0.Y * Math.Sin(Math.PI / 2))), (int)((vectorFrom0.X * Math.Sin(Math.PI / 2)) + (vectorFrom0.Y * Math.Cos(Math.PI / 2))));
            Point xAxisVectorPositive = new Point(1, 0);


            double angle = Math.Atan2(vectorFrom0.Y, vectorFrom0.X) - Math.Atan2(xAxisVectorPositive.Y, xAxisVectorPositive.X);
            return 360.0 * angle / (2 * Math.PI);
        }

        /// <summary>
        /// Recenters the label on the client area after its text, and with AutoSize its width,
        /// changes.
        /// </summary>
        public void SetText(string txt)
        {
            this.label1.Text = txt;
            this.label1.Location = new Point(this.ClientRectangle.Width / 2 - this.label1.Width / 2, (this.ClientRectangle.Height / 2) - (this.label1.Height / 2));
        }

        /// <summary>
        /// Stops the control's window from repainting until ResumeDrawing is called for it, so the
        /// two calls must be paired.
        /// </summary>
        public static void SuspendDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        /// <summary>
        /// Turns redrawing back on and repaints at once, so changes made while it was off appear.
        /// </summary>
        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
            parent.Refresh();
        }

        /// <summary>
        /// Renders at eight times the client size and lets bicubic scaling shrink the result, which
        /// smooths the dial's edges; the large bitmap is disposed after each paint.
        /// </summary>
        private void RotaryButton_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            using (Bitmap b = this.DrawBitmap())
            {
                e.Graphics.DrawImage(b, new RectangleF(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height));
            }
        }

        /// <summary>
        /// This implementation is ultimately derive from https://www.codeproject.com/Articles/2233/A-Simple-Yet-Powerful-Rotator-Control-for-Windows
        /// and modified to work with .NET
        /// </summary>
        /// <returns></returns>
        private Bitmap DrawBitmap()
        {
            // A 159×160 client gives a 1272×1280 bitmap.
            var b = new Bitmap(this.ClientRectangle.Width * 8, this.ClientRectangle.Height * 8);
            using (Graphics g = Graphics.FromImage(b)) // FromImage means the graphics object will draw pixels to the bitmap passed in here- not to the screen.
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                // The track pie starts at 135°, which is lower left because GDI+ measures
                // clockwise from the right, and sweeps 270° to lower right. The blue pie sweeps
                // angle - 45, so value 0 draws none, 500 ends straight up at 270° and 1000 fills
                // the whole track.
                int d = b.Width - 6; // diameter; -6 to prevent the bottom-right edge of the badge from getting cut off.
                int d2 = b.Height - 6; // [from "Jump to Changed Value" example] diameter; for vertical sliders
                // draw the shape of the dial (background; edge is always in same place)
                g.FillPie(Brushes.DimGray, new Rectangle(0, 0, d, d2), 135, 270);
                // draw a line that points to the value
                g.FillPie(Brushes.Blue, new Rectangle(0, 0, d, d2), 135, (int)this._angle - 45);

                // draw a center bulge to give the appearance of pressure
                float ceHeight = (float)((0.08) * d); // center ellipse height
                float cr = 0.28f * d; // center circle radius
                float cx = d / 2; // center x
                float cy = 0; // center y
                float cx2 = d / 2; // center of dial x
                float cy2 = d2; // center of dial y
                // Knob face: an ellipse at 80 % of the dial, dark at the bottom and light at the
                // top, then a center circle of radius 0.28 d with the gradient reversed.
                using (var topHalfGradient = new LinearGradientBrush(new System.Drawing.PointF(cx2, cy2), new System.Drawing.PointF(cx, cy), Color.FromArgb(70, 70, 70), Color.FromArgb(250, 250, 250)))
                {
                    g.FillEllipse(topHalfGradient, new RectangleF((float)((0.1) * d), (float)((0.1) * d2), (float)((0.8) * d), (float)((0.8) * d2)));
                }
                using (var middleGradient = new LinearGradientBrush(new System.Drawing.PointF(cx, cy), new System.Drawing.PointF(cx2, cy2), Color.FromArgb(70, 70, 70), Color.FromArgb(250, 250, 250)))
                {
                    g.FillEllipse(middleGradient, new RectangleF(d / 2 - cr, d2 / 2 - cr, 2 * cr, 2 * cr));
                }
                // Places the indicator dot on the edge of the center circle at angle + 90 in GDI+
                // terms, offset by half its size so it is centered there. At 180° this is 270°,
                // straight above the center, matching where the blue pie ends.
                cx = (float)((d / 2f) + (cr * Math.Cos(2 * Math.PI * (this._angle + 90) / 360)) - (ceHeight / 2));
                cy = (float)((d2 / 2f) + (cr * Math.Sin(2 * Math.PI * (this._angle + 90) / 360)) - (ceHeight / 2));
                g.FillEllipse(Brushes.Blue, cx, cy, ceHeight, ceHeight);
            }
            return b;
        }

        /// <summary>
        /// Fills a circle shaded by a path gradient through 360 boundary points one degree apart at
        /// the given radius, each colored by ColorFromAngle and blending to gray at the center. The
        /// ellipse filled is only radius across, so it covers the inner half of the brush's circle.
        /// </summary>
        private void DrawArc(Graphics g, PointF center, double radius, double angle)
        {
            List<PointF> points = new List<PointF>();
            double numPoints = 360;
            for (int i = 0; i < numPoints; i++)
            {
                points.Add(this.DistanceFromCenter(center, radius, 360 * i / numPoints));
            }
            PathGradientBrush brush = new PathGradientBrush(points.ToArray());

            List<Color> colors = new List<Color>();
            for (int i = 0; i < numPoints; i++)
            {
                colors.Add(this.ColorFromAngle(360 * i / numPoints, angle));
            }
            brush.SurroundColors = colors.ToArray();
            brush.CenterColor = Color.Gray;
            g.FillEllipse(brush, new RectangleF((float)(center.X - (radius / 2.0)), (float)(center.Y - (radius / 2.0)), (float)radius, (float)radius));
        }

        /// <summary>
        /// Point at the given angle in degrees on a circle of the given radius, with y growing
        /// downward as on screen.
        /// </summary>
        private PointF DistanceFromCenter(PointF center, double radius, double angle)
        {
            double rad = angle * Math.PI / 180.0f;
            return new PointF((float)(center.X + radius * Math.Cos(rad)), (float)(center.Y + radius * Math.Sin(rad)));
        }

        /// <summary>
        /// Brightness swings between 70 and 230 with cos(4·angle − rotationAngle/14), giving four
        /// light and four dark lobes around the circle that shift as rotationAngle changes; alpha
        /// is 50. At angle 0 and rotation 0: 70 + 160 × (1 + 1) / 2 = 230.
        /// </summary>
        private Color ColorFromAngle(double angle, double rotationAngle)
        {
            double rad = angle * Math.PI / 180.0;
            int value = (int)(70 + 160 * (Math.Cos((rotationAngle / -14) + rad * 4) + 1) / 2);
            return Color.FromArgb(50, value, value, value);
        }

        /// <summary>
        /// Same reset as the picture-box double-click, but repaints the dial by invalidating rather
        /// than calling Draw.
        /// </summary>
        private void RotaryButton_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this._value = this._setValue;
            this.CalculateAngle();
            if (this.Changed != null)
            {
                this.Changed(this, this.Value);
            }
            this.Invalidate();
        }

        /// <summary>
        /// Same drag baseline as the middle box's press handler.
        /// </summary>
        private void RotaryButton_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // set true the clicking flag
                this._dragging = true;
                this._origin = this.pictureBox2.PointToClient(Control.MousePosition);
                this._originalValue = this._value;
            }
        }

        /// <summary>
        /// Invalidate followed by Update repaints the dial synchronously rather than waiting for a
        /// later paint message.
        /// </summary>
        private void RotaryButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // disable clicking flag
                this._dragging = false;
                this.CalculateAndDraw();
                this.Invalidate();
                this.Update();
            }
        }

        /// <summary>
        /// Repaints synchronously on every move so the dial follows the drag; outside a drag the
        /// value is unchanged and the repaint draws the same dial.
        /// </summary>
        private void RotaryButton_MouseMove(object sender, MouseEventArgs e)
        {
            this.CalculateAndDraw();
            this.Invalidate();
            this.Update();
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label1;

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
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = Resources.Rotational_Button_Middle;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(159, 160);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.DoubleClick += new System.EventHandler(this.pictureBox2_DoubleClick);
            this.pictureBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseDown);
            this.pictureBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseMove);
            this.pictureBox2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox2_MouseUp);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Resources.Rotational_Button_Dial;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(159, 160);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox2_DoubleClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(60, 75);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "label1";
            this.label1.DoubleClick += new System.EventHandler(this.pictureBox2_DoubleClick);
            // 
            // RotaryButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Name = "RotaryButton";
            this.Size = new System.Drawing.Size(159, 160);
            this.Load += new System.EventHandler(this.RotaryButton_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RotaryButton_Paint);
            this.DoubleClick += new System.EventHandler(this.pictureBox2_DoubleClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.RotaryButton_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RotaryButton_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RotaryButton_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.RotaryButton_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
