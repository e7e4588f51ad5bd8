/*
 * Represents an attribute read from a received stream: the constructor copies its payload bytes,
 * and GetValue or GetUtf8String decode them only when asked. Writing sends the same bytes back,
 * sized by the stored length.
 */
using log4net;
using System;
using System.IO;
using System.Text;
using ZusiFahrpultLib.Miscellaneous;

namespace ZusiFahrpultLib.ZusiRemote
{
  [Serializable]
  public sealed class ZusiRemoteControlCommonAttribute : ZusiRemoteControlAttribute<byte[]>
  {
    private static readonly ILog _log = LogManager.GetLogger(typeof(ZusiRemoteControlCommonAttribute));

    private readonly int _size;

    public int DataSize => _size;

    /// <summary>
    /// len is the payload size without the ID; a negative length, or one beyond the bytes left in
    /// the stream, throws InvalidDataException before anything is read.
    /// </summary>
    public ZusiRemoteControlCommonAttribute(int id, BinaryReader br, int len) : base(id)
    {
      if (len < 0 || len > br.BaseStream.Length - br.BaseStream.Position)
        throw new InvalidDataException($"invalid attribute length {len}");

      _size = len;
      Value = new byte[len];
      br.Read(Value, 0, len);
    }

    /// <summary>
    /// Decodes as UTF-8 with a leading BOM removed, whereas GetValue&lt;string&gt; decodes as
    /// Windows-1252; an empty or null payload gives an empty string.
    /// </summary>
    public string GetUtf8String()
    {
      if (Value == null || Value.Length == 0)
        return string.Empty;

      var idx = 0;
      var len = Value.Length;
      if (Value.Length >= 3 && Value[0] == 0xEF && Value[1] == 0xBB && Value[2] == 0xBF) // UTF-8 byte-order-mark (BOM) EF BB BF
      {
        idx += 3;
        len -= 3;
      }

      return Encoding.UTF8.GetString(Value, idx, len);
    }

    public T GetValue<T>()
    {
      // Any decoding error is logged and default(T) is returned, for example too few bytes for
      // BitConverter or an empty payload for bool?; a type not listed here also gives default.
      try
      {
        if (typeof(T) == typeof(bool))
          return (T)(object)(_size > 0 && Value[0] == 1);
        else if (typeof(T) == typeof(bool?))
          switch (Value[0])
          {
            // The nullable bool is tri-state: byte 1 gives false, 2 gives true, and any other
            // value gives null.
            case 1:
              return (T)(object)false;

            case 2:
              return (T)(object)true;

            default:
              return default;
          }
        else if (typeof(T) == typeof(sbyte))
          return _size > 0 ? (T)(object)(sbyte)Value[0] : default;
        else if (typeof(T) == typeof(byte))
          return _size > 0 ? (T)(object)Value[0] : default;
        else if (typeof(T) == typeof(short))
          return (T)(object)BitConverter.ToInt16(Value, 0);
        else if (typeof(T) == typeof(ushort))
          return (T)(object)BitConverter.ToUInt16(Value, 0);
        else if (typeof(T) == typeof(int))
          return (T)(object)BitConverter.ToInt32(Value, 0);
        else if (typeof(T) == typeof(uint))
          return (T)(object)BitConverter.ToUInt32(Value, 0);
        else if (typeof(T) == typeof(long))
          return (T)(object)BitConverter.ToInt64(Value, 0);
        else if (typeof(T) == typeof(float))
          return (T)(object)BitConverter.ToSingle(Value, 0);
        else if (typeof(T) == typeof(double))
          return (T)(object)BitConverter.ToDouble(Value, 0);
        else if (typeof(T) == typeof(string))
          return (T)(object)(Value == null || Value.Length == 0 ? string.Empty : Utils.Encoding1252.GetString(Value));
      }
      catch (Exception e)
      {
        _log.ErrorFormat("error while reading a value of type {0}", typeof(T));
        _log.Error(e.ToString());
      }

      return default;
    }

    protected override int GetValueSize() => _size;

    protected override void WriteValue(BinaryWriter bw)
    {
      bw.Write(Value);
    }
  }
}
