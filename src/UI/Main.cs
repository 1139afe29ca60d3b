using System;
using System.Windows.Forms;
using Spectrum.Adapters.XML;
using Spectrum.UI.Controls;

namespace Spectrum.UI
{
    /// <summary>
    /// The main window: an MDI container of panels, with a tool strip that adds controls to the
    /// active panel and switches its designer on and off.
    /// </summary>
    public partial class Main : Form
    {
        public Main()
        {
            InitializeComponent();
        }

        private DesignPanel ActivePanel
        {
            get { return ActiveMdiChild as DesignPanel; }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            DesignPanel panel = new DesignPanel();
            panel.MdiParent = this;
            panel.Show();
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            // A cancelled dialog returns null.
            DesignPanel panel = XML_Persister.OpenFile() as DesignPanel;
            if (panel == null) return;
            panel.MdiParent = this;
            panel.Show();
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            XML_Persister.SaveFile(ActivePanel);
        }

        private void AddDisplayButton_Click(object sender, EventArgs e)
        {
            if (ActivePanel != null) ActivePanel.AddDMXControl(new DMX_DigitalDisplay());
        }

        private void AddJoystickButton_Click(object sender, EventArgs e)
        {
            if (ActivePanel != null) ActivePanel.AddDMXControl(new DMX_Joystick());
        }

        private void DesignButton_Click(object sender, EventArgs e)
        {
            if (ActivePanel != null) ActivePanel.Designing = !ActivePanel.Designing;
            ShowDesignState(sender, e);
        }

        // The Design button is pressed while the active panel is designing.
        private void ShowDesignState(object sender, EventArgs e)
        {
            DesignButton.Checked = ActivePanel != null && ActivePanel.Designing;
        }
    }
}
