/*
 * Tests the XML persister in three ways. A design panel holding a digital display and a joystick
 * is saved to a temporary file, checked as raw XML, then read back through the non-public
 * DeserializeObject. The static helpers are compared with exact markup. BuildObject is checked to
 * reject a type it cannot persist.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Spectrum.Adapters.XML;
using Spectrum.Data;
using Spectrum.UI;
using Spectrum.UI.Controls;
using Xunit;

namespace Spectrum.Tests
{
    /// <summary>
    /// Membership in this collection gives the tests the shared program fixture, which starts the
    /// program and its adapter manager; the adapter check below depends on that.
    /// </summary>
    [Collection("Program")]
    public class PersistenceTests
    {
        [Fact]
        public void SavedPanelOpensWithTheSameControlsAndSettings()
        {
            DesignPanel panel = new DesignPanel();
            DMX_DigitalDisplay display = new DMX_DigitalDisplay() { Location = new Point(20, 30), Size = new Size(80, 40), Channel = 12 };
            DMX_Joystick joystick = new DMX_Joystick() { Location = new Point(150, 10), Size = new Size(160, 150), ChannelX = 13, ChannelY = 14, Label = "Pan & Tilt" };
            panel.AddDMXControl(display);
            panel.AddDMXControl(joystick);
            // GetTempFileName creates an empty file on disk, which is why the finally block
            // deletes it even when an assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                XML_Persister.SaveFile(path, panel);
                XmlDocument saved = new XmlDocument();
                saved.Load(path);
                Assert.Equal("Spectrum.UI.DesignPanel", saved.DocumentElement.Name);
                // Each control is written as a child element named by its full type name, with
                // Channel as a nested text element.
                Assert.Equal("12", saved.DocumentElement["Spectrum.UI.Controls.DMX_DigitalDisplay"]["Channel"].InnerText);

                // DeserializeObject is non-public and static, so it is reached by reflection with
                // the file path as its only argument.
                DesignPanel opened = (DesignPanel)typeof(XML_Persister).GetMethod("DeserializeObject", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { path });
                DMX_DigitalDisplay openedDisplay = opened.Controls.OfType<DMX_DigitalDisplay>().Single();
                DMX_Joystick openedJoystick = opened.Controls.OfType<DMX_Joystick>().Single();
                Assert.Equal(display.Bounds, openedDisplay.Bounds);
                Assert.Equal(12, openedDisplay.Channel);
                Assert.Equal(joystick.Bounds, openedJoystick.Bounds);
                Assert.Equal(13, openedJoystick.ChannelX);
                Assert.Equal(14, openedJoystick.ChannelY);
                Assert.Equal("Pan & Tilt", openedJoystick.Label);
                // The joystick's inner Label must come back with the same bounds, so the layout
                // shown on screen survives the round trip.
                Assert.Equal(joystick.Controls.OfType<System.Windows.Forms.Label>().Single().Bounds, openedJoystick.Controls.OfType<System.Windows.Forms.Label>().Single().Bounds);
                // The reopened joystick must point at the very first adapter instance of the
                // shared manager, not a copy.
                Assert.Same(StaticItems.DMX_AdapterManager.Adapters[0], openedJoystick.Adapter);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void HelpersWriteAttributesElementsAndArrays()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("Node");
            node.Attributes.Append(XML_Persister.SetAttribute(doc, "X", 40));
            Assert.Equal("40", XML_Persister.getAttribute(node, "X"));
            // A missing attribute reads back as an empty string.
            Assert.Equal("", XML_Persister.getAttribute(node, "Y"));

            // Element text is escaped, so <, > and & become entities.
            Assert.Equal("<Label>a &lt;b&gt; &amp; c</Label>", XML_Persister.SetElement(doc, "Label", "a <b> & c").OuterXml);
            Assert.Equal("<Values><Item>3</Item><Item>10</Item></Values>", XML_Persister.SetArray(doc, "Values", "Item", new List<int> { 3, 10 }).OuterXml);
            Assert.Equal("<Names><Name>a</Name><Name>b</Name></Names>", XML_Persister.SetArray(doc, "Names", "Name", new List<string> { "a", "b" }).OuterXml);
            // An empty list still yields its container element, written self-closed.
            Assert.Equal("<Names />", XML_Persister.SetArray(doc, "Names", "Name", new List<string>()).OuterXml);
        }

        [Fact]
        public void BuildObjectRefusesATypeThatIsNotPersistable()
        {
            // StringBuilder is a loadable type, but BuildObject refuses it with an
            // InvalidCastException.
            Assert.Throws<InvalidCastException>(() => XML_Persister.BuildObject("System.Text.StringBuilder", null));
        }
    }
}
