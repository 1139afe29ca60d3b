/*
 * Steps an integer through an IntRange, starting at its minimum and wrapping around at either end.
 */
using System;

namespace Spectrum.Data.Components
{
    public class IntCounter
    {
        private IntRange _range;
        public IntRange Range { 
            get { return _range; }
            // The current value is passed through the new range's ValidateValue as soon as the
            // range is assigned.
            set { _range = value; _value = _range.ValidateValue(_value); }
        }
        private int _value;
        public int Value
        {
            get { return _value; }
        }

        public IntCounter(IntRange InitialRange) {
            _range = InitialRange;
            _value = InitialRange.Minimum;
        }

        public void Next() {
            _value++;
            // Example: in range 1 to 3, value 3 becomes 4, exceeds 3 and wraps to 1; Previous
            // mirrors this, taking 1 to 3.
            if (_value > _range.Maximum)
                _value = _range.Minimum;
        }
        public void Previous() {
            _value--;
            if (_value < _range.Minimum)
                _value = _range.Maximum;
        }
    }
}
