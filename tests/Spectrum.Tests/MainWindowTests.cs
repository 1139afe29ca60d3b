/*
 * Drives the running main window through its tool strip and the controls it adds, and checks the
 * frames the first interface receives. Adapter and Value read the first adapter, and Shown reads a
 * display's digits back from its images. ProgramFixture supplies the buttons, panel, frames, input
 * events and answers to dialogs. Tests in the Program collection share that window and adapter, so
 * each uses its own channels (20s, 30s, 40s, 50s, 60). The designer test switches design mode back
 * off in finally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.DMX.Components;
using Spectrum.Data;
using Spectrum.UI.Controls;
using Spectrum.UI.Dialogs;
using Spectrum.UI.RuntimeDesigner;
using Xunit;

namespace Spectrum.Tests
{
    [Collection("Program")]
    public class MainWindowTests
    {
        private readonly ProgramFixture _program;

        public MainWindowTests(ProgramFixture program)
        {
            _program = program;
        }

        private static DMX_Adapter Adapter
        {
            get { return StaticItems.DMX_AdapterManager.Adapters[0]; }
        }

        private static int Value(int channel)
        {
            return Adapter.GetData(new DMX_Channel(channel)).Value;
        }

        /// <summary>
        /// The digits a display shows, left to right, with a space for a blank position.
        /// </summary>
        private static string Shown(DMX_DigitalDisplay display)
        {
            // DigitalNumber holds images 0 to 9 for the digits and image 10 for a blank position.
            // Each digit box is matched to one of these by its picture, and First throws if none
            // matches.
            ImageList digits = (ImageList)ProgramFixture.Field(display, "DigitalNumber");
            string shown = "";
            foreach (PictureBox digit in display.Controls[0].Controls)
            {
                int index = Enumerable.Range(0, 11).First(i => ProgramFixture.SameImage(digit.Image, digits.Images[i]));
                shown += index == 10 ? " " : index.ToString();
            }
            return shown;
        }

        [Fact]
        public void StartOpensTheInterfaceAndWritesFramesThatFollowTheControls()
        {
            Assert.Equal("Spectrum", StaticItems.Main.Text);
            Assert.NotNull(_program.Panel);
            // The FTDI device list names device index 0 "USB-DMX Interface 1".
            Assert.Equal("USB-DMX Interface 1", Adapter.DeviceInfo.Description);

            DMX_Joystick joystick = _program.Add<DMX_Joystick>("Add Joystick");
            joystick.ChannelX = 20;
            joystick.ChannelY = 21;
            joystick.AxisX = 200;
            joystick.AxisY = 17;

            byte[] frame = _program.Frame(1);
            // A frame is a leading zero byte followed by 512 channels, so channel 20 is at byte 21
            // and channel 21 at byte 22.
            Assert.Equal(513, frame.Length);
            Assert.Equal(0, frame[0]);
            Assert.Equal(200, frame[21]);
            Assert.Equal(17, frame[22]);
        }

        [Fact]
        public void DisplayShowsItsChannelAsThreeDigitsAndFollowsChanges()
        {
            DMX_DigitalDisplay display = _program.Add<DMX_DigitalDisplay>("Add Display");
            Assert.Same(Adapter, display.Adapter);
            display.Channel = 30;

            Adapter.SetData(new DMX_Channel(30), new DMX_Value(7));
            // Three positions, right-aligned, with leading zeros blanked, so 7 shows as two blanks
            // and then 7.
            Assert.Equal("  7", Shown(display));
            Adapter.SetData(new DMX_Channel(30), new DMX_Value(255));
            Assert.Equal("255", Shown(display));
        }

        [Fact]
        public void DisplayBlanksNegativeValuesAndShowsTheLastThreeDigitsOfLargerOnes()
        {
            DMX_DigitalDisplay display = new DMX_DigitalDisplay();
            MethodInfo setImages = typeof(DMX_DigitalDisplay).GetMethod("SetImages", BindingFlags.NonPublic | BindingFlags.Instance);

            // SetImages is private; calling it directly reaches values a channel can't hold. 1234
            // keeps its last three digits, and -1 blanks every position.
            setImages.Invoke(display, new object[] { 1234 });
            Assert.Equal("234", Shown(display));
            setImages.Invoke(display, new object[] { -1 });
            Assert.Equal("   ", Shown(display));
        }

        [Fact]
        public void DraggingOnTheJoystickSetsItsChannelsAndADisplayFollows()
        {
            DMX_Joystick joystick = _program.Add<DMX_Joystick>("Add Joystick");
            joystick.ChannelX = 40;
            joystick.ChannelY = 41;
            DMX_DigitalDisplay display = _program.Add<DMX_DigitalDisplay>("Add Display");
            display.Channel = 40;
            PictureBox pad = joystick.Controls.OfType<PictureBox>().Single();

            // Press at the top-left corner, drag to 30 pixels past the right edge at half the
            // height, and release.
            ProgramFixture.Raise(pad, "OnMouseDown", ProgramFixture.Mouse(0, 0));
            ProgramFixture.Raise(pad, "OnMouseMove", ProgramFixture.Mouse(pad.Width + 30, pad.Height / 2));
            ProgramFixture.Raise(pad, "OnMouseUp", ProgramFixture.Mouse(pad.Width + 30, pad.Height / 2));

            // X past the edge clamps to 255, and Y follows the joystick's own ConvertDepth for
            // half the height.
            Assert.Equal(255, Value(40));
            Assert.Equal(joystick.ConvertDepth(255, pad.Height, pad.Height / 2), Value(41));
            Assert.Equal("255", Shown(display));

            // A disposed (deleted) joystick no longer follows the adapter.
            joystick.Dispose();
            // The display on channel 40 must still follow the adapter after the joystick is gone.
            Adapter.SetData(new DMX_Channel(40), new DMX_Value(1));
            Assert.Equal("  1", Shown(display));
        }

        [Fact]
        public void ControllerDrivesTheChannelsUntilTheyChangeElsewhereOrItIsUnplugged()
        {
            // DIRECTINPUT_JOYSTICK names a file holding the controller's X and Y axis readings.
            // Full scale 65535 maps to 255, and 32768 maps to 127.
            string axes = Path.GetTempFileName();
            File.WriteAllText(axes, "65535 32768");
            Environment.SetEnvironmentVariable("DIRECTINPUT_JOYSTICK", axes);
            try
            {
                DMX_Joystick joystick = _program.Add<DMX_Joystick>("Add Joystick");
                joystick.ChannelX = 50;
                joystick.ChannelY = 51;
                ComboBox selector = joystick.Controls.OfType<ComboBox>().Single();
                // Entering the selector fills its list with two entries, and the controller sits
                // at index 1.
                ProgramFixture.Raise(selector, "OnMouseEnter", EventArgs.Empty);
                Assert.Equal(2, selector.Items.Count);

                selector.SelectedIndex = 1;
                Assert.Equal(255, Value(50));
                Assert.Equal(127, Value(51));

                // Hovering rebuilds the list and keeps the acquired controller.
                ProgramFixture.Raise(selector, "OnMouseEnter", EventArgs.Empty);
                File.WriteAllText(axes, "0 65535");
                // UpdateStatus reads the axes again: 0 gives 0 and 65535 gives 255.
                joystick.UpdateStatus();
                Assert.Equal(0, Value(50));
                Assert.Equal(255, Value(51));

                Adapter.SetData(new DMX_Channel(50), new DMX_Value(3));
                // A change to channel 50 from elsewhere releases the controller, and the selector
                // shows Disabled.
                Assert.Equal("Disabled", selector.Text);

                selector.SelectedIndex = 1;
                File.Delete(axes);
                // With the file gone the controller counts as unplugged, which also returns the
                // selector to Disabled.
                joystick.UpdateStatus();
                Assert.Equal("Disabled", selector.Text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("DIRECTINPUT_JOYSTICK", null);
                // File.Delete does nothing when the file is already gone, as it is when the test
                // ran through.
                File.Delete(axes);
            }
        }

        [Fact]
        public void DesignerMovesResizesEditsAndDeletesControls()
        {
            DMX_DigitalDisplay display = _program.Add<DMX_DigitalDisplay>("Add Display");
            ToolStripButton design = _program.Button("Design");
            design.PerformClick();
            try
            {
                Assert.True(design.Checked);
                // Design mode puts one overlay over each designable control on the panel.
                Assert.Equal(_program.Panel.Controls.OfType<IDesignableControl>().Count(), _program.Panel.Controls.OfType<SelectionOverlay>().Count());
                SelectionOverlay overlay = _program.Panel.Controls.OfType<SelectionOverlay>().Single(o => o.AttachedTo == display);

                // From (0, 0), a drag of 37 by 12 snaps to the 10-pixel grid.
                Control moveBox = overlay.Controls["MoveBox"];
                ProgramFixture.Raise(moveBox, "OnMouseDown", ProgramFixture.Mouse(5, 5));
                ProgramFixture.Raise(moveBox, "OnMouseMove", ProgramFixture.Mouse(42, 17));
                ProgramFixture.Raise(moveBox, "OnMouseUp", ProgramFixture.Mouse(42, 17));
                // The drag of 37 rounds to 40 and the drag of 12 rounds to 10, and the overlay
                // moves with the control.
                Assert.Equal(new Point(40, 10), display.Location);
                Assert.Equal(display.Location, overlay.Location);

                Control corner = overlay.Controls["HandleBR"];
                Assert.Equal(new Point(overlay.Width - corner.Width, overlay.Height - corner.Height), corner.Location);
                ProgramFixture.Raise(corner, "OnMouseDown", ProgramFixture.Mouse(1, 1));
                // The resize takes the cursor's screen position, not the event's coordinates. So
                // the cursor is placed at (93, 53) in the overlay while the events pass (1, 1).
                Cursor.Position = overlay.PointToScreen(new Point(93, 53));
                ProgramFixture.Raise(corner, "OnMouseMove", ProgramFixture.Mouse(1, 1));
                ProgramFixture.Raise(corner, "OnMouseUp", ProgramFixture.Mouse(1, 1));
                Assert.Equal(new Size(100, 60), display.Size);

                string[] shown = null;
                // Answer handles the Properties dialog that Edit opens. It records the names the
                // grid would list under its own browsable filter, sets Channel to 60 and closes
                // the dialog.
                ProgramFixture.Answer("Properties", dialog =>
                {
                    PropertyGrid grid = ((PropertyBox)dialog).PropertyGrid;
                    PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(grid.SelectedObject, grid.BrowsableAttributes.Cast<Attribute>().ToArray());
                    shown = properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
                    properties["Channel"].SetValue(grid.SelectedObject, 60);
                    dialog.Close();
                });
                overlay.ContextMenuStrip.Items["EditToolStripMenuItem"].PerformClick();
                Assert.Contains("Channel", shown);
                Assert.DoesNotContain("Adapter", shown);
                Assert.DoesNotContain("BackColor", shown);
                Assert.Equal(60, display.Channel);

                // Cancelling the delete warning, here raised by the Delete key, keeps the control.
                ProgramFixture.Answer("Warning", dialog => dialog.DialogResult = DialogResult.Cancel);
                ProgramFixture.Raise(overlay, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Contains(display, _program.Panel.Controls.Cast<Control>());

                ProgramFixture.Answer("Warning", dialog => dialog.DialogResult = DialogResult.OK);
                // Confirming the warning from the context menu removes both the control and its
                // overlay.
                overlay.ContextMenuStrip.Items["deleteToolStripMenuItem"].PerformClick();
                Assert.DoesNotContain(display, _program.Panel.Controls.Cast<Control>());
                Assert.DoesNotContain(overlay, _program.Panel.Controls.Cast<Control>());
            }
            finally
            {
                // Design mode is switched off even if an assertion fails, so the shared panel
                // isn't left designing for later tests.
                design.PerformClick();
            }
            Assert.False(design.Checked);
            Assert.Empty(_program.Panel.Controls.OfType<SelectionOverlay>());
        }
    }
}
