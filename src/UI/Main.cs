using System;
using System.Windows.Forms;
using Spectrum.Adapters.MacroEngine;
using Spectrum.Adapters.XML;
using Spectrum.Data;
using Spectrum.UI.Controls;
using Spectrum.UI.Dialogs;

namespace Spectrum.UI
{
    /// <summary>
    /// The main window: an MDI container of panels, with a tool strip that opens and saves panels,
    /// adds controls to the active panel, adds macros and switches the panel's designer on and off.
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

        // The schedule is edited, started and stopped in a property box beside the main window.
        private void AddMacroButton_Click(object sender, EventArgs e)
        {
            MacroEventSchedule schedule = new MacroEventSchedule();
            schedule.Adapter = StaticItems.DMX_AdapterManager.Adapters[0];
            PropertyBox box = new PropertyBox() { Text = "Macro", PropertyGrid = { SelectedObject = schedule } };
            // A schedule that stops by itself changes Active on its own thread, maybe after the box closed.
            schedule.ActivityChanged += delegate { if (box.IsHandleCreated) box.BeginInvoke(new MethodInvoker(box.PropertyGrid.Refresh)); };
            box.Show(this);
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
