/*
 * Tests the trigger and target lists, their rows, the peak bar and the rotary knob, mostly against
 * sessions built from lines written in the audio file's "pid peak" and "mic peak" format. The
 * helpers reach private fields and protected On… methods by reflection, so these tests break if a
 * control's field names (onOffButton1, closeButton1, peakBar1, pictureBox1, noFocusTrackBar1,
 * trackBar1) change. Each session test starts processes, writes their lines, and only then builds
 * a Ducker, so the sessions already exist when it is made.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DuckerLibrary;
using UserControls;
using Xunit;

namespace SelviTec.Tests
{
    /// <summary>
    /// The rows and lists on the stand-in's sessions, and the controls they are made of. Clicks
    /// and drags are raised on the row's own child controls.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// A field name that does not exist makes GetField return null, and the call then fails
        /// with a NullReferenceException rather than a clear message.
        /// </summary>
        internal static T Child<T>(Control owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// GetMethod also finds protected methods inherited from Control, so an override and the
        /// attached handlers run as if a real event had arrived, with no window message.
        /// </summary>
        internal static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        private static MouseEventArgs Mouse(int x)
        {
            // A single left click at (x, 5) with no wheel delta; only x varies between calls.
            return new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0);
        }

        /// <summary>
        /// The pid of a process that has already exited.
        /// </summary>
        private static int Exited()
        {
            // Because the process has already exited, its pid names no running process, which
            // gives a session whose owner cannot be looked up.
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start("true"))
            {
                process.WaitForExit();
                return process.Id;
            }
        }

        private static void Slide(Control row, string name, int value)
        {
            TrackBar slider = Child<TrackBar>(row, name);
            slider.Value = value;
            // Setting Value raises ValueChanged but not Scroll, so OnScroll is called to run the
            // handlers that listen for Scroll.
            typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(slider, new object[] { EventArgs.Empty });
        }

        [Fact]
        public void TriggerRowsAreAddedOncePerSourceAndLeaveOnCloseOrRemove()
        {
            using (StandIn audio = new StandIn())
            {
                // Two live processes and one that has already exited give three sessions.
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null"), Exited() };
                audio.Write("mic 0.2", pids[0] + " 0.5", pids[1] + " 0.5", pids[2] + " 0.5");
                Ducker ducker = new Ducker();
                DuckerASC first = ducker.AudioSessions[0], second = ducker.AudioSessions[1];
                TriggerList list = new TriggerList();
                list.addTrigger(new Trigger(first));
                list.addTrigger(new Trigger(first));
                list.addTrigger(new Trigger(second));
                list.addTrigger(new Trigger(ducker.Mic));
                // The first session is added twice, but it still yields one row; two sessions and
                // the mic make 3.
                Assert.Equal(3, list._controlList.Count);
                list.addTrigger(new Trigger(ducker.AudioSessions[2]));
                // Adding and then removing the third session must leave the count unchanged.
                list.removeTrigger(ducker.AudioSessions[2]);
                Assert.True(first.Trigger && ducker.Mic.Trigger);

                Trigger row = (Trigger)list._controlList[0];
                Raise(Child<Control>(row, "onOffButton1"), "OnMouseClick", Mouse(1));
                Assert.False(first.TriggerOn);
                // The slider works in thousandths: 300 gives a threshold of 0.3.
                Slide(row, "noFocusTrackBar1", 300);
                Assert.Equal(0.3f, first.TriggerThreshold);
                // setPeaks has to run without error after the toggle and the slide.
                list.setPeaks();

                // The close button both removes the row and clears the session's Trigger flag.
                Raise(Child<Control>(row, "closeButton1"), "OnMouseClick", Mouse(1));
                Assert.False(first.Trigger);
                list.removeTrigger(second);
                list.removeTrigger(ducker.Mic);
                Assert.Empty(list._controlList);
            }
        }

        [Fact]
        public void TargetRowsAreAddedOncePerSessionAndLeaveOnCloseOrRemove()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null"), Exited() };
                audio.Write(pids[0] + " 0.5", pids[1] + " 0.5", pids[2] + " 0.5");
                Ducker ducker = new Ducker();
                DuckerASC first = ducker.AudioSessions[0], second = ducker.AudioSessions[1];
                TargetList list = new TargetList();
                list.addTarget(new Target(first));
                list.addTarget(new Target(first));
                list.addTarget(new Target(second));
                Assert.Equal(2, list._controlList.Count);
                list.addTarget(new Target(ducker.AudioSessions[2]));
                list.removeTarget(ducker.AudioSessions[2]);
                Assert.True(first.Target);

                Target row = (Target)list._controlList[0];
                Raise(Child<Control>(row, "onOffButton1"), "OnMouseClick", Mouse(1));
                Assert.False(first.TargetOn);
                // 250 on this slider gives 0.25, the same thousandths scale as the trigger row.
                Slide(row, "trackBar1", 250);
                Assert.Equal(0.25f, first.DuckThreshold);
                list.setVolumes();

                Raise(Child<Control>(row, "closeButton1"), "OnMouseClick", Mouse(1));
                Assert.False(first.Target);
                list.removeTarget(second);
                Assert.Empty(list._controlList);
            }
        }

        [Fact]
        public void DraggingTheVolumeBarHandlesSetsMinAndMaxVolume()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                audio.Write(pid + " 0.5");
                DuckerASC session = new Ducker().AudioSessions.Single();
                Target row = new Target(session);
                PeakBar bar = Child<PeakBar>(row, "peakBar1");
                Control picture = Child<Control>(bar, "pictureBox1");
                // The first drag moves the left handle from 0 to a quarter of the width (MinVolume
                // 0.25). The second moves the right handle from the full width to three quarters
                // (MaxVolume 0.75).
                Raise(picture, "OnMouseDown", Mouse(0));
                Raise(picture, "OnMouseMove", Mouse(bar.Width / 4));
                Raise(picture, "OnMouseUp", Mouse(bar.Width / 4));
                Raise(picture, "OnMouseDown", Mouse(bar.Width));
                Raise(picture, "OnMouseMove", Mouse(bar.Width * 3 / 4));
                Raise(picture, "OnMouseUp", Mouse(bar.Width * 3 / 4));

                Assert.Equal(0.25f, session.MinVolume, 2);
                Assert.Equal(0.75f, session.MaxVolume, 2);
                // After the drag, the session's volume follows the new maximum.
                Assert.Equal(session.MaxVolume, session.Volume);
            }
        }

        [Fact]
        public void PeakBarTypesFillWithTheirStyle()
        {
            PeakBar bar = new PeakBar { Width = 100, Height = 10 };
            Bitmap Drawn(PeakBar.BarType type)
            {
                bar.Type = type;
                // A peak of 0.6 on a 100-pixel bar fills up to about x = 60. Pixel 80 therefore
                // lies in the unfilled part, and pixels 20 and 55 lie in the filled part.
                bar.Draw(0.6f);
                return (Bitmap)Child<PictureBox>(bar, "pictureBox1").Image;
            }

            Assert.Equal(Color.Green.ToArgb(), Drawn(PeakBar.BarType.Normal).GetPixel(20, 5).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), Drawn(PeakBar.BarType.Normal).GetPixel(55, 5).ToArgb());
            Assert.Equal(Color.FromArgb(0, 120, 215).ToArgb(), Drawn(PeakBar.BarType.NormalTarget).GetPixel(55, 5).ToArgb());
            Assert.Equal(Color.LightGray.ToArgb(), Drawn(PeakBar.BarType.NormalTarget).GetPixel(80, 5).ToArgb());
            Color gradient = Drawn(PeakBar.BarType.Threshold).GetPixel(55, 5);
            // The Threshold style draws a gradient, so pixel 55 has red and green but no blue, and
            // is not plain yellow.
            Assert.True(gradient.R > 0 && gradient.G > 0 && gradient.B == 0 && gradient != Color.Yellow);

            // Shrinking to zero width and growing back must still leave a bar that draws
            // correctly.
            bar.Width = 0;
            bar.Width = 100;
            Assert.Equal(Color.Green.ToArgb(), Drawn(PeakBar.BarType.Normal).GetPixel(20, 5).ToArgb());
        }

        [Fact]
        public void ListsStackRowsAndScrollWhenTheyOverflow()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null") };
                audio.Write(pids[0] + " 0.5", pids[1] + " 0.5");
                Ducker ducker = new Ducker();
                TargetList list = new TargetList { Height = 150 };
                list.addTarget(new Target(ducker.AudioSessions[0]));
                Assert.False(list.ScrollBarVisible);

                list.addTarget(new Target(ducker.AudioSessions[1]));
                Assert.True(list.ScrollBarVisible);
                // Rows start 3 pixels down, with a 3-pixel gap between them, and are 10 pixels
                // narrower than the panel.
                Assert.Equal(3, list._controlList[0].Top);
                Assert.Equal(list._controlList[0].Bottom + 3, list._controlList[1].Top);
                Assert.Equal(list.PanelWidth - 10, list._controlList[1].Width);

                ScrollBar scroll = list.Controls.OfType<VScrollBar>().Single();
                scroll.Value = scroll.Maximum;
                // Scrolling to the end moves the first row above the top edge.
                Assert.True(list._controlList[0].Top < 0);
            }
        }

        [Fact]
        public void RotaryButtonDoubleClickReturnsToTheValueLastSet()
        {
            using (Form form = new Form())
            {
                RotaryButton knob = new RotaryButton();
                form.Controls.Add(knob);
                // The form is shown so that the knob has a handle and really paints; the Paint
                // handler collects every clip rectangle.
                form.Show();
                Application.DoEvents();
                Rectangle painted = Rectangle.Empty;
                knob.Paint += (sender, e) => painted = Rectangle.Union(painted, e.ClipRectangle);
                knob.Value = 300;
                Application.DoEvents();
                // Setting Value must repaint the whole knob, not just part of it.
                Assert.Equal(knob.ClientRectangle, painted);
                int changed = -1;
                knob.Changed += (sender, value) => changed = value;

                Point origin = knob.PointToScreen(new Point(50, 100));
                // The knob reads Cursor.Position, since every event carries x = 50, y = 5. Moving
                // the cursor 40 pixels up turns 300 into 500, that is 5 per pixel.
                Cursor.Position = origin;
                Raise(knob, "OnMouseDown", Mouse(50));
                Cursor.Position = new Point(origin.X, origin.Y - 40);
                Raise(knob, "OnMouseMove", Mouse(50));
                Raise(knob, "OnMouseUp", Mouse(50));
                Assert.Equal(500, knob.Value);
                Assert.Equal(500, changed);

                // A double-click goes back to 300, the value last set through Value, not the one
                // reached by dragging, and it raises Changed with it.
                Raise(knob, "OnMouseDoubleClick", Mouse(50));
                Assert.Equal(300, knob.Value);
                Assert.Equal(300, changed);
            }
        }
    }
}
