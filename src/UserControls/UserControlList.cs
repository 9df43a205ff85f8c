/*
 * Stacks a list of user controls inside a panel that has its own vertical scroll bar. _controlList
 * is the shared state. Subclasses add or remove rows, then call CheckScrollBarVisibility,
 * CheckControlWidth and drawControls in that order, because the first resizes the panel and the
 * second sizes rows from the new panel width. drawControls rebuilds the panel's children from the
 * top down, shifted up by offset, which the scroll bar handler sets. These three methods marshal
 * to the UI thread through Invoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace UserControls
{
    public partial class UserControlList : UserControl
    {
        /// <summary>
        /// Win32 message that turns a window's redrawing off (wParam false) or back on (true).
        /// </summary>
        private const int WM_SETREDRAW = 11;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
            int wMsg, bool wParam, int lParam);

        public bool ScrollBarVisible
        {
            get { return vScrollBar1.Visible; }
            set { vScrollBar1.Visible = value; }
        }

        public int PanelHeight
        {
            get { return panel1.Height;  }
        }

        public int PanelWidth
        {
            get { return panel1.Width; }
        }

        public void Clear()
        {
            _controlList.Clear();
            CheckScrollBarVisibility();
            CheckControlWidth();
            drawControls();
        }

        // Create a List object
        public List<UserControl> _controlList = new List<UserControl>();

        // Create constructor
        public UserControlList()
        {
            InitializeComponent();
            vScrollBar1.Visible = false;
        }

        /// <summary>
        /// The number of pixels the whole stack is shifted up, set from the scroll bar position.
        /// </summary>
        int offset = 0;

        // Draw controls
        internal void drawControls()
        {
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    SuspendDrawing(this);
                    // Clearing the panel and re-adding rows in list order takes any row no longer
                    // in _controlList off the panel.
                    panel1.Controls.Clear();

                    for (int i = 0; i < _controlList.Count; i++)
                    {
                        int yLocation = -offset + 3;

                        if (i > 0)
                        {
                            yLocation = _controlList[i - 1].Location.Y + _controlList[i - 1].Height + 3;
                        }

                        _controlList[i].Location = new Point(3, yLocation);
                        panel1.Controls.Add(_controlList[i]);
                    }

                    ResumeDrawing(this);
                });

                return;
            }

            SuspendDrawing(this);
            panel1.Controls.Clear();

            for (int i = 0; i < _controlList.Count; i++)
            {
                // Only the first row uses the offset; each later row goes 3 pixels below the one
                // before it. With offset 0 and 90-pixel rows, the Y values are 3, 96 and 189.
                int yLocation = -offset + 3;

                if (i > 0)
                {
                    yLocation = _controlList[i - 1].Location.Y + _controlList[i - 1].Height + 3;
                }

                _controlList[i].Location = new Point(3, yLocation);
                panel1.Controls.Add(_controlList[i]);
            }

            ResumeDrawing(this);
        }

        public static void SuspendDrawing(Control parent)
        {
            // Reading Handle creates the window handle if it does not exist yet.
            SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(Control parent)
        {
            SendMessage(parent.Handle, WM_SETREDRAW, true, 0);

            try
            {
                // Refresh repaints everything that was held off; any ArgumentException it throws
                // is swallowed.
                parent.Refresh();
            }
            catch (ArgumentException)
            {
            }
        }

        // Check scrollbar visibility
        public void CheckScrollBarVisibility()
        {
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    if ((_controlList.Sum(a => a.Height) + (_controlList.Count + 1) * 3) - PanelHeight > 0)
                    {
                        ScrollBarVisible = true;
                        panel1.Width = Width - vScrollBar1.Width - 6;
                    }
                    else
                    {
                        ScrollBarVisible = false;
                        panel1.Width = Width - 6;

                        vScrollBar1.Value = 0;
                    }
                });

                return;
            }

            // Content height is the sum of the row heights plus a 3-pixel gap above each row and
            // below the last. Three 90-pixel rows need 270 + 12 = 282, which exceeds a 199-pixel
            // panel, so the bar shows and the panel narrows by the bar's width.
            if ((_controlList.Sum(a => a.Height) + (_controlList.Count + 1) * 3) - PanelHeight > 0)
            {
                ScrollBarVisible = true;
                panel1.Width = Width - vScrollBar1.Width - 6;
            }
            else
            {
                ScrollBarVisible = false;
                panel1.Width = Width - 6;

                // If the value was not already 0, resetting it raises ValueChanged, which sets
                // offset back to 0 and redraws.
                vScrollBar1.Value = 0;
            }
        }

        public void CheckControlWidth()
        {
            if (InvokeRequired)
            {
                this.Invoke((MethodInvoker)delegate
                {
                    foreach (UserControl u in _controlList)
                    {
                        u.Width = this.PanelWidth - 10;
                    }
                });

                return;
            }

            // Every row gets the panel width less 10, so this must run after any change to the
            // panel width.
            foreach (UserControl u in _controlList)
            {
                u.Width = this.PanelWidth - 10;
            }
        }

        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            int target = _controlList.Sum(a => a.Height) + (_controlList.Count + 1) * 3 - panel1.Height;

            if (target > 0)
            {
                // offset scales the overflow by the bar's position. An overflow of 83 pixels with
                // Value 50 and Maximum 100 gives 41 after truncation.
                offset = (int)((double)target * vScrollBar1.Value / vScrollBar1.Maximum);
            }
            else offset = 0;

            drawControls();
        }

        private void UserControlList_Resize(object sender, EventArgs e)
        {
            // The panel first leaves room for the scroll bar; CheckScrollBarVisibility widens it
            // again when no bar is needed. Rows are resized here but not moved, so no redraw
            // happens.
            panel1.Width = Width - vScrollBar1.Width - 6;
            panel1.Height = Height - 6;

            vScrollBar1.Height = Height - 6;
            vScrollBar1.Location = new Point(panel1.Width + 3, 3);

            CheckScrollBarVisibility();
            CheckControlWidth();
        }
    }
}
