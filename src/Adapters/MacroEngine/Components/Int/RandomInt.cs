/*
 * A macro integer source that returns a uniformly random value from an adjustable range. That
 * range is checked against the capacity fixed at construction.
 */
using System;
using System.Xml.Serialization;
using Spectrum.Data.Components;

namespace Spectrum.Adapters.MacroEngine.Components.Int
{
    [Serializable]

    public class RandomInt : IIntComponent
    {
        private IntRange _capacity;

        private IntRange _range;
        /// <summary>
        /// New ranges are checked by ValidateRange against _capacity, which is set only in the
        /// constructor.
        /// </summary>
        public IntRange Range { get { return _range; } set { _range = _capacity.ValidateRange(value); } }
        private Random _randomGenerator = new Random();

        public RandomInt(IntRange InitialRange)
        {
            _capacity = InitialRange;
            _range = InitialRange;
        }

        public string GetName()
        {
            return "Random";
        }

        public string GetStringValue()
        {
            return _range.Minimum.ToString() + ", " + _range.Maximum.ToString();
        }

        public int GetValue()
        {
            // Random.Next excludes its upper bound, hence the +1: a range of 0–10 yields 0 through
            // 10 inclusive.
            return _randomGenerator.Next(_range.Minimum, _range.Maximum + 1);
        }
    }
}
