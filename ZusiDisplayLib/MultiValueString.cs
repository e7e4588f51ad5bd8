/*
 * Splits a delimited string, '|' by default, into an indexable, enumerable list of parts and joins
 * them again on output. The raw input is kept as given, so edits made through the indexer appear
 * in ToString and in the implicit string conversion but never in Raw.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Solnetro;

using ZusiDisplay.Common;

namespace ZusiDisplayLib
{
    [Serializable]
    public class MultiValueString : IEnumerable<string>
    {
        private readonly List<string> _values = new List<string>();
        private readonly string       _rawValue;
        private readonly char         _delimiter;

        public MultiValueString(string rawValue, char delimiter = '|')
        {
            _rawValue  = rawValue;
            _delimiter = delimiter;
            // Example: "a|b||c" gives four parts, the third one empty; an empty string gives one
            // empty part.
            _values.AddRange(rawValue.Split(delimiter));
        }

        public char Delimiter => _delimiter;
        public string Raw => _rawValue;
        public string this[int index]
        {
            get
            {
                // Out-of-range reads return null instead of throwing, and SetValue ignores
                // out-of-range writes, so Count stays fixed after construction.
                if (index < 0 || index >= _values.Count)
                    return null;
                return _values[index];
            }
            set 
            {
                SetValue(index, value);
            }
        }
        public int Count => _values.Count;
        public override string ToString() => PathHelper.Explode(_values.ToArray(), _delimiter.ToString());
        public static implicit operator string(MultiValueString mvs) => mvs.ToString();

        private void SetValue(int index, string value)
        {
            if (index >= 0 && index < _values.Count)
                _values[index] = value;
        }

        public IEnumerator<string> GetEnumerator() => _values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _values.GetEnumerator();
    }
}
