/*
 * Supplies a property-grid converter that shows an IntComponent as a single summary line made from
 * its Value's name and string value. Because it derives from ExpandableObjectConverter, the
 * component can still be expanded into its child properties.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Spectrum.Data.Components;

namespace Spectrum.Adapters.MacroEngine.Components.Int 
{
    public class ValConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            // A null value fails the is-check, so null, like any other value or destination type,
            // falls through to the base converter.
            if (destinationType == typeof(string)
                && value is IntComponent)
            {
                IntComponent converted = (IntComponent)value;

                return converted.Value.GetName() + ": " + converted.Value.GetStringValue();
            }
            else return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
