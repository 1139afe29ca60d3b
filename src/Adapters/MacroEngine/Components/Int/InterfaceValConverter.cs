using System;
using System.ComponentModel;
using System.Globalization;

namespace Spectrum.Adapters.MacroEngine.Components.Int.ClassConverters
{
    public class InterfaceValConverter : ExpandableObjectConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context,
            CultureInfo culture, object value, Type destinationType)
        {
            // Shows a macro integer value by its value; anything else falls back to the base
            // conversion.
            if (destinationType == typeof(string)
                && value is IIntComponent)
                return ((IIntComponent)value).GetStringValue();
            else return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
