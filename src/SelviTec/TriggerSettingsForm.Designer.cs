namespace SelviTec
{
    partial class TriggerSettingsForm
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
            this.duckPercentLabel = new System.Windows.Forms.Label();
            this.duckPercentKnob = new UserControls.RotaryButton();
            this.attackLabel = new System.Windows.Forms.Label();
            this.attackKnob = new UserControls.RotaryButton();
            this.sustainLabel = new System.Windows.Forms.Label();
            this.sustainKnob = new UserControls.RotaryButton();
            this.releaseLabel = new System.Windows.Forms.Label();
            this.releaseKnob = new UserControls.RotaryButton();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // duckPercentLabel
            // 
            this.duckPercentLabel.AutoSize = true;
            this.duckPercentLabel.Location = new System.Drawing.Point(12, 9);
            this.duckPercentLabel.Name = "duckPercentLabel";
            this.duckPercentLabel.TabIndex = 0;
            this.duckPercentLabel.Text = "Duck level";
            // 
            // duckPercentKnob
            // 
            this.duckPercentKnob.Location = new System.Drawing.Point(12, 28);
            this.duckPercentKnob.Name = "duckPercentKnob";
            this.duckPercentKnob.Size = new System.Drawing.Size(80, 80);
            this.duckPercentKnob.TabIndex = 1;
            this.duckPercentKnob.Changed += new UserControls.RotaryButton.ChangedEventHandler(this.duckPercentKnob_Changed);
            // 
            // attackLabel
            // 
            this.attackLabel.AutoSize = true;
            this.attackLabel.Location = new System.Drawing.Point(108, 9);
            this.attackLabel.Name = "attackLabel";
            this.attackLabel.TabIndex = 2;
            this.attackLabel.Text = "Attack";
            // 
            // attackKnob
            // 
            this.attackKnob.Location = new System.Drawing.Point(108, 28);
            this.attackKnob.Name = "attackKnob";
            this.attackKnob.Size = new System.Drawing.Size(80, 80);
            this.attackKnob.TabIndex = 3;
            this.attackKnob.Changed += new UserControls.RotaryButton.ChangedEventHandler(this.attackKnob_Changed);
            // 
            // sustainLabel
            // 
            this.sustainLabel.AutoSize = true;
            this.sustainLabel.Location = new System.Drawing.Point(204, 9);
            this.sustainLabel.Name = "sustainLabel";
            this.sustainLabel.TabIndex = 4;
            this.sustainLabel.Text = "Sustain";
            // 
            // sustainKnob
            // 
            this.sustainKnob.Location = new System.Drawing.Point(204, 28);
            this.sustainKnob.Name = "sustainKnob";
            this.sustainKnob.Size = new System.Drawing.Size(80, 80);
            this.sustainKnob.TabIndex = 5;
            this.sustainKnob.Changed += new UserControls.RotaryButton.ChangedEventHandler(this.sustainKnob_Changed);
            // 
            // releaseLabel
            // 
            this.releaseLabel.AutoSize = true;
            this.releaseLabel.Location = new System.Drawing.Point(300, 9);
            this.releaseLabel.Name = "releaseLabel";
            this.releaseLabel.TabIndex = 6;
            this.releaseLabel.Text = "Release";
            // 
            // releaseKnob
            // 
            this.releaseKnob.Location = new System.Drawing.Point(300, 28);
            this.releaseKnob.Name = "releaseKnob";
            this.releaseKnob.Size = new System.Drawing.Size(80, 80);
            this.releaseKnob.TabIndex = 7;
            this.releaseKnob.Changed += new UserControls.RotaryButton.ChangedEventHandler(this.releaseKnob_Changed);
            // 
            // closeButton
            // 
            this.closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.closeButton.Location = new System.Drawing.Point(317, 118);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 8;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // TriggerSettingsForm
            // 
            this.AcceptButton = this.closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 153);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.releaseKnob);
            this.Controls.Add(this.releaseLabel);
            this.Controls.Add(this.sustainKnob);
            this.Controls.Add(this.sustainLabel);
            this.Controls.Add(this.attackKnob);
            this.Controls.Add(this.attackLabel);
            this.Controls.Add(this.duckPercentKnob);
            this.Controls.Add(this.duckPercentLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TriggerSettingsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label duckPercentLabel;
        private UserControls.RotaryButton duckPercentKnob;
        private System.Windows.Forms.Label attackLabel;
        private UserControls.RotaryButton attackKnob;
        private System.Windows.Forms.Label sustainLabel;
        private UserControls.RotaryButton sustainKnob;
        private System.Windows.Forms.Label releaseLabel;
        private UserControls.RotaryButton releaseKnob;
    }
}
