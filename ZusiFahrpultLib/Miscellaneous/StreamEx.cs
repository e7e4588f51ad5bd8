using System.IO;
using System.Text;

namespace ZusiFahrpultLib.Miscellaneous
{
  public static class StreamEx
  {
    public static void WriteTo(this Stream s, Stream destination)
    {
      if (s is MemoryStream ds) // workaround on a well documented .NET bug (see http://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=360340)
        ds.WriteTo(destination);
      else if (s.Length > 0)
        s.CopyTo(destination);
    }

    public static void Dump(this Stream s, StreamWriter writer, string caption)
    {
      var sb = new StringBuilder();
      if (!string.IsNullOrEmpty(caption))
      {
        sb.Append('-', 4);
        sb.Append(' ');
        sb.Append(caption);
        // Pads the caption line out to 40 characters. A caption too long to fit is written without
        // any padding.
        if (40 - sb.Length > 1)
        {
          sb.Append(' ');
          sb.Append('-', 40 - sb.Length);
        }
      }
      else
        sb.Append('-', 40);
      writer.WriteLine(sb.ToString());

      // Dumps one top-level item after another until the stream ends or an item is malformed.
      while (s.Position < s.Length)
      {
        using var br = new BinaryReader(s, Encoding.UTF8, true);
        if (!br.Dump(writer, 0, 0))
        {
          writer.WriteLine("cancelled due to protocol error");
          break;
        }
      }
    }
  }
}
