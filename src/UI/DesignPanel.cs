using System.Windows.Forms;
using System.Xml;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.XML;
using Spectrum.Data;
using Spectrum.UI.RuntimeDesigner;

namespace Spectrum.UI
{
    /// <summary>
    /// Panel of the main window: a DesignerForm that is its own design container, saved to and
    /// opened from .spm files with the controls on it.
    /// </summary>
    public class DesignPanel : DesignerForm, IDesigner, IXMLpersistable
    {
        public DesignPanel()
        {
            Text = "Panel";
            ClientSize = new System.Drawing.Size(600, 400);
        }

        /// <summary>
        /// Restores what XML_Persist wrote: each control, bound to the first DMX adapter.
        /// </summary>
        public DesignPanel(XmlDocument doc, XmlElement node)
            : this()
        {
            foreach (XmlElement control in node.ChildNodes)
                AddDMXControl((Control)XML_Persister.BuildObject(control.Name, new object[] { doc, control }));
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

        public void XML_Persist(XmlDocument doc, XmlNode parent)
        {
            XmlNode node = doc.AppendChild(doc.CreateElement(GetType().FullName));
            // Back to front, so that adding them in this order on opening stacks them the same way.
            for (int i = Controls.Count - 1; i >= 0; i--)
                if (Controls[i] is IXMLpersistable)
                    ((IXMLpersistable)Controls[i]).XML_Persist(doc, node);
        }
    }
}
