/*
 * Opens the real MainForm over processes started through StandIn and drives it through
 * ControlTests' Child and Raise, which set control properties and call protected On handlers
 * directly. The tests then check the source list, the trigger and target rows, the status text,
 * and the settings.json that SaveLoad reads back. xUnit builds a new instance for each test, so
 * the constructor gives each test an empty config root, and folder is where the form is expected
 * to write. Modal dialogs block the caller, so OnDialog queues its work on the UI thread before
 * the opening button is clicked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DuckerLibrary;
using UserControls;
using Xunit;
using static SelviTec.Tests.ControlTests;

namespace SelviTec.Tests
{
    /// <summary>
    /// The program's main window and its dialogs on the stand-in audio system, with the settings
    /// folder in a fresh XDG_CONFIG_HOME.
    /// </summary>
    public class MainFormTests
    {
        /// <summary>
        /// The SelviTec folder under this test's config root, where settings.json is expected.
        /// </summary>
        private readonly string folder;

        public MainFormTests()
        {
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The variable is set for the whole process, so every form opened later in this test
            // reads its settings from the new root.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            this.folder = Path.Combine(config, "SelviTec");
        }

        private static MainForm Open()
        {
            MainForm form = new MainForm();
            // Show creates the window handle that BeginInvoke and InvokeRequired rely on.
            form.Show();
            return form;
        }

        private static List<object> Sources(MainForm form)
        {
            // Copies the items of sourceListBox, which holds the Microphone entry and the session
            // objects, in display order.
            return Child<ListBox>(form, "sourceListBox").Items.Cast<object>().ToList();
        }

        private static void Click(Form form, string button)
        {
            // Calls the control's OnClick handler directly, with no mouse input.
            Raise(Child<Control>(form, button), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Makes the named session a trigger or a target through the source list's buttons.
        /// </summary>
        private static object Make(MainForm form, string name, string button)
        {
            ListBox sources = Child<ListBox>(form, "sourceListBox");
            // Sources are matched by ToString; Single throws if the name is missing or appears
            // twice.
            sources.SelectedItem = sources.Items.Cast<object>().Single(s => s.ToString() == name);
            Click(form, button);
            // Returns the selected item, which for a process is its DuckerASC, so callers can cast
            // it and change the session directly.
            return sources.SelectedItem;
        }

        /// <summary>
        /// Runs the action on the modal dialog that the button opens, once it is shown.
        /// </summary>
        private static void OnDialog<T>(Form owner, Action<T> action, Action open) where T : Form
        {
            // BeginInvoke queues the delegate on the owner's UI thread. It runs from the message
            // loop of the dialog that open() shows, first waiting until a T is visible.
            owner.BeginInvoke((MethodInvoker)delegate
            {
                StandIn.WaitFor(() => Application.OpenForms.OfType<T>().Any(f => f.Visible));
                // Exactly one open T is allowed; more than one makes Single throw.
                action(Application.OpenForms.OfType<T>().Single());
            });
            // open() does not return until the dialog closes, so the action has to close it.
            open();
        }

        [Fact]
        public void StartListsTheSourcesWritesTheSettingsAndAppliesTheDefaultTemplate()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                // The mic line makes the Microphone entry appear first, ahead of the sleep
                // session.
                audio.Write("mic 0.1", pid + " 0.5");
                using (MainForm form = Open())
                {
                    Assert.Equal(new[] { "Microphone", "sleep" }, Sources(form).Select(s => s.ToString()));
                    Assert.True(File.Exists(Path.Combine(this.folder, "settings.json")));
                    StandIn.WaitFor(() => Child<ListBox>(form, "logListBox").Items.Contains("Playback device: Speakers"));
                    // No default template exists on the first start, so no target row is expected.
                    Assert.Empty(Child<TargetList>(form, "targetList")._controlList);
                    Make(form, "sleep", "targetButton");
                    Child<ComboBox>(form, "templateComboBox").Text = "home";
                    Click(form, "saveTemplateButton");
                    form.Close();
                }
                // Between the two runs the file is edited to make "home" the default. It is saved
                // with overwrite true, because without it an existing file is left unchanged.
                Settings settings = SaveLoad.LoadSettings(this.folder, "settings.json");
                settings.DefaultTemplate = "home";
                SaveLoad.SaveSettings(this.folder, "settings.json", settings, true);

                using (MainForm form = Open())
                {
                    // On the second start the default template gives exactly one target row, and
                    // the combo box shows its name.
                    Target row = (Target)Assert.Single(Child<TargetList>(form, "targetList")._controlList);
                    Assert.Equal("home", Child<ComboBox>(form, "templateComboBox").Text);
                    form.Close();
                }
            }
        }

        [Fact]
        public void TriggerAndTargetMadeFromTheSourcesDuckOnTheTimer()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null") };
                // The sleep session peaks at 0.9 and triggers; the tail session peaks at 0.5.
                audio.Write(pids[0] + " 0.9", pids[1] + " 0.5");
                using (MainForm form = Open())
                {
                    DuckerASC trigger = (DuckerASC)Make(form, "sleep", "triggerButton");
                    DuckerASC target = (DuckerASC)Make(form, "tail", "targetButton");
                    // tail is already a target and is also made a trigger, so the trigger list
                    // ends up with two rows.
                    Make(form, "tail", "triggerButton");
                    Assert.True(trigger.Trigger && target.Target);
                    Control row = Child<TargetList>(form, "targetList")._controlList[0];
                    foreach (string button in new[] { "onOffButton1", "closeButton1" })
                    {
                        // Each named button must lie inside its row's client area; the button name
                        // is the failure message.
                        Assert.True(row.ClientRectangle.Contains(Child<Control>(row, button).Bounds), button);
                    }
                    Assert.Equal(2, Child<TriggerList>(form, "triggerList")._controlList.Count);

                    // No Tick is called here; the form's own timer has to take the target below
                    // 0.2.
                    StandIn.WaitFor(() => target.Volume < 0.2f);
                    form.Close();
                }
            }
        }

        [Fact]
        public void TemplateSavedAndAppliedAgainRestoresTheRowsAndARepeatIsRefused()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null") };
                // Every line has a 0 peak, so nothing ducks while templates are saved and applied.
                audio.Write("mic 0", pids[0] + " 0", pids[1] + " 0");
                using (MainForm form = Open())
                {
                    Make(form, "sleep", "triggerButton");
                    Make(form, "tail", "targetButton");
                    ComboBox templates = Child<ComboBox>(form, "templateComboBox");
                    templates.Text = "work";
                    Click(form, "saveTemplateButton");
                    // The same state saved under a new name is refused with a status message. The
                    // combo and the file keep only "work".
                    templates.Text = "again";
                    Click(form, "saveTemplateButton");
                    Assert.Equal("Template work already holds these.", Child<Label>(form, "statusLabel").Text);
                    Assert.Equal(new object[] { "work" }, templates.Items.Cast<object>());
                    Assert.True(SaveLoad.LoadSettings(this.folder, "settings.json").TemplateDictionary.ContainsKey("work"));

                    TriggerList triggers = Child<TriggerList>(form, "triggerList");
                    TargetList targets = Child<TargetList>(form, "targetList");
                    // The first trigger row is closed with a mouse click, and the Microphone is
                    // made the only trigger; a row's first Label carries the source name.
                    Raise(Child<Control>(triggers._controlList[0], "closeButton1"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    Make(form, "Microphone", "triggerButton");
                    Assert.Equal("Microphone", Assert.Single(triggers._controlList).Controls.OfType<Label>().First().Text);

                    // Committing the choice of "work" has to replace the Microphone row with the
                    // saved sleep trigger and keep the single target row.
                    templates.SelectedItem = "work";
                    Raise(templates, "OnSelectionChangeCommitted", EventArgs.Empty);
                    Assert.Equal("sleep", Assert.Single(triggers._controlList).Controls.OfType<Label>().First().Text);
                    Assert.Single(targets._controlList);
                    form.Close();
                }
            }
        }

        [Fact]
        public void ExportAndImportATemplateFile()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                audio.Write(pid + " 0");
                // The export file sits next to StandIn's path, so that name only has to be unique
                // within this test.
                string path = audio.Path + ".json";
                using (MainForm form = Open())
                {
                    DuckerASC session = (DuckerASC)Make(form, "sleep", "targetButton");
                    session.DuckThreshold = 0.4f;
                    form.ExportTemplate(path);
                    TargetList targets = Child<TargetList>(form, "targetList");
                    // The target is undone in both the row list and the session, so the import
                    // alone has to bring both back.
                    targets.removeTarget(session);
                    session.Target = false;
                    session.DuckThreshold = 0;

                    // The import is expected to restore the row and the 0.4 threshold on the same
                    // session object and to name the template after the file.
                    form.ImportTemplate(path);
                    Assert.Single(targets._controlList);
                    Assert.Equal(0.4f, session.DuckThreshold);
                    Assert.Equal(Path.GetFileNameWithoutExtension(path), Child<ComboBox>(form, "templateComboBox").Text);
                    form.Close();
                }
                File.Delete(path);
            }
        }

        [Fact]
        public void SettingsDialogApplyWritesBackAndSavesWhileCloseLeavesThem()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null") };
                audio.Write(pids[0] + " 0", pids[1] + " 0");
                using (MainForm form = Open())
                {
                    ComboBox templates = Child<ComboBox>(form, "templateComboBox");
                    Make(form, "sleep", "targetButton");
                    // Two templates are saved: "one" with sleep as target, and "two" with both
                    // sessions as targets.
                    templates.Text = "one";
                    Click(form, "saveTemplateButton");
                    Make(form, "tail", "targetButton");
                    templates.Text = "two";
                    Click(form, "saveTemplateButton");

                    OnDialog<SettingsForm>(form, dialog =>
                    {
                        TemplateSettings list = Child<TemplateSettings>(dialog, "templateSettings1");
                        Child<ListBox>(list, "templateListBox").SelectedItem = "one";
                        // Closing after only selecting an item must change nothing, so both
                        // templates stay and the main form is enabled again.
                        Click(list.ParentForm, "CloseButton");
                    }, () => Click(form, "settingsButton"));
                    Assert.Equal(2, templates.Items.Count);
                    Assert.True(form.Enabled);

                    OnDialog<SettingsForm>(form, dialog =>
                    {
                        TemplateSettings list = Child<TemplateSettings>(dialog, "templateSettings1");
                        ListBox names = Child<ListBox>(list, "templateListBox");
                        names.SelectedItem = "one";
                        // "one" is removed, "two" is made the default, and Apply is clicked with
                        // the mouse, which has to update the combo box and save the file.
                        Raise(Child<Control>(list, "removeButton"), "OnClick", EventArgs.Empty);
                        names.SelectedItem = "two";
                        Raise(Child<Control>(list, "defaultButton"), "OnClick", EventArgs.Empty);
                        Raise(Child<Control>(dialog, "ApplyButton"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                    }, () => Click(form, "settingsButton"));

                    Assert.Equal(new object[] { "two" }, templates.Items.Cast<object>());
                    Settings saved = SaveLoad.LoadSettings(this.folder, "settings.json");
                    Assert.Equal("two", saved.DefaultTemplate);
                    Assert.Equal(new[] { "two" }, saved.TemplateDictionary.Keys);
                    form.Close();
                }
            }
        }

        [Fact]
        public void TriggerSettingsKnobChangesTheTriggersCurve()
        {
            using (StandIn audio = new StandIn())
            {
                int pid = audio.Start("sleep", "60");
                audio.Write(pid + " 0");
                using (MainForm form = Open())
                {
                    DuckerASC session = (DuckerASC)Make(form, "sleep", "triggerButton");
                    Control row = Child<TriggerList>(form, "triggerList")._controlList[0];
                    OnDialog<TriggerSettingsForm>(form, dialog =>
                    {
                        RotaryButton knob = Child<RotaryButton>(dialog, "duckPercentKnob");
                        // The knob opens at 100 for a new trigger.
                        Assert.Equal(100, knob.Value);
                        System.Drawing.Point origin = knob.PointToScreen(new System.Drawing.Point(10, 60));
                        // The cursor is moved to the same screen points the mouse events carry:
                        // the press at (10, 60), then the move 40 pixels higher.
                        Cursor.Position = origin;
                        Raise(knob, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 60, 0));
                        Cursor.Position = new System.Drawing.Point(origin.X, origin.Y - 40);
                        Raise(knob, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 10, 20, 0));
                        dialog.Close();
                    }, () => Raise(Child<Control>(row, "cogWheelButton1"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));

                    // Dragging the knob up 40 pixels from 100 is expected to leave the trigger's
                    // DuckPercent at 0.3.
                    Assert.Equal(0.3f, session.Function.DuckPercent);
                    form.Close();
                }
            }
        }

        [Fact]
        public void SessionsComeWithTheirTemplatesRowsAndLeaveWhenTheirProcessExits()
        {
            using (StandIn audio = new StandIn())
            {
                int first = audio.Start("sleep", "60");
                audio.Write(first + " 0");
                using (MainForm form = Open())
                {
                    Make(form, "sleep", "triggerButton");
                    ComboBox templates = Child<ComboBox>(form, "templateComboBox");
                    templates.Text = "t";
                    Click(form, "saveTemplateButton");
                    // The sleep trigger is saved and applied as "t", then its row is removed. Any
                    // later trigger row must then come from the template. Single also needs the
                    // Microphone entry not to be a DuckerASC.
                    templates.SelectedItem = "t";
                    Raise(templates, "OnSelectionChangeCommitted", EventArgs.Empty);
                    TriggerList triggers = Child<TriggerList>(form, "triggerList");
                    triggers.removeTrigger(Sources(form).OfType<DuckerASC>().Single());

                    int second = audio.Start("sleep", "60");
                    audio.Write(first + " 0", second + " 0");
                    // The Microphone plus two sleep sessions gives three sources. The new session
                    // is listed last and becomes a trigger from "t".
                    StandIn.WaitFor(() => Sources(form).Count == 3);
                    DuckerASC added = (DuckerASC)Sources(form)[2];
                    Assert.True(added.Trigger);
                    Trigger row = (Trigger)Assert.Single(triggers._controlList);
                    bool onUiThread = false;
                    // Records whether Removed runs on the form's thread, since the process exit is
                    // noticed on another thread.
                    row.Removed += sender => onUiThread = !row.InvokeRequired;

                    System.Diagnostics.Process.GetProcessById(second).Kill();
                    // The killed process must leave both the source list and the trigger rows.
                    StandIn.WaitFor(() => Sources(form).Count == 2 && triggers._controlList.Count == 0);
                    Assert.True(onUiThread);
                    form.Close();
                }
            }
        }

        [Fact]
        public void ClosingReturnsVolumesUnregistersAndSavesTheSettings()
        {
            using (StandIn audio = new StandIn())
            {
                int[] pids = { audio.Start("sleep", "60"), audio.Start("tail", "-f /dev/null") };
                audio.Write(pids[0] + " 0.9", pids[1] + " 0.5 0.7");
                // The form is not in a using block because it is checked after Close and disposed
                // only at the end.
                MainForm form = Open();
                Make(form, "sleep", "triggerButton");
                DuckerASC target = (DuckerASC)Make(form, "tail", "targetButton");
                StandIn.WaitFor(() => target.Volume < 0.2f);
                // The settings file is deleted first, so its presence afterwards shows that Close
                // wrote it.
                File.Delete(Path.Combine(this.folder, "settings.json"));

                form.Close();
                // The target line's volume is 0.7, so closing has to return the ducked target from
                // below 0.2 to 0.7.
                Assert.Equal(0.7f, target.Volume);
                Assert.True(File.Exists(Path.Combine(this.folder, "settings.json")));
                int count = Logger.Log.Count;
                // Writing new lines after Close must log no "state change" entries, because the
                // sessions are unregistered.
                audio.Write(pids[0] + " 0", pids[1] + " 0.5 0.7");
                System.Threading.Thread.Sleep(400);
                for (int n = count; n < Logger.Log.Count; n++)
                {
                    Assert.DoesNotContain("state change", Logger.Log.getEntry(n).Text);
                }
                form.Dispose();
            }
        }
    }
}
