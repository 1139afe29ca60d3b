/*
 * Holds one integer whose setter clamps every assignment into a fixed 0 to 255 range, so
 * out-of-range input is moved to the nearest bound instead of being rejected.
 */
using System;
using System.ComponentModel;
using Spectrum.Data.Components;

namespace Spectrum.Adapters.DMX.Components
{
    public class DMX_Value
    {
        [Browsable(false)]
        public IntRange Range { get { return _range; } }
        private IntRange _range = new IntRange(0, 255);

        private int _value;
        public int Value 
        { 
            get { return _value; }
            set { _value = Range.ValidateValue(value); }
        }

        public DMX_Value()
        {
            Value = Range.Minimum;
        }

        /// <summary>
        /// The argument passes through the clamping setter, so 300 is stored as 255 and -5 as 0.
        /// </summary>
        public DMX_Value(int InitialValue)
        {
            Value = InitialValue;
        }
    }
}
