/*
 * Defines the event-argument types for raw received bytes, FTD and Prog id/value pairs, a received
 * operation, and dump buffers. The FTD and Prog variants turn the given pair sequence into an
 * array once at construction and expose it both as a sequence and through a bounds-checked
 * indexer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the caller's array itself, not a copy.
        /// </summary>
        public byte[] Data { get; private set; }

        public DataReceivedEventArgs(byte[] data) =>
            Data = data;
    }
    
    public class FtdDataReceivedEventArgs : EventArgs
    {
        private readonly FtdIdValuePair[] _values;

        public IEnumerable<FtdIdValuePair> Values => _values;

        public FtdIdValuePair this[int index]
        {
            get
            {
                // Bad indices return null instead of throwing; with three values, index 3 or -1
                // both give null.
                if (_values == null || index < 0 || index >= _values.Length)
                    return null;

                return _values[index];
            }
        }

        /// <summary>
        /// ToArray enumerates the values once, so later changes to data's sequence do not reach
        /// this instance.
        /// </summary>
        internal FtdDataReceivedEventArgs(FtdData data) =>
            _values = data.Values.ToArray();
    }

    public class OperationReceivedEventArgs : EventArgs
    {
        public Operation Operation { get; private set; }

        internal OperationReceivedEventArgs(Operation operation) =>
            Operation = operation;
    }

    public class ProgDataReceivedEventArgs : EventArgs
    {
        private readonly ProgIdValuePair[] _values;

        public IEnumerable<ProgIdValuePair> Values => _values;

        public ProgIdValuePair this[int index]
        {
            get
            {
                if (_values == null || index < 0 || index >= _values.Length)
                    return null;

                return _values[index];
            }
        }

        internal ProgDataReceivedEventArgs(ProgData data) =>
            _values = data.Values.ToArray();
    }

    public class DumpEventArgs : EventArgs
    {
        private readonly byte[] _data;

        public byte[] Data => _data;

        /// <summary>
        /// Copies only the first length bytes into a new array, so the caller may reuse data
        /// afterwards; Array.Copy throws if length exceeds data's length.
        /// </summary>
        public DumpEventArgs(byte[] data, int length)
        {
            _data = new byte[length];
            Array.Copy(data, _data, length);
        }
    }
}
