/*
 * Unit checks of value types and helpers that need no running window: range clamping and ordering,
 * channel and value limits, the wrapping counter, string encryption, form lookup, the exception
 * type, and the manager's fallback when no interface is found. Only the last touches process-wide
 * state, the FTD2XX_DEVICES variable, and it restores that variable.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.DMX.Components;
using Spectrum.Data;
using Spectrum.Data.Components;
using Xunit;

namespace Spectrum.Tests
{
    public class ComponentTests
    {
        [Fact]
        public void IntRangeClampsValuesKeepsMinimumBelowMaximumAndReadsMinCommaMax()
        {
            IntRange range = new IntRange(0, 255);
            Assert.Equal(255, range.ValidateValue(300));
            Assert.Equal(0, range.ValidateValue(-4));
            Assert.Equal(17, range.ValidateValue(17));
            Assert.Equal("0, 255", TypeDescriptor.GetConverter(range).ConvertToString(range));

            // A minimum above the maximum drops to one below it, so 20 with 10 gives 9. A maximum
            // of 2, below that minimum, is raised to 10.
            IntRange crossed = new IntRange(20, 10);
            Assert.Equal(9, crossed.Minimum);
            crossed.Maximum = 2;
            Assert.Equal(10, crossed.Maximum);

            IntRange wide = new IntRange(-5, 900);
            // ValidateRange narrows the given range into this one and returns the same object: -5
            // becomes 0 and 900 becomes 255.
            Assert.Same(wide, range.ValidateRange(wide));
            Assert.Equal(0, wide.Minimum);
            Assert.Equal(255, wide.Maximum);
        }

        [Fact]
        public void ChannelsStayWithin0To511AndValuesWithin0To255()
        {
            // DMX has 512 channels, numbered here from 0, and 8-bit values; inputs outside those
            // limits are clamped, not rejected.
            Assert.Equal(511, new DMX_Channel(512).Value);
            Assert.Equal(0, new DMX_Channel(-1).Value);
            Assert.Equal(255, new DMX_Value(300).Value);
            Assert.Equal(0, new DMX_Value(-4).Value);
        }

        [Fact]
        public void IntCounterWrapsBothWaysAndClampsToANewRange()
        {
            IntCounter counter = new IntCounter(new IntRange(1, 3));
            // Stepping back from the minimum 1 wraps to the maximum 3, and stepping forward from 3
            // wraps to 1.
            counter.Previous();
            Assert.Equal(3, counter.Value);
            counter.Next();
            Assert.Equal(1, counter.Value);

            counter.Previous();
            // Previous leaves the counter at 3, outside the new range 0 to 2, so it is clamped to
            // 2.
            counter.Range = new IntRange(0, 2);
            Assert.Equal(2, counter.Value);
        }

        [Fact]
        public void SymmetricEncryptionRoundTripsAndLeavesEmptyInputEmpty()
        {
            string secret = SymmetricEncryption.Encrypt("Channel 12 at 255");
            Assert.NotEqual("Channel 12 at 255", secret);
            Assert.Equal("Channel 12 at 255", SymmetricEncryption.Decrypt(secret));
            // Empty input passes through both ways unchanged.
            Assert.Equal("", SymmetricEncryption.Encrypt(""));
            Assert.Equal("", SymmetricEncryption.Decrypt(""));
        }

        [Fact]
        public void GetRootFormFindsTheFormAboveNestedControlsOrNull()
        {
            Form form = new Form();
            Panel panel = new Panel();
            Button button = new Button();
            form.Controls.Add(panel);
            panel.Controls.Add(button);

            Assert.Same(form, StaticItems.GetRootForm(button));
            // A control with no form above it gives null.
            Assert.Null(StaticItems.GetRootForm(new Button()));
        }

        [Fact]
        public void WarningExceptionShowsNothingAndKeepsItsLevel()
        {
            spectrum_exception warning = Assert.Throws<spectrum_exception>(new Action(() =>
            {
                throw new spectrum_exception("Low battery", ExceptionLevel.Warning, new TimeoutException());
            }));
            Assert.Equal(ExceptionLevel.Warning, warning.Level);
            Assert.Equal("Low battery", warning.Message);
            Assert.IsType<TimeoutException>(warning.InnerException);
        }

        [Fact]
        public void ManagerFallsBackToTheTestAdapterWhenNoInterfaceIsAttached()
        {
            string devices = Environment.GetEnvironmentVariable("FTD2XX_DEVICES");
            // With the variable unset, the FTDI class reports no attached devices, so Initialize
            // falls back to a single adapter with ID 0.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
            try
            {
                DMX_AdapterManager manager = new DMX_AdapterManager();
                manager.Initialize();
                DMX_Adapter adapter = Assert.Single(manager.Adapters);
                Assert.Equal("Test Adapter", adapter.DeviceInfo.Description);
                Assert.Equal(0u, adapter.DeviceInfo.ID);

                adapter.SetData(new DMX_Channel(3), new DMX_Value(99));
                Assert.Equal(99, adapter.GetData(new DMX_Channel(3)).Value);
                // Starting and shutting down must run through on the fallback adapter without an
                // exception.
                manager.StartWriting();
                manager.Shutdown();
            }
            finally
            {
                // Restored in finally so that tests run later see the configured interfaces again.
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", devices);
            }
        }
    }
}
