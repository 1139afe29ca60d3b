namespace Spectrum.UI
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip ToolStrip;
        private System.Windows.Forms.ToolStripButton OpenButton;
        private System.Windows.Forms.ToolStripButton SaveButton;
        private System.Windows.Forms.ToolStripButton AddDisplayButton;
        private System.Windows.Forms.ToolStripButton AddJoystickButton;
        private System.Windows.Forms.ToolStripButton AddMacroButton;
        private System.Windows.Forms.ToolStripButton DesignButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.OpenButton = new System.Windows.Forms.ToolStripButton();
            this.SaveButton = new System.Windows.Forms.ToolStripButton();
            this.AddDisplayButton = new System.Windows.Forms.ToolStripButton();
            this.AddJoystickButton = new System.Windows.Forms.ToolStripButton();
            this.AddMacroButton = new System.Windows.Forms.ToolStripButton();
            this.DesignButton = new System.Windows.Forms.ToolStripButton();
            this.ToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ToolStrip
            // 
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenButton,
            this.SaveButton,
            this.AddDisplayButton,
            this.AddJoystickButton,
            this.AddMacroButton,
            this.DesignButton});
            this.ToolStrip.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new System.Drawing.Size(800, 25);
            this.ToolStrip.TabIndex = 0;
            // 
            // OpenButton
            // 
            this.OpenButton.Name = "OpenButton";
            this.OpenButton.Text = "Open";
            this.OpenButton.Click += new System.EventHandler(this.OpenButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Image = global::Spectrum.Properties.Resources.SaveButton;
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Text = "Save";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // AddDisplayButton
            // 
            this.AddDisplayButton.Image = global::Spectrum.Properties.Resources.Add_Display;
            this.AddDisplayButton.Name = "AddDisplayButton";
            this.AddDisplayButton.Text = "Add Display";
            this.AddDisplayButton.Click += new System.EventHandler(this.AddDisplayButton_Click);
            // 
            // AddJoystickButton
            // 
            this.AddJoystickButton.Image = global::Spectrum.Properties.Resources.Add_Joystick;
            this.AddJoystickButton.Name = "AddJoystickButton";
            this.AddJoystickButton.Text = "Add Joystick";
            this.AddJoystickButton.Click += new System.EventHandler(this.AddJoystickButton_Click);
            // 
            // AddMacroButton
            // 
            this.AddMacroButton.Image = global::Spectrum.Properties.Resources.Add_Macro;
            this.AddMacroButton.Name = "AddMacroButton";
            this.AddMacroButton.Text = "Add Macro";
            this.AddMacroButton.Click += new System.EventHandler(this.AddMacroButton_Click);
            // 
            // DesignButton
            // 
            this.DesignButton.Image = global::Spectrum.Properties.Resources.DesignButton;
            this.DesignButton.Name = "DesignButton";
            this.DesignButton.Text = "Design";
            this.DesignButton.Click += new System.EventHandler(this.DesignButton_Click);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.ToolStrip);
            this.IsMdiContainer = true;
            this.Name = "Main";
            this.Text = "Spectrum";
            this.Load += new System.EventHandler(this.Main_Load);
            this.MdiChildActivate += new System.EventHandler(this.ShowDesignState);
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
