/*
 * Creates the control and shows an integer on its three picture boxes, with one digit image in
 * each box.
 */
using System;
using System.Windows.Forms;
using Spectrum.Adapters.DMX.Components;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.XML;
using Spectrum.UI.RuntimeDesigner;

namespace Spectrum.UI.Controls
{
    public partial class DMX_DigitalDisplay : UserControl
    {
        public DMX_DigitalDisplay()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the boxes from right to left: the last box in the panel's collection, the
        /// rightmost column, gets the last digit, and boxes left over get image 10. Example: 42
        /// gives image 10, 4, 2, and 1234 shows 234 because there are only three boxes. A negative
        /// value puts image 10 in every box.
        /// </summary>
        private void SetImages(int Value)
        {
            if (Value >= 0)
            {
                char[] CharArray = Value.ToString().ToCharArray();
                int CharIndex = CharArray.Length - 1;
                PictureBox control;
                for (int i = (tableLayoutPanel1.Controls.Count - 1); i >= 0; i--)
                {

                    control = (PictureBox)tableLayoutPanel1.Controls[i];
                    // Each read of the image list gives a new copy, so the one shown until now is
                    // disposed.
                    if (control.Image != null) control.Image.Dispose();
                    if (CharIndex >= 0)
                        control.Image = DigitalNumber.Images[Convert.ToInt32(CharArray[CharIndex].ToString())];
                    else
                        control.Image = DigitalNumber.Images[10];
                    CharIndex--;
                }
            }
            else
            {
                foreach (var c in tableLayoutPanel1.Controls)
                {
                    PictureBox pb = (PictureBox)c;
                    pb.Image = DigitalNumber.Images[10];
                }
            }
        }

    }
}
