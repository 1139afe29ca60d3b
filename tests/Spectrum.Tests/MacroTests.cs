/*
 * Exercises the macro engine: a schedule made by the main window's Add Macro button, the Repeat
 * and Random flow modes, the event list's collection editor, and the three integer value kinds and
 * how the grid shows them. Schedules run their events on their own thread. Because of that, the
 * tests poll through Until, which gives up after ten seconds, or wait on an event rather than
 * checking at once.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Spectrum.Adapters.MacroEngine;
using Spectrum.Adapters.MacroEngine.Components.Int;
using Spectrum.Adapters.MacroEngine.Events;
using Spectrum.Data;
using Spectrum.Data.Components;
using Spectrum.UI.Dialogs;
using Xunit;

namespace Spectrum.Tests
{
    [Collection("Program")]
    public class MacroTests
    {
        private readonly ProgramFixture _program;

        public MacroTests(ProgramFixture program)
        {
            _program = program;
        }

        /// <summary>
        /// Runs is counted with Interlocked because Execute runs on the schedule's thread while the
        /// test reads the count.
        /// </summary>
        private class Counted : MacroEvent
        {
            public int Runs;

            public override void Execute()
            {
                Interlocked.Increment(ref Runs);
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Builds a wait of the given length through the static value kind that its Time starts
        /// with.
        /// </summary>
        private static Wait Wait(int milliseconds)
        {
            Wait wait = new Wait();
            ((StaticInt)wait.Time.Value).SetTo = milliseconds;
            return wait;
        }

        /// <summary>
        /// The condition is checked once more after the loop, so one that turns true right at the
        /// deadline still passes.
        /// </summary>
        private static bool Until(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 10000)
                Thread.Sleep(5);
            return condition();
        }

        [Fact]
        public void AddMacroOpensAScheduleThatRunsItsWaitsOnceAndStops()
        {
            _program.Button("Add Macro").PerformClick();
            PropertyBox box = Application.OpenForms.OfType<PropertyBox>().Single(f => f.Text == "Macro");
            MacroEventSchedule schedule = (MacroEventSchedule)box.PropertyGrid.SelectedObject;
            // The box is closed before the schedule runs, so the ActivityChanged handler from Main
            // finds no handle and leaves the closed box alone.
            box.Close();
            Assert.Same(StaticItems.DMX_AdapterManager.Adapters[0], schedule.Adapter);

            schedule.EventSchedule.Add(Wait(100));
            schedule.EventSchedule.Add(Wait(200));
            ManualResetEvent stopped = new ManualResetEvent(false);
            schedule.ActivityChanged += delegate { if (!schedule.Active) stopped.Set(); };
            Stopwatch watch = Stopwatch.StartNew();
            schedule.Active = true;

            Assert.True(stopped.WaitOne(5000));
            // The waits add up to 300 ms, and the lower bound allows 10 ms of timer slack. The
            // schedule must also stop by itself after one pass.
            Assert.InRange(watch.ElapsedMilliseconds, 290, 2000);
            Assert.False(schedule.Active);
        }

        [Fact]
        public void RepeatGoesRoundUntilStoppedAndRandomPicksFromTheList()
        {
            Counted first = new Counted(), second = new Counted();
            MacroEventSchedule schedule = new MacroEventSchedule() { FlowMode = FlowType.Repeat };
            schedule.Active = false;
            schedule.EventSchedule.Add(first);
            schedule.EventSchedule.Add(second);

            schedule.Active = true;
            // Events run in list order, so three runs of the second event mean the first has run
            // at least three times too.
            Assert.True(Until(() => second.Runs >= 3));
            schedule.Active = false;
            int runs = first.Runs + second.Runs;
            Thread.Sleep(50);
            // Setting Active to false must leave no run in progress, or the count would grow
            // during the 50 ms sleep.
            Assert.Equal(runs, first.Runs + second.Runs);

            first.Runs = second.Runs = 0;
            schedule.FlowMode = FlowType.Random;
            schedule.Active = true;
            Assert.True(Until(() => first.Runs + second.Runs >= 100));
            Assert.True(schedule.Active);
            schedule.Active = false;
            Assert.NotEqual(0, first.Runs);
            Assert.NotEqual(0, second.Runs);
        }

        [Fact]
        public void EventListIsEditedWithTheMacroCollectionEditorThatOffersWait()
        {
            PropertyDescriptor events = TypeDescriptor.GetProperties(typeof(MacroEventSchedule))["EventSchedule"];
            object editor = events.GetEditor(typeof(UITypeEditor));
            Assert.Equal("MacroCollectionEditor", editor.GetType().Name);
            // NewItemTypes is the protected CollectionEditor property that lists the types the Add
            // button can create; the base MacroEvent must not be among them.
            Type[] offered = (Type[])editor.GetType().GetProperty("NewItemTypes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor, null);
            Assert.Contains(typeof(Wait), offered);
            Assert.DoesNotContain(typeof(MacroEvent), offered);
        }

        [Fact]
        public void StaticIntKeepsSetToInItsRange()
        {
            StaticInt value = new StaticInt(new IntRange(10, 100));
            // With nothing set, the value is the range minimum. SetTo values outside 10 to 100 are
            // clamped, 150 to 100 and -3 to 10.
            Assert.Equal(10, value.GetValue());
            value.SetTo = 150;
            Assert.Equal(100, value.GetValue());
            value.SetTo = -3;
            Assert.Equal("10", value.GetStringValue());
        }

        [Fact]
        public void RandomIntStaysInItsRangeWhichIsNarrowedToItsCapacity()
        {
            RandomInt value = new RandomInt(new IntRange(10, 20));
            value.Range = new IntRange(0, 50);
            // A range wider than the capacity of 10 to 20 given at construction is narrowed to
            // that capacity.
            Assert.Equal("10, 20", value.GetStringValue());

            value.Range = new IntRange(12, 14);
            int[] drawn = Enumerable.Range(0, 300).Select(i => value.GetValue()).ToArray();
            Assert.All(drawn, v => Assert.InRange(v, 12, 14));
            // The maximum is drawn too, so the range is inclusive; the chance of missing 14 in 300
            // draws of three values is (2/3)^300.
            Assert.Contains(14, drawn);
        }

        [Fact]
        public void RangeIntStepsBothWaysAndWraps()
        {
            RangeInt up = new RangeInt(new IntRange(1, 3));
            Assert.Equal(new[] { 1, 2, 3, 1 }, Enumerable.Range(0, 4).Select(i => up.GetValue()));

            RangeInt down = new RangeInt(new IntRange(1, 3)) { FlowMode = Direction.HighToLow };
            // Both start at the minimum. Going high to low, 1 wraps to 3 and then counts down.
            Assert.Equal(new[] { 1, 3, 2, 1 }, Enumerable.Range(0, 4).Select(i => down.GetValue()));
        }

        [Fact]
        public void TypeSwitchesTheValueKindAndTheGridShowsNameAndValue()
        {
            IntComponent time = new IntComponent(new IntRange(0, 100000));
            ((StaticInt)time.Value).SetTo = 500;
            Assert.Equal("Static: 500", TypeDescriptor.GetConverter(time).ConvertToString(time));
            // The Value property's converter shows only the value, while the component's own
            // converter shows both kind and value.
            Assert.Equal("500", TypeDescriptor.GetProperties(time)["Value"].Converter.ConvertToString(time.Value));

            time.Type = ValueComponentType.Random;
            Assert.IsType<RandomInt>(time.Value);
            Assert.Equal("Random: 0, 100000", TypeDescriptor.GetConverter(time).ConvertToString(time));
            time.Type = ValueComponentType.Range;
            Assert.IsType<RangeInt>(time.Value);
            time.Type = ValueComponentType.Static;
            // Switching back makes a fresh static value at the minimum 0, not the earlier 500.
            Assert.Equal(0, time.Value.GetValue());
        }
    }
}
