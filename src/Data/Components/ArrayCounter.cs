/*
 * Steps an index back and forth through a list of integers, wrapping around at either end. Stored
 * values are kept inside a range that can be swapped for a new one at any time.
 */
using System;
using System.Collections.Generic;

namespace Spectrum.Data.Components
{
    public class ArrayCounter
    {
        private int _index = 0;
        private List<int> _values = new List<int>();
        private IntRange _range;
        /// <summary>
        /// Assigning a new range clamps each stored value in place, so no entries are lost, but
        /// some may be moved onto an edge of the new bounds.
        /// </summary>
        public IntRange Range
        {
            get { return _range; }
            set
            {
                _range = value;

                for (int index = 0; index < _values.Count; index++)
                {
                    _values[index] = _range.ValidateValue(_values[index]);
                }
            }
        }


        public int CurrentValue
        {
            get
            {
                validateIndex();
                return _values[_index];
            }
        }

        public ArrayCounter(IntRange InitialRange)
        {
            _range = InitialRange;
        }

        public void Next()
        {
            _index++;
            validateIndex();
        }


        public void Previous()
        {
            _index--;
            validateIndex();
        }

        /// <summary>
        /// The index wraps instead of stopping. With three values, Next from index 2 reaches 3 and
        /// resets to 0, and Previous from 0 reaches -1 and jumps to 2.
        /// </summary>
        private void validateIndex()
        {
            if (_index < 0)
            {
                _index = _values.Count - 1;
            }
            else if (_index > _values.Count - 1)
            {
                _index = 0;
            }
        }
    }

}
