using System.Windows.Forms;
using Spectrum.Adapters.DMX.Components;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.XML;
using Spectrum.UI.RuntimeDesigner;
using System.ComponentModel;
using Spectrum.Adapters;

namespace Spectrum.UI.Controls
{
    public partial class DMX_DigitalDisplay : IXMLpersistable, ICustomTypeDescriptor, IDesignableControl, IDMX_Adaptable
    {
        private ImageList DigitalNumber;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox digit3;
        private System.Windows.Forms.PictureBox digit1;
        private System.Windows.Forms.PictureBox digit2;
        DMX_Adapter _adapter = null;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Unhooked from the adapter, which would otherwise keep updating the disposed digits.
            if (disposing) Adapter = null;
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Spectrum.UI.Controls.DMX_DigitalDisplay));
            this.DigitalNumber = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.digit2 = new System.Windows.Forms.PictureBox();
            this.digit3 = new System.Windows.Forms.PictureBox();
            this.digit1 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.digit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digit1)).BeginInit();
            this.SuspendLayout();
            // 
            // DigitalNumber
            // 
            this.DigitalNumber.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("DigitalNumber.ImageStream")));
            this.DigitalNumber.TransparentColor = System.Drawing.Color.Transparent;
            this.DigitalNumber.Images.SetKeyName(0, "0.jpg");
            this.DigitalNumber.Images.SetKeyName(1, "1.jpg");
            this.DigitalNumber.Images.SetKeyName(2, "2.jpg");
            this.DigitalNumber.Images.SetKeyName(3, "3.jpg");
            this.DigitalNumber.Images.SetKeyName(4, "4.jpg");
            this.DigitalNumber.Images.SetKeyName(5, "5.jpg");
            this.DigitalNumber.Images.SetKeyName(6, "6.jpg");
            this.DigitalNumber.Images.SetKeyName(7, "7.jpg");
            this.DigitalNumber.Images.SetKeyName(8, "8.jpg");
            this.DigitalNumber.Images.SetKeyName(9, "9.jpg");
            this.DigitalNumber.Images.SetKeyName(10, "Null.jpg");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.digit2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.digit3, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.digit1, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(60, 30);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // digit2
            // 
            this.digit2.BackColor = System.Drawing.Color.Transparent;
            this.digit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digit2.Image = ((System.Drawing.Image)(resources.GetObject("digit2.Image")));
            this.digit2.InitialImage = null;
            this.digit2.Location = new System.Drawing.Point(3, 3);
            this.digit2.Name = "digit2";
            this.digit2.Size = new System.Drawing.Size(14, 24);
            this.digit2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.digit2.TabIndex = 21;
            this.digit2.TabStop = false;
            // 
            // digit3
            // 
            this.digit3.BackColor = System.Drawing.Color.Transparent;
            this.digit3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digit3.Image = ((System.Drawing.Image)(resources.GetObject("digit3.Image")));
            this.digit3.InitialImage = null;
            this.digit3.Location = new System.Drawing.Point(23, 3);
            this.digit3.Name = "digit3";
            this.digit3.Size = new System.Drawing.Size(14, 24);
            this.digit3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.digit3.TabIndex = 22;
            this.digit3.TabStop = false;
            // 
            // digit1
            // 
            this.digit1.BackColor = System.Drawing.Color.Transparent;
            this.digit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.digit1.Image = ((System.Drawing.Image)(resources.GetObject("digit1.Image")));
            this.digit1.InitialImage = null;
            this.digit1.Location = new System.Drawing.Point(43, 3);
            this.digit1.Name = "digit1";
            this.digit1.Size = new System.Drawing.Size(14, 24);
            this.digit1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.digit1.TabIndex = 20;
            this.digit1.TabStop = false;
            // 
            // DMX_DigitalDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(60, 30);
            this.Name = "DMX_DigitalDisplay";
            this.Size = new System.Drawing.Size(60, 30);
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.digit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digit1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        DMX_Channel _channel = new DMX_Channel();

        public int Channel
        {
            get { return _channel.Value; }
            set { _channel.Value = value; }
        }
    }
}
