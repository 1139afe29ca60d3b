/*
 * Holds a single fixed integer for a macro component. Every write to SetTo is passed through the
 * IntRange given at construction, so the stored value is always whatever ValidateValue returns.
 * The value is read back either as a number or as its decimal text.
 */
using Spectrum.Data.Components;
using Spectrum.Adapters.XML;

namespace Spectrum.Adapters.MacroEngine.Components.Int
{
    //Static int
    public class StaticInt : IIntComponent
    {
        private IntRange _range;
        private int _setTo;

        //Set Value
        public int SetTo
        {
            get { return _setTo; }
            set
            {
                // The raw value is never stored directly, so a caller must read SetTo back to
                // learn what was kept.
                _setTo = _range.ValidateValue(value);
            }
        }

        //Initialize
        public StaticInt(IntRange InitialRange)
        {
            _range = InitialRange;
            // A new instance starts at the range's Minimum rather than at zero.
            _setTo = _range.Minimum;
        }

        //Get Component Name
        public string GetName()
        {
            return "Static";
        }

        //Get Value (string)
        public string GetStringValue()
        {
            return _setTo.ToString();
        }

        //Get Value
        public int GetValue()
        {
            return _setTo;
        }
    }
}
