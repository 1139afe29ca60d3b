/*
 * Checks the shared adapter manager against the interfaces the program opened. A value set through
 * the manager raises one change event and reaches the written frame of every adapter. Adapters are
 * also looked up by their numeric ID.
 */
using Spectrum.Adapters.DMX;
using Spectrum.Adapters.DMX.Components;
using Spectrum.Data;
using Xunit;

namespace Spectrum.Tests
{
    [Collection("Program")]
    public class AdapterManagerTests
    {
        private readonly ProgramFixture _program;

        public AdapterManagerTests(ProgramFixture program)
        {
            _program = program;
        }

        [Fact]
        public void EachInterfaceOpensAndWritesWhatTheManagerSets()
        {
            DMX_AdapterManager manager = StaticItems.DMX_AdapterManager;
            int changes = 0;
            manager.DMX_DataChanged += delegate { changes++; };

            manager.SetData(new DMX_Channel(70), new DMX_Value(123));

            Assert.Equal(1, changes);
            Assert.Equal(123, manager.GetData(new DMX_Channel(70)).Value);
            Assert.Equal(2, manager.Adapters.Count);
            // Channel 70 sits at byte 71, after the leading byte at index 0, and both interfaces'
            // frames carry it.
            Assert.Equal(123, _program.Frame(1)[71]);
            Assert.Equal(123, _program.Frame(2)[71]);
        }

        [Fact]
        public void FindAdapterMatchesTheIdAndRefusesOneThatIsNotANumber()
        {
            DMX_AdapterManager manager = StaticItems.DMX_AdapterManager;
            // Device IDs count from 1, so ID 2 is the second adapter.
            Assert.Same(manager.Adapters[1], manager.FindAdapter("2"));
            Assert.Null(manager.FindAdapter("two"));
        }
    }
}
