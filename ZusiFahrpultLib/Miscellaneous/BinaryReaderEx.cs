/*
 * Extension methods for BinaryReader that read tokens without throwing on short data, read strings
 * with a leading UTF-8 BOM removed, and write a hex trace of one node tree. Dump walks the token
 * layout the parser checks: a 32-bit length, where 0 opens a node, a negative value closes it, and
 * a positive value is an attribute whose 16-bit ID plus payload take that many bytes.
 */
using System.IO;
using System.Text;
using Solnetro;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.Miscellaneous
{
  public static class BinaryReaderEx
  {
    /// <summary>
    /// Returns false once a token is truncated or nesting reaches MAX_LEVEL; at level 0 it writes
    /// exactly one top-level item and stops.
    /// </summary>
    public static bool Dump(this BinaryReader br, StreamWriter writer, int indent, int level)
    {
      if (!br.TryReadInt32(out var len))
        return false;

      len.Dump(writer, indent);
      while (len >= 0)
      {
        if (len == 0) // "new node" token
        {
          if (!br.TryReadInt16(out var id) || level >= ZusiRemoteParser.MAX_LEVEL)
            return false;

          id.Dump(writer, indent);

          if (!br.Dump(writer, indent + 1, level + 1))
            return false;
        }
        else
        {
          if (!br.TryReadInt16(out var id))
            return false;

          id.Dump(writer, indent);

          // Example: len 5 means a 2-byte ID plus 3 payload bytes; a len below 2 cannot even hold
          // the ID.
          if (len < 2 || br.BaseStream.Remain() < len - 2)
            return false;

          var data = new byte[len - 2];
          
          br.Read(data, 0, len - 2);
          data.Dump(writer, indent);
        }

        if (level <= 0)
          break;

        if (!br.TryReadInt32(out len))
          return false;

        // The end marker is printed one indent shallower, aligned with the node it closes.
        if (len < 0) // "end of node" token
          indent--;

        len.Dump(writer, indent);
      }

      return true;
    }

    public static string ReadString(this BinaryReader r, int len) => r.ReadString(len, Encoding.UTF8);

    public static string ReadString(this BinaryReader r, int len, Encoding encoding)
    {
      string rstr = null;
      if (len > 0)
      {
        byte[] buf = r.ReadBytes(len);
        // The BOM is dropped only when at least one byte follows it; a len of 0 or less yields
        // null.
        rstr = buf.Length > 3 && buf[0] == 0xef && buf[1] == 0xbb && buf[2] == 0xbf ?
          encoding.GetString(buf, 3, buf.Length - 3) : encoding.GetString(buf);
      }
      return rstr;
    }

    public static void Skip(this BinaryReader r, int len) => r.BaseStream.Seek(len, SeekOrigin.Current);

    public static bool TryReadBuffer(this BinaryReader r, byte[] buffer, int index, int count)
    {
      if (r.BaseStream.Remain() >= count)
      {
        if (buffer == null)
          buffer = new byte[count];

        r.Read(buffer, index, count);
        return true;
      }

      return false;
    }

    public static bool TryReadInt16(this BinaryReader r, out short value)
    {
      if (r.BaseStream.Remain() >= sizeof(short))
      {
        value = r.ReadInt16();
        return true;
      }

      value = 0;
      return false;
    }

    public static bool TryReadInt32(this BinaryReader r, out int value)
    {
      if (r.BaseStream.Remain() >= sizeof(int))
      {
        value = r.ReadInt32();
        return true;
      }

      value = 0;
      return false;
    }
  }
}
