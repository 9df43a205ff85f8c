/*
 * Keeps the Trigger rows of a UserControlList, whether they wrap sessions or microphones. Adding
 * skips duplicate identifiers, and there is one removal overload per source type. Every change
 * re-runs the scroll bar check, the width check and the redraw, in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DuckerLibrary;

namespace UserControls
{
    public partial class TriggerList : UserControlList
    {
        public TriggerList()
            : base()
        {
            InitializeComponent();
        }

        public void setPeaks()
        {
            // Every entry is cast to Trigger, so only Trigger rows may go into this list.
            foreach (Trigger t in _controlList)
            {
                t.setPeak();
            }
        }

        public void addTrigger(Trigger t)
        {
            if (!_controlList.Any(a => (a as Trigger).Identifier == t.Identifier))
            {
                t.Width = this.PanelWidth - 10;

                t.Removed += new Trigger.RemovedEventHandler(t_Removed);

                _controlList.Add(t);
                CheckScrollBarVisibility();
                CheckControlWidth();
                drawControls();
            }
        }

        public void removeTrigger(DuckerASC dasc)
        {
            // Removes every row whose identifier equals the session's; with zero matches the list
            // is still laid out again.
            _controlList.RemoveAll(a => (a as Trigger).Identifier == dasc.SessionIdentifier);

            Logger.Log.AddEntry("Trigger removed.");

            CheckScrollBarVisibility();
            CheckControlWidth();
            drawControls();
        }

        public void removeTrigger(Microphone mic)
        {
            // Works the same way, but matches on the microphone's identifier.
            _controlList.RemoveAll(a => (a as Trigger).Identifier == mic.Identifier);

            Logger.Log.AddEntry("Trigger removed.");

            CheckScrollBarVisibility();
            CheckControlWidth();
            drawControls();
        }

        void t_Removed(object sender)
        {
            _controlList.Remove(sender as Trigger);

            Logger.Log.AddEntry("Trigger removed.");

            CheckScrollBarVisibility();
            CheckControlWidth();
            drawControls();
        }
    }
}
