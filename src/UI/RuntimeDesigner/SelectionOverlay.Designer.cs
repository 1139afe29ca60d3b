namespace Spectrum.UI.RuntimeDesigner
{
    partial class SelectionOverlay
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel HandleBR;
        private System.Windows.Forms.Panel HandleBC;
        private System.Windows.Forms.Panel HandleRC;
        private System.Windows.Forms.Panel MoveBox;
        private System.Windows.Forms.ContextMenuStrip RightClickMenu;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem EditToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.HandleBR = new System.Windows.Forms.Panel();
            this.HandleBC = new System.Windows.Forms.Panel();
            this.HandleRC = new System.Windows.Forms.Panel();
            this.MoveBox = new System.Windows.Forms.Panel();
            this.RightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.EditToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RightClickMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // HandleBR
            // 
            this.HandleBR.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.HandleBR.BackColor = System.Drawing.Color.White;
            this.HandleBR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HandleBR.Location = new System.Drawing.Point(166, 137);
            this.HandleBR.Margin = new System.Windows.Forms.Padding(0);
            this.HandleBR.Name = "HandleBR";
            this.HandleBR.Size = new System.Drawing.Size(8, 8);
            this.HandleBR.TabIndex = 1;
            this.HandleBR.Visible = false;
            this.HandleBR.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleBR_MouseMove);
            this.HandleBR.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseDown);
            this.HandleBR.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseUp);
            // 
            // HandleBC
            // 
            this.HandleBC.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.HandleBC.BackColor = System.Drawing.Color.White;
            this.HandleBC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HandleBC.Location = new System.Drawing.Point(83, 137);
            this.HandleBC.Margin = new System.Windows.Forms.Padding(0);
            this.HandleBC.Name = "HandleBC";
            this.HandleBC.Size = new System.Drawing.Size(8, 8);
            this.HandleBC.TabIndex = 2;
            this.HandleBC.Visible = false;
            this.HandleBC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleBC_MouseMove);
            this.HandleBC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseDown);
            this.HandleBC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseUp);
            // 
            // HandleRC
            // 
            this.HandleRC.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.HandleRC.BackColor = System.Drawing.Color.White;
            this.HandleRC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HandleRC.Location = new System.Drawing.Point(166, 68);
            this.HandleRC.Margin = new System.Windows.Forms.Padding(0);
            this.HandleRC.Name = "HandleRC";
            this.HandleRC.Size = new System.Drawing.Size(8, 8);
            this.HandleRC.TabIndex = 2;
            this.HandleRC.Visible = false;
            this.HandleRC.MouseMove += new System.Windows.Forms.MouseEventHandler(this.HandleRC_MouseMove);
            this.HandleRC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseDown);
            this.HandleRC.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle_MouseUp);
            // 
            // MoveBox
            // 
            this.MoveBox.BackColor = System.Drawing.Color.Transparent;
            this.MoveBox.BackgroundImage = global::Spectrum.Properties.Resources.movebox;
            this.MoveBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.MoveBox.Location = new System.Drawing.Point(0, 0);
            this.MoveBox.Margin = new System.Windows.Forms.Padding(0);
            this.MoveBox.Name = "MoveBox";
            this.MoveBox.Size = new System.Drawing.Size(15, 15);
            this.MoveBox.TabIndex = 3;
            this.MoveBox.Visible = false;
            this.MoveBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveBox_MouseMove);
            this.MoveBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveBox_MouseDown);
            this.MoveBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveBox_MouseUp);
            // 
            // RightClickMenu
            // 
            this.RightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.RightClickMenu.Name = "RightClickMenu";
            this.RightClickMenu.Size = new System.Drawing.Size(153, 70);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // EditToolStripMenuItem
            // 
            this.EditToolStripMenuItem.Name = "EditToolStripMenuItem";
            this.EditToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.EditToolStripMenuItem.Text = "Edit";
            this.EditToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.EditToolStripMenuItem.Click += new System.EventHandler(this.EditToolStripMenuItem_Click);
            // 
            // SelectionOverlay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.HotTrack;
            this.ContextMenuStrip = this.RightClickMenu;
            this.Controls.Add(this.MoveBox);
            this.Controls.Add(this.HandleRC);
            this.Controls.Add(this.HandleBC);
            this.Controls.Add(this.HandleBR);
            this.MinimumSize = new System.Drawing.Size(50, 50);
            this.Name = "SelectionOverlay";
            this.Size = new System.Drawing.Size(174, 145);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MoveBox_MouseMove);
            this.GotFocus += new System.EventHandler(this.ControlGotFocus);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MoveBox_MouseDown);
            this.LostFocus += new System.EventHandler(this.ControlLostFocus);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MoveBox_MouseUp);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SelectionOverlay_KeyDown);
            this.RightClickMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
