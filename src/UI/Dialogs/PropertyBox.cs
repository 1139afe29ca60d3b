using System.Windows.Forms;

namespace Spectrum.UI.Dialogs
{
    /// <summary>
    /// Dialog whose property grid, filling it, edits the object set as its SelectedObject.
    /// </summary>
    public partial class PropertyBox : Form
    {
        public PropertyBox()
        {
            InitializeComponent();
        }
    }
}
