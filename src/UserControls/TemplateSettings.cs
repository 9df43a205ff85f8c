using System;
using System.Collections.Generic;
using System.Windows.Forms;

using DuckerLibrary;

namespace UserControls
{
    /// <summary>
    /// Lists the template names; the user sets the selected one as the default or removes it.
    /// Nothing is written back here: the owner reads DefaultTemplateName and ToRemove.
    /// </summary>
    public partial class TemplateSettings : UserControl
    {
        private string defaultTemplateName = "";
        private List<string> removed = new List<string>();

        public TemplateSettings()
        {
            InitializeComponent();
        }

        public string DefaultTemplateName
        {
            get { return defaultTemplateName; }
            set
            {
                defaultTemplateName = value;
                defaultLabel.Text = "Default: " + value;
            }
        }

        /// <summary>
        /// Shows the dictionary's names and forgets earlier removals.
        /// </summary>
        public void SetDictionary(Dictionary<string, List<TemplateDASC>> templates)
        {
            templateListBox.Items.Clear();
            foreach (string name in templates.Keys)
            {
                templateListBox.Items.Add(name);
            }
            removed.Clear();
        }

        /// <summary>
        /// The names the user removed from the list.
        /// </summary>
        public List<string> ToRemove()
        {
            return new List<string>(removed);
        }

        private void defaultButton_Click(object sender, EventArgs e)
        {
            if (templateListBox.SelectedItem != null)
            {
                DefaultTemplateName = (string)templateListBox.SelectedItem;
            }
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            if (templateListBox.SelectedItem != null)
            {
                removed.Add((string)templateListBox.SelectedItem);
                templateListBox.Items.Remove(templateListBox.SelectedItem);
            }
        }
    }
}
