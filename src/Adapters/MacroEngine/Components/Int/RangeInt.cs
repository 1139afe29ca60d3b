/*
 * A macro integer source that steps through a range by one position per call. An IntCounter holds
 * the position, and FlowMode chooses whether it counts up or down.
 */
using System;
using System.Xml.Serialization;
using Spectrum.Data.Components;

namespace Spectrum.Adapters.MacroEngine.Components.Int
{
    [Serializable]
    public class RangeInt : IIntComponent
    {
        private IntCounter _range;
        public IntRange Range { get { return _range.Range; } set { _range.Range = value; } }

        private Direction _flowMode = Direction.LowToHigh;
        public Direction FlowMode { get { return _flowMode; } set { _flowMode = value; } }

        public RangeInt(IntRange InitialRange)
        {
            _range = new IntCounter(InitialRange);
        }

        public string GetName()
        {
            return "Range";
        }

        public string GetStringValue()
        {
            return _range.Range.Minimum.ToString() + ", " + _range.Range.Maximum.ToString();
        }

        /// <summary>
        /// Returns the value before stepping. A counter at 5 counting up therefore returns 5 and is
        /// left at 6. What follows the end of the range depends on how Next and Previous behave.
        /// </summary>
        public int GetValue()
        {
            int current = _range.Value;
            if (_flowMode == Direction.LowToHigh)
                _range.Next();
            else
                _range.Previous();
            return current;
        }
    }
}
