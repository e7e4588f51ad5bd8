/*
 * Hex-dump helpers for protocol traces, plus a shared Windows-1252 encoding.
 */
using System.IO;
using System.Text;

namespace ZusiFahrpultLib.Miscellaneous
{
  public static class Utils
  {
    private static readonly Encoding _encoding1252;

    public static Encoding Encoding1252 => _encoding1252;

    /// <summary>
    /// Code page 1252 is only available after the code-pages provider is registered, so this must
    /// run before Encoding1252 is used.
    /// </summary>
    static Utils()
    {
      Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      _encoding1252 = Encoding.GetEncoding(1252);
    }

    public static void Dump(this byte[] b, StreamWriter writer, int indent)
    {
      var ss = new StringBuilder();
      if (indent > 0)
        ss.Append(' ', indent * 3);

      var i = 0;
      foreach (var v in b)
      {
        if (i > 0)
          ss.Append(' ');

        ss.AppendFormat("{0:X2}", v);
        i++;
      }

      ss.AppendLine();
      writer.Write(ss.ToString());
    }

    /// <summary>
    /// Integers are dumped through BitConverter in the machine's byte order; on a little-endian
    /// host, short 258 prints as 02 01.
    /// </summary>
    public static void Dump(this short s, StreamWriter writer, int indent) =>
      System.BitConverter.GetBytes(s).Dump(writer, indent);

    public static void Dump(this int i, StreamWriter writer, int indent) =>
      System.BitConverter.GetBytes(i).Dump(writer, indent);
  }
}
