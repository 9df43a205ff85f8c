/*
 * Shows one audio session as a ducking-target row: its name, its process icon, a volume bar
 * holding the session's min and max limits, a peak bar drawn against the duck threshold, and a
 * track bar that sets that threshold. The constructor flags the session as a target and subscribes
 * to its events, and the limits stay in step both ways between peakBar1 and the session. The
 * owning list calls Tick to repaint both bars and drops the row when Removed fires.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DuckerLibrary;

namespace UserControls
{
    public partial class Target : UserControl
    {
        public event RemovedEventHandler Removed;
        public delegate void RemovedEventHandler(object sender);

        /// <summary>
        /// TargetList compares this value so it does not add a second row for the same session.
        /// </summary>
        public string Identifier
        {
            get { return _asc != null ? _asc.SessionIdentifier : ""; }
        }

        DuckerASC _asc;

        public Target(DuckerASC asc)
        {
            InitializeComponent();

            peakBar1.Type = PeakBar.BarType.NormalTarget;
            peakBar2.Type = PeakBar.BarType.Threshold;

            _asc = asc;

            _asc.Target = true;

            label1.Text = _asc.Name;
            onOffButton1.IsOn = _asc.TargetOn;

            _asc.ProcessClosed += new DuckerASC.ProcessClosedEventHandler(_asc_ProcessClosed);

            // A value outside 0 to 1 makes TrackBar.Value throw, because the threshold is scaled
            // by a Maximum of 1000, so 0.25 becomes 250.
            trackBar1.Value = (int)(_asc.DuckThreshold * trackBar1.Maximum);
            peakBar1.Max = _asc.MaxVolume;
            peakBar1.Min = _asc.MinVolume;

            // Limits flow both ways: changes reported by the bar go to the session here, and
            // session changes come back through _asc_MinMaxChanged.
            peakBar1.Changed += new PeakBar.ChangedEventHandler(PeakBar1_Changed);
            _asc.MinMaxChanged += new DuckerASC.MinMaxChangedEventHandler(_asc_MinMaxChanged);

            pictureBoxWI1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            SetPicture();

            // Auto-scaling inside InitializeComponent moves the buttons after the row's own
            // Resize; lay the row out again, as its list may give it that same width.
            Target_Resize(this, EventArgs.Empty);
        }

        private void SetPicture()
        {
            try
            {
                // GetProcessById throws if the process has already exited, and reading MainModule
                // can throw for processes that cannot be inspected; the catch then shows the
                // speaker image.
                using (Process p = Process.GetProcessById(_asc.ProcessID))
                {
                    Icon sIcon = Icon.ExtractAssociatedIcon(p.MainModule.FileName);

                    if (sIcon != null)
                    {
                        // ToBitmap makes a separate bitmap, so the icon can be disposed right
                        // after.
                        pictureBoxWI1.Image = sIcon.ToBitmap();
                        sIcon.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                pictureBoxWI1.Image = global::UserControls.Properties.Resources.speaker;

                Logger.Log.AddEntry("Target icon error: " + ex.Message);
            }
        }

        void _asc_MinMaxChanged(object sender)
        {
            peakBar1.Min = _asc.MinVolume;
            peakBar1.Max = _asc.MaxVolume;
        }

        private void PeakBar1_Changed(object sender)
        {
            _asc.MinVolume = peakBar1.Min;
            _asc.MaxVolume = peakBar1.Max;
        }

        /// <summary>
        /// peakBar1 gets the volume with -1 in the slot where peakBar2 gets the duck threshold to
        /// draw against the peak.
        /// </summary>
        public void Tick()
        {
            peakBar1.Draw(_asc.Volume, -1F);
            peakBar2.Draw(_asc.Peak, _asc.DuckThreshold);
        }

        private void trackBar1_Scroll(object sender, EventArgs e)
        {
            // The float cast stops integer division from giving 0; a value of 250 out of 1000
            // stores 0.25.
            _asc.DuckThreshold = (float)trackBar1.Value / trackBar1.Maximum;
        }

        /// <summary>
        /// At width 275, the close button goes to 275-8-15 = 252 and the on/off button to 252-15-6
        /// = 231. The label may then grow to 231-34-3 = 194 pixels wide and up to the icon's
        /// height.
        /// </summary>
        private void Target_Resize(object sender, EventArgs e)
        {
            peakBar1.Width = Width - 20;
            peakBar2.Width = Width - 20;
            trackBar1.Width = Width + 4;

            closeButton1.Location = new Point(Width - 8 - closeButton1.Width, closeButton1.Location.Y);
            onOffButton1.Location = new Point(closeButton1.Location.X - onOffButton1.Width - 6, onOffButton1.Location.Y);

            label1.MaximumSize = new Size(onOffButton1.Location.X - label1.Location.X - 3, pictureBoxWI1.Size.Height);
        }

        /// <summary>
        /// Does nothing when Removed has no listener. Otherwise it clears the target flag and
        /// unsubscribes both session events, so the session stops calling into this row before the
        /// list drops it.
        /// </summary>
        private void closeButton1_MouseClick(object sender, MouseEventArgs e)
        {
            if (Removed != null)
            {
                _asc.Target = false;
                _asc.ProcessClosed -= new DuckerASC.ProcessClosedEventHandler(_asc_ProcessClosed);
                _asc.MinMaxChanged -= new DuckerASC.MinMaxChangedEventHandler(_asc_MinMaxChanged);
                Removed(this);
            }
        }

        /// <summary>
        /// May arrive on a non-UI thread and is marshalled to the UI thread, where Removed is raised
        /// first so the list drops the row, then the row is disposed.
        /// </summary>
        void _asc_ProcessClosed(DuckerASC dasc)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the raising thread waits until the row has been
                // removed and disposed on the UI thread.
                this.Invoke((MethodInvoker)delegate
                {
                    this._asc_ProcessClosed(dasc);
                });

                return;
            }

            if (Removed != null)
            {
                Removed(this);
            }

            this.Dispose();
        }

        private void onOffButton1_MouseClick(object sender, MouseEventArgs e)
        {
            _asc.TargetOn = onOffButton1.IsOn;
        }
    }
}
