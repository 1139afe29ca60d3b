/*
 * Defines an integer interval with clamping helpers, plus a converter that renders it as "min,
 * max" text in property grids.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Spectrum.Data.Components
{
   [TypeConverter(typeof(RangeConverter))]
    public class IntRange
    {
        // local copies of the two values
        private int _minimum;
        private int _maximum;

        public int Minimum
        {
            get
            {
                return _minimum;
            }

            set
            {
                // Keeps the minimum from rising above the maximum. With a range of 0..10, setting
                // Minimum to 20 stores 9, while setting it to 10 is kept as is.
                if (value > _maximum)
                    value = _maximum - 1;

                _minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return _maximum;
            }

            set
            {
                // Mirrors the Minimum rule. With a range of 5..10, setting Maximum to 2 stores 6.
                if (value < _minimum)
                    value = _minimum + 1;

                _maximum = value;
            }
        }

        /// <summary>
        /// Initialize a new instance of IntRange
        /// </summary>
        /// <param name="Min">Minimum</param>
        /// <param name="Max">Maximum</param>
        public IntRange(int Min, int Max)
        {
            // The maximum is written first so the Minimum setter compares against the real upper
            // bound. As a result, IntRange(10, 5) ends up as 4..5.
            _maximum = Max;
            Minimum = Min;
        }

        public int ValidateValue(int Value)
        {
            int retVal = Value;

            // With a range of 0..255, an input of 300 fails this check and then takes the Maximum
            // branch, returning 255.
            if (retVal < Minimum)
                retVal = Minimum;
            else if (retVal > Maximum)
                retVal = Maximum;

            return retVal;
        }

        /// <summary>
        /// The passed object is changed and returned rather than copied. Its fields are written
        /// directly, so the adjustments in the Minimum and Maximum setters are skipped.
        /// </summary>
        public IntRange ValidateRange(IntRange Value)
        {
            // Both bounds are clamped into this range, so one lying wholly outside it ends up on
            // its nearer edge.
            Value._minimum = ValidateValue(Value._minimum);
            Value._maximum = ValidateValue(Value._maximum);

            return Value;
        }
    }

    public class RangeConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            // Only an IntRange converted to a string gets custom text. For example, new
            // IntRange(0, 255) is shown as "0, 255".
            if (destinationType == typeof(string))
                if (value is IntRange)
                {
                    IntRange converted = (IntRange)value;

                    return converted.Minimum.ToString() + ", " + converted.Maximum.ToString();
                }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
