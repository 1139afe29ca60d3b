/*
 * Holds an integer setting that behaves as one of three component kinds: static, random or range.
 * Each kind is built over the IntRange given at construction. The TypeConverter attributes supply
 * the converters that TypeDescriptor uses for the object and its Value.
 */
using System;
using System.ComponentModel;

using Spectrum.Data.Components;
using Spectrum.Adapters.MacroEngine.Components.Int.ClassConverters;

namespace Spectrum.Adapters.MacroEngine.Components.Int
{
    [TypeConverter(typeof(ValConverter))]
    public class IntComponent
    {
        IntRange _range;
        IIntComponent _value;
        ValueComponentType _type = ValueComponentType.Static;
        public IntComponent(IntRange InitialRange)
        {
            _range = InitialRange;
            _value = new StaticInt(_range);
        }
        public ValueComponentType Type
        {
            get { return _type; }
            set
            {
                _type = value;
                // Each case builds a fresh component over the same range and drops the old one,
                // while an unlisted value updates _type but keeps _value.
                switch (value)
                {
                    case ValueComponentType.Static:
                        _value = new StaticInt(_range);
                        break;
                    case ValueComponentType.Random:
                        _value = new RandomInt(_range);
                        break;
                    case ValueComponentType.Range:
                        _value = new RangeInt(_range);
                        break;
                }
            }
        }
        [TypeConverter(typeof(InterfaceValConverter))]
        public IIntComponent Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }

    
}
