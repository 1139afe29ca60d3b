/*
 * Connects the three-digit display to a DMX adapter, to XML save and load, and to property
 * browsing. Setting Adapter subscribes DMX_DataChanged. That handler reads the adapter's value for
 * this control's channel and passes it to SetImages for drawing. XML_Persist writes position, size
 * and channel under an element named by the full type name, and the XmlElement constructor reads
 * the same names back. The ICustomTypeDescriptor members use the default reflection description.
 * Only the overload of GetProperties that takes attributes hides the listed properties.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Collections;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters;
using Spectrum.Adapters.XML;
using Spectrum.UI.RuntimeDesigner;

namespace Spectrum.UI.Controls
{
    public partial class DMX_DigitalDisplay : IXMLpersistable, ICustomTypeDescriptor, IDesignableControl, IDMX_Adaptable
    {
        /// <summary>
        /// Builds a new collection with every descriptor of pdc whose Name is not in the list
        /// below. pdc itself is not changed, and listed names the control does not have make no
        /// difference.
        /// </summary>
        private PropertyDescriptorCollection FilterProperties(PropertyDescriptorCollection pdc)
        {
            string[] filterProperties = new string[] {  "AccessibleDescription",
                                                        "AccessibleName",
                                                        "AccessibleRole",
                                                        "Adapter",              //Adapter property custom implemented so as to notify the adapter when changed and to initialise when the adapter is set
                                                        "BackColor", 
                                                        "BackgroundImage", 
                                                        "BackgroundImageLayout",
                                                        "BorderStyle",
                                                        "Cursor", 
                                                        "Font", 
                                                        "ForeColor", 
                                                        "RightToLeft", 
                                                        "UseWaitCursor",
                                                        "AllowDrop", 
                                                        "AutoValidate", 
                                                        "ContextMenuStrip", 
                                                        "Enabled", 
                                                        "ImeMode", 
                                                        "TabIndex", 
                                                        "TabStop", 
                                                        "Visible",
                                                        "DataBindings", 
                                                        "Tag", 
                                                        "CausesValidation", 
                                                        "AutoScroll", 
                                                        "AutoScrollMargin",
                                                        "AutoScrollMinSize", 
                                                        "AutoSize", 
                                                        "AutoSizeMode", 
                                                        "Margin", 
                                                        "Padding", 
                                                        "MinimumSize", 
                                                        "MaximumSize",
                                                        "Anchor", 
                                                        "Dock"};
            ArrayList f = new ArrayList();
            PropertyDescriptorCollection newCollection = new PropertyDescriptorCollection(new PropertyDescriptor[] { });

            foreach (string s in filterProperties)
                f.Add(s);

            foreach (PropertyDescriptor p in pdc)
            {
                if (!f.Contains(p.Name))
                    newCollection.Add(p);
            }

            return newCollection;
        }

        /// <summary>
        /// Adds one child element to parent, with X, Y, Width and Height as attributes and Channel
        /// as a child element. The XmlElement constructor below reads back exactly these names.
        /// </summary>
        public void XML_Persist(XmlDocument doc, XmlNode parent)
        {
            XmlNode node = parent.AppendChild(doc.CreateElement(GetType().FullName));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "X", Left));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "Y", Top));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "Width", Width));
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "Height", Height));
            node.AppendChild(XML_Persister.SetElement(doc, "Channel", Channel));
        }

        /// <summary>
        /// Restores what XML_Persist wrote.
        /// </summary>
        public DMX_DigitalDisplay(XmlDocument doc, XmlElement node)
            : this()
        {
            // : this() runs InitializeComponent first, so these values replace the designer
            // defaults. int.Parse throws if a stored value is not an integer, and the exception
            // leaves the constructor.
            Location = new System.Drawing.Point(int.Parse(XML_Persister.getAttribute(node, "X")), int.Parse(XML_Persister.getAttribute(node, "Y")));
            Size = new System.Drawing.Size(int.Parse(XML_Persister.getAttribute(node, "Width")), int.Parse(XML_Persister.getAttribute(node, "Height")));
            // Channel is read as element text, not as an attribute, which matches how XML_Persist
            // wrote it.
            Channel = int.Parse(node["Channel"].InnerText);
        }

        /// <summary>
        /// Passing true makes TypeDescriptor describe the control by reflection and skip this
        /// ICustomTypeDescriptor, so these members do not call back into themselves.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// This is the only member that applies the filter, so callers that pass attributes see the
        /// reduced property list.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return FilterProperties(TypeDescriptor.GetProperties(this, attributes, true));
        }

        /// <summary>
        /// Returns the full set without filtering, so callers of this overload still see Adapter
        /// and the other listed names.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }

        /// <summary>
        /// Every descriptor is bound to this control itself.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public DMX_Adapter Adapter
        {
            get
            {
                return _adapter;
            }
            // Unsubscribing before reassigning means that setting the same adapter again leaves
            // exactly one subscription, because the -= removes the earlier delegate: delegates on
            // the same method and target compare equal. Setting null only unsubscribes, and the
            // digits keep their last images.
            set
            {
                if (_adapter != null)
                    _adapter.DMX_DataChanged -= new EventHandler(this.DMX_DataChanged);
                _adapter = value;
                if (_adapter != null)
                {
                    DMX_DataChanged(this, new EventArgs());                                     //trigger changed event to force update after setting adapter
                    _adapter.DMX_DataChanged += new EventHandler(this.DMX_DataChanged);
                }
            }
        }

        /// <summary>
        /// Handles the adapter's event, and the Adapter setter also calls it once directly. It
        /// assumes _adapter is set, and sends the current value of this control's channel to
        /// SetImages.
        /// </summary>
        public void DMX_DataChanged(object o, EventArgs e)
        {
            SetImages(_adapter.GetData(_channel).Value);
        }

    }
}
