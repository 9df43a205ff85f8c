/*
 * Shows one trigger source as a row: either an audio session or a microphone, depending on which
 * constructor is used, and every handler checks the session first. peakBar1 draws the source's
 * peak against its trigger threshold. The track bar sets that threshold, the on/off button sets
 * the trigger flag and the cog raises SettingsClicked. The close button clears the flag and raises
 * Removed. Only session rows load a process icon and listen for ProcessClosed, which removes and
 * disposes the row; microphone rows show a fixed image.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DuckerLibrary;

namespace UserControls
{
    public partial class Trigger : UserControl
    {
        public event RemovedEventHandler Removed;
        public delegate void RemovedEventHandler(object sender);
        public event SettingsEventHandler SettingsClicked;
        public delegate void SettingsEventHandler(object sender);

        /// <summary>
        /// Exactly one of these is set, by the constructor used; the other stays null.
        /// </summary>
        DuckerASC _asc;
        Microphone _mic;

        public Trigger(DuckerASC asc)
        {
            InitializeComponent();

            _asc = asc;
            // Flags the session as a trigger until the close button clears it.
            _asc.Trigger = true;
            onOffButton1.IsOn = _asc.TriggerOn;

            _asc.ProcessClosed += new DuckerASC.ProcessClosedEventHandler(_asc_ProcessClosed);

            label1.Text = _asc.Name;

            // Thresholds are held as fractions scaled by the track bar's Maximum of 1000, so 0.3
            // gives value 300.
            noFocusTrackBar1.Value = (int)(_asc.TriggerThreshold * noFocusTrackBar1.Maximum);

            peakBar1.Type = PeakBar.BarType.Threshold;

            pictureBoxWI1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            SetPicture();
        }

        /// <summary>
        /// Microphone rows never subscribe to ProcessClosed; they leave through the close button or
        /// TriggerList.removeTrigger.
        /// </summary>
        public Trigger(Microphone mic)
        {
            InitializeComponent();

            _mic = mic;
            _mic.Trigger = true;
            onOffButton1.IsOn = _mic.TriggerOn;

            label1.Text = _mic.Name;

            // Uses the same scaling as for sessions, so the microphone threshold must lie between
            // 0 and 1 or TrackBar.Value throws.
            noFocusTrackBar1.Value = (int)(_mic.Threshold * noFocusTrackBar1.Maximum);

            peakBar1.Type = PeakBar.BarType.Threshold;

            pictureBoxWI1.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            pictureBoxWI1.Image = global::UserControls.Properties.Resources.MIC_3.ToBitmap();
        }

        /// <summary>
        /// May arrive on a non-UI thread and is marshalled to the UI thread, where the list removes
        /// the row through Removed before the row is disposed.
        /// </summary>
        void _asc_ProcessClosed(DuckerASC dasc)
        {
            if (InvokeRequired)
            {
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
                        pictureBoxWI1.Image = sIcon.ToBitmap();
                        sIcon.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                pictureBoxWI1.Image = global::UserControls.Properties.Resources.speaker;

                Logger.Log.AddEntry("Trigger icon error: " + ex.Message);
            }
        }

        /// <summary>
        /// Called through TriggerList.setPeaks. The else binds to the second if, so the session's
        /// peak is drawn, or the microphone's when there is no session, and nothing when neither is
        /// set.
        /// </summary>
        public void setPeak()
        {
            if (_asc != null) peakBar1.Draw(_asc.Peak, _asc.TriggerThreshold);
                else

            if (_mic != null) peakBar1.Draw(_mic.Peak, _mic.Threshold);
        }

        /// <summary>
        /// Acts only when Removed has a listener. Session rows also drop their ProcessClosed
        /// subscription, so a later process exit no longer reaches this row.
        /// </summary>
        private void closeButton1_MouseClick(object sender, MouseEventArgs e)
        {
            if (Removed != null)
            {
                if (_asc != null)
                {
                    _asc.Trigger = false;
                    _asc.ProcessClosed -= new DuckerASC.ProcessClosedEventHandler(_asc_ProcessClosed);
                }
                    else

                if (_mic != null)
                    _mic.Trigger = false;

                Removed(this);
            }
        }

        private void cogWheelButton1_MouseClick(object sender, MouseEventArgs e)
        {
            // Raised only when subscribed, with the row as sender.
            if (SettingsClicked != null)
            {
                SettingsClicked(this);
            }
        }

        /// <summary>
        /// Only user moves write back; value 300 stores 0.3.
        /// </summary>
        private void noFocusTrackBar1_Scroll(object sender, EventArgs e)
        {
            if (_asc != null)
                _asc.TriggerThreshold = (float)noFocusTrackBar1.Value / noFocusTrackBar1.Maximum;
            else
            if (_mic != null)
                _mic.Threshold = (float)noFocusTrackBar1.Value / noFocusTrackBar1.Maximum;
        }

        /// <summary>
        /// Returned as object, so callers must test for DuckerASC or Microphone themselves.
        /// </summary>
        public object Source
        {
            get { return _asc != null ? (object)_asc : _mic; }
        }

        /// <summary>
        /// TriggerList compares this value both to reject duplicates and to find rows to remove; it
        /// is empty only when neither source is set.
        /// </summary>
        public string Identifier
        {
            get { return _asc != null ? _asc.SessionIdentifier : (_mic != null ? _mic.Identifier : ""); }
        }

        /// <summary>
        /// At width 205, the close button sits at 205-8-15 = 182, the cog at 182-15-6 = 161 and the
        /// on/off button at 161-15-7 = 139. The label may then grow to 139-34-3 = 102 pixels wide.
        /// </summary>
        private void Trigger_Resize(object sender, EventArgs e)
        {
            peakBar1.Width = Width - 20;
            noFocusTrackBar1.Width = Width + 4;

            closeButton1.Location = new Point(Width - 8 - closeButton1.Width, closeButton1.Location.Y);
            cogWheelButton1.Location = new Point(closeButton1.Location.X - cogWheelButton1.Width - 6, cogWheelButton1.Location.Y);
            onOffButton1.Location = new Point(cogWheelButton1.Location.X - onOffButton1.Width - 7, onOffButton1.Location.Y);

            label1.MaximumSize = new Size(onOffButton1.Location.X - label1.Location.X - 3, pictureBoxWI1.Size.Height);
        }

        /// <summary>
        /// Stores the button's IsOn, read after the click, as the source's trigger flag.
        /// </summary>
        private void onOffButton1_MouseClick(object sender, MouseEventArgs e)
        {
            if (_asc != null)
            {
                _asc.TriggerOn = onOffButton1.IsOn;
            }
            else 
            if (_mic != null)
            {
                _mic.TriggerOn = onOffButton1.IsOn;
            }
        }
    }
}
