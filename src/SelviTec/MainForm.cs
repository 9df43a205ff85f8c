using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DuckerLibrary;
using UserControls;

namespace SelviTec
{
    /// <summary>
    /// The main window: the audio sources, the trigger and target rows, the templates and the log.
    /// </summary>
    public partial class MainForm : Form
    {
        private const string SettingsFile = "settings.json";
        private readonly string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SelviTec");
        private Ducker ducker;
        private Settings settings;
        private int logCount;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handle exists here, so the session events that arrive off the UI thread can be
        /// marshalled with Invoke.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.ducker = new Ducker();
            this.settings = SaveLoad.LoadSettings(this.folder, SettingsFile);
            if (this.settings == null)
            {
                this.settings = new Settings();
                SaveLoad.SaveSettings(this.folder, SettingsFile, this.settings);
            }
            this.ducker.NewSession += new Ducker.NewSessionEventHandler(this.ducker_NewSession);
            this.ducker.ProcessClosed += new Ducker.ProcessClosedEventHandler(this.ducker_ProcessClosed);
            if (this.ducker.Mic != null)
            {
                this.sourceListBox.Items.Add(this.ducker.Mic);
            }
            foreach (DuckerASC session in this.ducker.AudioSessions.ToArray())
            {
                this.sourceListBox.Items.Add(session);
            }
            this.RefreshTemplateNames();
            if (this.settings.TemplateDictionary.ContainsKey(this.settings.DefaultTemplate))
            {
                this.ApplyTemplate(this.settings.DefaultTemplate);
            }
            this.timer1.Start();
        }

        private void ducker_NewSession(DuckerASC newSession)
        {
            this.Invoke((MethodInvoker)delegate
            {
                if (!this.sourceListBox.Items.Contains(newSession))
                {
                    this.sourceListBox.Items.Add(newSession);
                    this.AddRows(newSession);
                }
            });
        }

        /// <summary>
        /// The session's rows remove themselves; its volume is restored by the session.
        /// </summary>
        private void ducker_ProcessClosed(DuckerASC Session)
        {
            this.Invoke((MethodInvoker)delegate
            {
                this.sourceListBox.Items.Remove(Session);
            });
        }

        private void AddTrigger(Trigger trigger)
        {
            trigger.SettingsClicked += new Trigger.SettingsEventHandler(this.trigger_SettingsClicked);
            this.triggerList.addTrigger(trigger);
        }

        /// <summary>
        /// Gives a session the rows its Trigger and Target flags ask for.
        /// </summary>
        private void AddRows(DuckerASC session)
        {
            if (session.Trigger)
            {
                this.AddTrigger(new Trigger(session));
            }
            if (session.Target)
            {
                this.targetList.addTarget(new Target(session));
            }
        }

        private void trigger_SettingsClicked(object sender)
        {
            using (TriggerSettingsForm dialog = new TriggerSettingsForm(((Trigger)sender).Source))
            {
                dialog.ShowDialog(this);
            }
        }

        private void triggerButton_Click(object sender, EventArgs e)
        {
            if (this.sourceListBox.SelectedItem is DuckerASC session)
            {
                this.AddTrigger(new Trigger(session));
            }
            else if (this.sourceListBox.SelectedItem is Microphone mic)
            {
                this.AddTrigger(new Trigger(mic));
            }
        }

        private void targetButton_Click(object sender, EventArgs e)
        {
            if (this.sourceListBox.SelectedItem is DuckerASC session)
            {
                this.targetList.addTarget(new Target(session));
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            this.ducker.Tick(this.timer1.Interval);
            this.triggerList.setPeaks();
            this.targetList.setVolumes();
            while (this.logCount < Logger.Log.Count)
            {
                this.logListBox.Items.Add(Logger.Log.getEntry(this.logCount++).Text);
                this.logListBox.TopIndex = this.logListBox.Items.Count - 1;
            }
        }

        private void RefreshTemplateNames()
        {
            this.templateComboBox.Items.Clear();
            foreach (string name in this.settings.TemplateDictionary.Keys)
            {
                this.templateComboBox.Items.Add(name);
            }
        }

        /// <summary>
        /// Applies the template and rebuilds the rows from the sources' Trigger and Target flags.
        /// </summary>
        private void ApplyTemplate(string name)
        {
            this.ducker.Settings(name, this.settings);
            this.templateComboBox.Text = name;
            this.triggerList.Clear();
            this.targetList.Clear();
            if (this.ducker.Mic != null && this.ducker.Mic.Trigger)
            {
                this.AddTrigger(new Trigger(this.ducker.Mic));
            }
            foreach (DuckerASC session in this.ducker.AudioSessions.ToArray())
            {
                this.AddRows(session);
            }
        }

        private void templateComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ApplyTemplate((string)this.templateComboBox.SelectedItem);
        }

        /// <summary>
        /// Stores the templates under the name and tells whether it did; a repeat is refused, naming
        /// the template that holds them.
        /// </summary>
        private bool AddTemplate(string name, List<TemplateDASC> templates)
        {
            if (this.settings.AddTemplate(name, templates))
            {
                SaveLoad.SaveSettings(this.folder, SettingsFile, this.settings, true);
                this.RefreshTemplateNames();
                this.statusLabel.Text = "Template " + name + " saved.";
                return true;
            }
            this.statusLabel.Text = "Template " + this.settings.TemplateName(templates) + " already holds these.";
            return false;
        }

        private void saveTemplateButton_Click(object sender, EventArgs e)
        {
            this.AddTemplate(this.templateComboBox.Text, SaveLoad.Templates(this.ducker.AudioSessions, this.ducker.Mic));
        }

        internal void ExportTemplate(string path)
        {
            SaveLoad.Save(path, this.ducker.AudioSessions, this.ducker.Mic);
        }

        internal void ImportTemplate(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            if (this.AddTemplate(name, SaveLoad.Load(path)))
            {
                this.ApplyTemplate(name);
            }
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Templates (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ExportTemplate(dialog.FileName);
                }
            }
        }

        private void importButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Templates (*.json)|*.json" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    this.ImportTemplate(dialog.FileName);
                }
            }
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            using (SettingsForm dialog = new SettingsForm(this.settings))
            {
                dialog.ApplyChanges += new SettingsForm.ApplyChangesEventHandler(this.settingsForm_ApplyChanges);
                dialog.ShowDialog(this);
            }
        }

        private void settingsForm_ApplyChanges(object sender)
        {
            SaveLoad.SaveSettings(this.folder, SettingsFile, this.settings, true);
            this.RefreshTemplateNames();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.timer1.Stop();
            this.ducker.ReturnVolumes();
            this.ducker.UnRegister();
            SaveLoad.SaveSettings(this.folder, SettingsFile, this.settings, true);
        }
    }
}
