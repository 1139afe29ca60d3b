/*
 * Holds one DMX channel value with a fixed 0–511 range, and every assignment, including those in
 * the constructors, goes through that range's ValidateValue. ChannelConverter makes the channel
 * expandable in a property grid and shows it there as the label "Channel" instead of its type
 * name.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using Spectrum.Data.Components;

namespace Spectrum.Adapters.DMX.Components
{
    // We are using a Type Converter for this class, so the full thing needs to be here.
    [Serializable]
    [TypeConverter(typeof(ChannelConverter))]
    public class DMX_Channel
    {

        public DMX_Channel()
        {
            // Field initializers run before the constructor body, so _range already exists here
            // and the default channel starts at its minimum of 0.
            Value = Range.Minimum;
        }

        public DMX_Channel(int InitialValue)
        {
            // The value goes through the Value setter, so ValidateValue checks it just like any
            // later assignment.
            Value = InitialValue;
        }

        // Make a fixed range (0 - 511)
        private IntRange _range = new IntRange(0, 511);
        /// <summary>
        /// Hidden from the property grid, so only Value appears when the channel is expanded.
        /// </summary>
        [Browsable(false)]
        public IntRange Range { get { return _range; } }

        private int _value;
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = Range.ValidateValue(value);
            }
        }

    }

    public class ChannelConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
    System.Globalization.CultureInfo culture,
    object value, Type destinationType)
        {
            // Only a DMX_Channel converted to string gets the fixed label; every other case falls
            // through to the base converter.
            if (destinationType == typeof(string))
            if (value is DMX_Channel)
                return "Channel";
            return base.ConvertTo(context, culture,
                                  value, destinationType);
        }
    }
}
