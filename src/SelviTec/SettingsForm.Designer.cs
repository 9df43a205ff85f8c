namespace SelviTec
{
    partial class SettingsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ApplyButton = new System.Windows.Forms.Button();
            this.CloseButton = new System.Windows.Forms.Button();
            this.verticalTabControl1 = new UserControls.VerticalTabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.templateSettings1 = new UserControls.TemplateSettings();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.verticalTabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ApplyButton
            // 
            this.ApplyButton.Location = new System.Drawing.Point(401, 318);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyButton.TabIndex = 2;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ApplyButton_MouseClick);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(482, 318);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(75, 23);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // verticalTabControl1
            // 
            this.verticalTabControl1.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.verticalTabControl1.Controls.Add(this.tabPage1);
            this.verticalTabControl1.Controls.Add(this.tabPage2);
            this.verticalTabControl1.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.verticalTabControl1.ItemSize = new System.Drawing.Size(25, 100);
            this.verticalTabControl1.Location = new System.Drawing.Point(3, 3);
            this.verticalTabControl1.Multiline = true;
            this.verticalTabControl1.Name = "verticalTabControl1";
            this.verticalTabControl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.verticalTabControl1.SelectedIndex = 0;
            this.verticalTabControl1.Size = new System.Drawing.Size(563, 311);
            this.verticalTabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.verticalTabControl1.TabIndex = 4;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.templateSettings1);
            this.tabPage1.Location = new System.Drawing.Point(104, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(455, 303);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Templates";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // templateSettings1
            // 
            this.templateSettings1.DefaultTemplateName = "";
            this.templateSettings1.Location = new System.Drawing.Point(6, 6);
            this.templateSettings1.Name = "templateSettings1";
            this.templateSettings1.Size = new System.Drawing.Size(443, 294);
            this.templateSettings1.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(104, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(455, 303);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "???";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(569, 353);
            this.Controls.Add(this.verticalTabControl1);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.ApplyButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.Load += new System.EventHandler(this.SettingsForm_Load);
            this.verticalTabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Button CloseButton;
        private UserControls.VerticalTabControl verticalTabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private UserControls.TemplateSettings templateSettings1;
    }
}
