using System.Windows.Forms;
using Spectrum.Adapters.DMX;
using Spectrum.Data;
using Spectrum.UI.RuntimeDesigner;

namespace Spectrum.UI
{
    /// <summary>
    /// Panel of the main window: a DesignerForm that is its own design container.
    /// </summary>
    public class DesignPanel : DesignerForm, IDesigner
    {
        public DesignPanel()
        {
            Text = "Panel";
            ClientSize = new System.Drawing.Size(600, 400);
        }

        public Control DesignContainer
        {
            get { return this; }
        }

        /// <summary>
        /// Adds a DMX control to the panel, bound to the first DMX adapter.
        /// </summary>
        public void AddDMXControl(Control c)
        {
            Add_Control(c);
            ((IDMX_Adaptable)c).Adapter = StaticItems.DMX_AdapterManager.Adapters[0];
        }
    }
}
