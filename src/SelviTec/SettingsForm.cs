/*
 * Shows a settings dialog for a DuckerLibrary Settings object. On load, the template control is
 * filled from its template dictionary and default template name. Apply writes the chosen default
 * back, removes the templates the control marked for removal, and then raises ApplyChanges; Close
 * only closes the form.
 */
using System;
using System.Windows.Forms;
using DuckerLibrary;

namespace SelviTec
{
    public partial class SettingsForm : Form
    {
        public delegate void ApplyChangesEventHandler(object sender);
        public event ApplyChangesEventHandler ApplyChanges;
        public Settings DefaultSettings { get; set; }

        public SettingsForm(Settings set)
        {
            InitializeComponent();
            // Starts as None so the caller can tell an Apply from a plain close. When the form is
            // shown with ShowDialog, setting OK in Apply also closes it.
            DialogResult = DialogResult.None;
            DefaultSettings = set;
        }

        private void SettingsForm_Load(object sender, EventArgs e)
        {
            this.SetMenuItems();
        }

        private void ApplyButton_MouseClick(object sender, MouseEventArgs e) {
            DialogResult = DialogResult.OK;
            // Changes are saved before ApplyChanges fires, so subscribers read the updated
            // settings.
            this.SaveChanges();
            if (ApplyChanges != null)
            {
                ApplyChanges(this);
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SetMenuItems() {
            this.templateSettings1.SetDictionary(DefaultSettings.TemplateDictionary);
            this.templateSettings1.DefaultTemplateName = DefaultSettings.DefaultTemplate;
        }

        private void SaveChanges()
        {
            this.DefaultSettings.DefaultTemplate = this.templateSettings1.DefaultTemplateName;
            foreach (string TemplateName in this.templateSettings1.ToRemove())
            {
                this.DefaultSettings.RemoveTemplate(TemplateName);
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
