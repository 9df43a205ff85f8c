/*
 * Keeps the Target rows of a UserControlList. A row is added only if no row with the same session
 * identifier exists. Rows are removed by session or when a row raises Removed, and ticks are
 * forwarded to every row. Each change re-runs the scroll bar check, the width check and the
 * redraw, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DuckerLibrary;

namespace UserControls
{
    public partial class TargetList : UserControlList
    {
        // Create constructor
        public TargetList()
            : base()
        {
            InitializeComponent();
        }

        public void setVolumes()
        {
            // Every entry is cast to Target, so only Target rows may go into this list.
            foreach (Target t in _controlList)
            {
                t.Tick();
            }
        }

        // Add Target
        public void addTarget(Target t)
        {
            // When the identifier is a duplicate, the list is left unchanged and t gets no Removed
            // handler.
            if (!_controlList.Any(a => (a as Target).Identifier == t.Identifier))
            {
                t.Width = this.PanelWidth - 10;

                t.Removed += new Target.RemovedEventHandler(t_Removed);

                _controlList.Add(t);
                CheckScrollBarVisibility();
                CheckControlWidth();
                drawControls();
            }
        }

        public void removeTarget(DuckerASC dasc)
        {
            _controlList.RemoveAll(a => (a as Target).Identifier == dasc.SessionIdentifier);

            Logger.Log.AddEntry("Trigger removed.");

            CheckScrollBarVisibility();
            CheckControlWidth();
            drawControls();
        }

        void t_Removed(object sender)
        {
            Logger.Log.AddEntry("Target session removed.");

            _controlList.Remove(sender as Target);
            CheckScrollBarVisibility();
            CheckControlWidth();
            drawControls();
        }
    }
}
