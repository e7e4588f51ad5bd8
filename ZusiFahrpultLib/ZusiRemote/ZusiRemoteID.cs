using Solnetro;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ZusiFahrpultLib.ZusiRemote
{
    /// <summary>
    /// Dient der Identifikation eines Kontakts oder einer Lampe im Fahrpult-Interface.
    /// Kann zur Laufzeit programmatisch aufgebaut werden.
    /// </summary>
    public class ZusiRemoteID : IEquatable<ZusiRemoteID>
    {
        /// <summary>
        /// Predefined communication ID.
        /// </summary>
        public static readonly ZusiRemoteID AckHello = new ZusiRemoteID(1, 2);

        /// <summary>
        /// Predefined communication ID.
        /// </summary>
        public static readonly ZusiRemoteID AckNeededData = new ZusiRemoteID(2, 4);

        /// <summary>
        /// Predefined communication ID.
        /// </summary>
        public static readonly ZusiRemoteID FtdData = new ZusiRemoteID(2, 10);

        /// <summary>
        /// Predefined communication ID.
        /// </summary>
        public static readonly ZusiRemoteID Operation = new ZusiRemoteID(2, 11);

        /// <summary>
        /// Predefined communication ID.
        /// </summary>
        public static readonly ZusiRemoteID ProgData = new ZusiRemoteID(2, 12);

        // stack of ids 
        private readonly int[] _idPath = new int[16];
        // next position on the stack be to written
        private int _position;
        private int? _hash;

        /// <summary>
        /// Creates a Zusi Remote ID from its string representation.
        /// </summary>
        /// <param name="uid">Valid representation is given in ToString()</param>
        /// <returns>New Zusi Remote ID</returns>
        public static ZusiRemoteID FromString(string uid)
        {
            List<int> temp = new List<int>();
            foreach (var b in uid.Split('.'))
            {
                // Each segment is read as a hexadecimal int, as ToString writes it, so an empty
                // segment, as in "1..2", throws.
                if(!int.TryParse(b, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out var i))
                    throw new ArgumentException("invalid value '" + uid + "'");
                temp.Add(i);
            }
            return new ZusiRemoteID(temp.ToArray());
        }

        /// <summary>
        /// Creates an Id with the given path.
        /// </summary>
        public ZusiRemoteID(params int[] ids)
        {
            // A null or empty list leaves an ID with an empty path.
            if (ids == null || ids.Length <= 0) return;

            // Ids beyond the sixteen slots are dropped.
            var valid = Math.Min(_idPath.Length, ids.Length);

            // The path is stored reversed, so the first given id sits at the top of the stack;
            // e.g. (2, 10) is stored as [10, 2] and printed "2.A".
            Array.Copy(ids, 0, _idPath, 0, valid);

            Array.Reverse(_idPath, 0, valid);

            _position = valid;
        }

        /// <summary>
        /// Appends the given id to the stack.
        /// </summary>
        /// <param name="id">The id to append to the path.</param>
        public void Append(int id)
        {
            if (_position == _idPath.Length) throw new OverflowException("id path too long");
            _idPath[_position++] = id;
            // The path changed, so the cached CRC must be recomputed; an ID already used as a
            // dictionary key should not be appended to.
            _hash = null;
        }


        /// <summary>
        /// Appends the given item.
        /// </summary>
        public void Append(IZusiRemoteControlItem i)
        {
            Append(i.ID);
        }

        /// <inheritdoc />
        public bool Equals(ZusiRemoteID other)
        {
            // The CRC32 values are compared first; only matching ones have their paths compared.
            return !(other is null) && (ReferenceEquals(this, other) || GetHashCode() == other.GetHashCode()
                && _idPath.AsSpan(0, _position).SequenceEqual(other._idPath.AsSpan(0, other._position)));
        }

        /// <summary>
        /// Gets equality by calculated shortcut hashes and the paths; only IDs can be equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is ZusiRemoteID other && Equals(other);
        }

        /// <summary>
        /// Gets short-cut hash by CRC32
        /// </summary>
        public override int GetHashCode()
        {
            if (_hash == null)
            {
                // Only the filled slots are hashed, e.g. two ids give 8 bytes, so unused slots
                // never affect equality.
                byte[] bytes = new byte[_position * sizeof(int)];
                Buffer.BlockCopy(_idPath, 0, bytes, 0, bytes.Length);
                _hash = CRC.Crc32(bytes);
            }
            return _hash.Value;
        }

        /// <summary>
        /// Gets a representation of the path written as period-separated hexadecimal numbers.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            bool p = false;
            // Prints from the top of the stack down, so later appended ids come first.
            for (int i = _position - 1; i >= 0; i--)
            {
                if (p) sb.Append('.');
                sb.AppendFormat("{0:X}", _idPath[i]);
                p = true;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Checks equality.
        /// </summary>
        public static bool operator ==(ZusiRemoteID obj1, ZusiRemoteID obj2)
        {
            // Two nulls are equal; a null and an ID are not.
            return !(obj1 is null) ? obj1.Equals(obj2) : obj2 is null;
        }

        /// <summary>
        /// Checks non-equality.
        /// </summary>
        public static bool operator !=(ZusiRemoteID obj1, ZusiRemoteID obj2)
        {
            return !(obj1 == obj2);
        }
    }
}
