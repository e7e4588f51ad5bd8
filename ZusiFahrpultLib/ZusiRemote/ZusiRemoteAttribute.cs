using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZusiFahrpultLib.Miscellaneous;

namespace ZusiFahrpultLib.ZusiRemote
{
  /// <summary>
  /// Generic container for named datasets and subnodes.
  /// 
  /// A name is expressed as an <code>int</code> value.
  /// </summary>
  [Serializable]
  public class ZusiRemoteControlAttribute<T> : ZusiRemoteControlItem, IZusiRemoteControlAttribute
  {
    /// <summary>
    /// Byte widths of the fixed-size value types a typed attribute can carry. A type not listed
    /// here gets a value size of 0, so only its length and ID are written.
    /// </summary>
    private static readonly Dictionary<Type, Func<int>> _typeSizes = new Dictionary<Type, Func<int>>()
    {
      [typeof(sbyte)]  = () => 1, // Int8
      [typeof(byte)]   = () => 1, // UInt8
      [typeof(short)]  = () => 2, // Int16
      [typeof(ushort)] = () => 2, // UInt16
      [typeof(int)]    = () => 4, // Int32
      [typeof(uint)]   = () => 4, // UInt32
      [typeof(long)]   = () => 8, // Int64
      [typeof(float)]  = () => 4, // Float
      [typeof(double)] = () => 8  // Double
    };

    /// <summary>
    /// Get or set the value for the current node instance.
    /// </summary>
    public T Value { get; set; }

    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlAttribute{T}"/> class using the
    /// specified ID.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    public ZusiRemoteControlAttribute(int id) : base(id) { }

    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlAttribute{T}"/> class using the
    /// specified node ID and value.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    /// <param name="value">A base value to store in that node.</param>
    public ZusiRemoteControlAttribute(int id, T value) : base(id) => Value = value;

    /// <summary>
    /// Write the current node instance to the output stream.
    /// </summary>
    /// <param name="bw"><see cref="BinaryWriter"/> instance to be used for data output.</param>
    public override void Write(BinaryWriter bw)
    {
      // The length prefix counts the two-byte ID as well as the value. For example, an int
      // attribute is written as length 6, then a 2-byte ID, then 4 value bytes.
      bw.Write(GetValueSize() + 2);
      // The ID goes on the wire as 16 bits, so only the low two bytes of _id are kept.
      bw.Write((short)_id);
      WriteValue(bw);
    }
    
    protected virtual int GetValueSize() => _typeSizes.TryGetValue(typeof(T), out var func) ? func() : 0;

    protected virtual void WriteValue(BinaryWriter bw)
    {
      // Each branch boxes Value and unboxes it as the exact type, so the BinaryWriter overload
      // with the matching width is called. A type with no branch writes nothing, which matches its
      // size of 0.
      if (typeof(T) == typeof(sbyte))
        bw.Write((sbyte)(object)Value);
      else if (typeof(T) == typeof(byte))
        bw.Write((byte)(object)Value);
      else if (typeof(T) == typeof(short))
        bw.Write((short)(object)Value);
      else if (typeof(T) == typeof(ushort))
        bw.Write((ushort)(object)Value);
      else if (typeof(T) == typeof(int))
        bw.Write((int)(object)Value);
      else if (typeof(T) == typeof(uint))
        bw.Write((uint)(object)Value);
      else if (typeof(T) == typeof(long))
        bw.Write((long)(object)Value);
      else if (typeof(T) == typeof(float))
        bw.Write((float)(object)Value);
      else if (typeof(T) == typeof(double))
        bw.Write((double)(object)Value);
    }
  }

  /// <summary>
  /// An attribute whose value is a raw byte array. Its length is the array length.
  /// </summary>
  [Serializable]
  public sealed class ZusiRemoteControlAttributeBlob : ZusiRemoteControlAttribute<byte[]>
  {
    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlAttributeBlob"/> class using the
    /// specified node ID.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    public ZusiRemoteControlAttributeBlob(int id) : base(id) { }

    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlAttributeBlob"/> class using the
    /// specified node ID and value.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    /// <param name="value">A base value to store in that node.</param>
    public ZusiRemoteControlAttributeBlob(int id, byte[] value) : base(id, value) { }

    /// <summary>
    /// A null array counts as an empty value, so the length prefix is 2 and no value bytes follow.
    /// </summary>
    protected override int GetValueSize() => Value == null ? 0 : Value.Length;

    protected override void WriteValue(BinaryWriter bw)
    {
      if (Value != null)
        bw.Write(Value);
    }
  }

  /// <summary>
  /// An attribute whose value is a string, written as Windows-1252 bytes with no length byte or
  /// terminator.
  /// </summary>
  [Serializable]
  public sealed class ZusiRemoteControlAttributeString : ZusiRemoteControlAttribute<string>
  {
    private bool _isCP1252 = false;

    /// <summary>
    /// Gets or sets a bool value indicating whether the <see cref="Value"/> string should be
    /// encoded with a Windows 1252 character encoding.
    /// </summary>
    public bool IsCP1252 { get => _isCP1252; set => _isCP1252 = value; }

    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlAttributeString"/> class using the
    /// specified node ID.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    public ZusiRemoteControlAttributeString(int id) : base(id) { }

    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlAttributeString"/> class using the
    /// specified node ID and value.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    /// <param name="value">A base value to store in that node.</param>
    public ZusiRemoteControlAttributeString(int id, string value) : base(id, value) { }

    /// <summary>
    /// The size is taken from the character count. It equals the byte count only because
    /// Windows-1252 uses one byte per character.
    /// </summary>
    protected override int GetValueSize() => string.IsNullOrEmpty(Value) ? 0 : Value.Length;

    protected override void WriteValue(BinaryWriter bw)
    {
      // A null value is written as no bytes, as its size of 0 says. Both branches produce
      // Windows-1252 bytes. The second goes through a UTF-8 round trip first, which gives the
      // same result.
      if (Value == null)
        return;
      if (_isCP1252)
        bw.Write(Utils.Encoding1252.GetBytes(Value));
      else
      {
        bw.Write(Encoding.Convert(Encoding.UTF8, Utils.Encoding1252, Encoding.UTF8.GetBytes(Value)));
      }
    }
  }
}
