using log4net;
using Solnetro;
using System;
using System.IO;
using ZusiFahrpultLib.Miscellaneous;

namespace ZusiFahrpultLib.ZusiRemote
{
  /// <summary>
  /// Collects raw bytes in a buffer and cuts complete top-level messages from the front of it.
  /// </summary>
  public sealed class ZusiRemoteParser : Disposable
  {
    private static readonly ILog _log = LogManager.GetLogger(typeof(ZusiRemoteParser));

    private readonly MemoryStream _dataStream = new MemoryStream();

    private long _dataSizeTotal = 0;

    /// <summary>
    /// Deepest node nesting a message may have. Deeper data is refused before the recursion of
    /// <see cref="TryParse(BinaryReader, uint)"/> can overflow the stack.
    /// </summary>
    internal const uint MAX_LEVEL = 64;

    public static ZusiRemoteParser Load(string filename)
    {
      return File.Exists(filename) ?
        new ZusiRemoteParser(filename) :
        throw new FileNotFoundException($"File {filename} does not exists.");
    }

    public ZusiRemoteParser() { }

    private ZusiRemoteParser(string filename)
    {
      using var fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
      fs.CopyTo(_dataStream);
      // _dataSizeTotal marks where valid data ends. Reads must never go past it.
      _dataSizeTotal = _dataStream.Position;
      _dataStream.Rewind();
    }

    /// <summary>
    /// Takes a new raw data and append them to the current pre-processed data stream.
    /// This is part of external parsing strategy and works in conjunction with
    /// <see cref="BeginParse"/>, <see cref="EndParse"/>, <see cref="Parse"/>
    /// and <see cref="TryParse()"/>.
    /// </summary>
    /// <param name="source">an external byte array to read the specified number of bytes from</param>
    /// <param name="start">a position in the array at which to start the reading data</param>
    /// <param name="count">the maximum of bytes to read from the array starting at the specified
    ///   position</param>
    public void Append(byte[] source, int start, int count)
    {
      _dataStream.Write(source, start, count);
      _dataSizeTotal = _dataStream.Position;
    }

    /// <summary>
    /// Start the sequence of data parsing and rewind the pre-processed data stream to its
    /// beginning. This is part of external parsing strategy and works in conjunction with
    /// <see cref="Append(byte[], int, int)"/>, <see cref="EndParse(bool)"/>, <see cref="Parse"/>
    /// and <see cref="TryParse()"/>.
    /// </summary>
    public void BeginParse() => _dataStream.Rewind();

    /// <summary>
    /// End the sequence of raw data parsing and housekeeping the stream buffers and pointers. This
    /// is part of external parsing strategy and works in conjunction with
    /// <see cref="Append(byte[], int, int)"/>, <see cref="BeginParse()"/>, <see cref="Parse"/>
    /// and <see cref="TryParse()"/>.
    /// </summary>
    /// <param name="dataProcessed">determines whether the consecutive data block has been
    /// recognized as a valid protocol data.</param>
    public void EndParse(bool dataProcessed)
    {
      if (dataProcessed)
      {
        // Whatever comes after the parsed message is moved to the start of the buffer, so the next
        // parse begins at offset 0.
        var len = (int)(_dataSizeTotal - _dataStream.Position);
        if (len > 0)
        {
          var buffer = new byte[len];
          _ = _dataStream.Read(buffer, 0, len);
          _dataStream.Reset();
          _dataStream.Write(buffer, 0, len);
          _dataSizeTotal = len;
        }
        else
        {
          _dataStream.Reset();
          _dataSizeTotal = 0;
        }
      }
      else
      {
        // If the buffered data grow to 1 MiB without producing a valid message, they are discarded
        // so they cannot grow without limit.
        if (_dataSizeTotal >= (1 << 20))
        {
          _log.WarnFormat("input stream data have reached the paint threshold of {0} MB", (1 << 20) >> 20);
          _dataStream.Reset();
          _dataSizeTotal = 0;
        }
        else
          _ = _dataStream.Seek(_dataSizeTotal, SeekOrigin.Begin);
      }
    }

    /// <summary>
    /// Return raw bytes that were sent to the pre-processing and which are meant to be used
    /// exclusively for protocol tracking purposes
    /// </summary>
    public byte[] GetRawData(int length)
    {
      var buffer = new byte[length];
      // Reads directly from the stream's internal buffer at the current position. The stream
      // position is not moved.
      Array.Copy(_dataStream.GetBuffer(), _dataStream.Position, buffer, 0, length);
      return buffer;
    }

    /// <summary>
    /// Try to parse the current raw data to a set of object nodes. This is part of external
    /// parsing strategy and works in conjunction with <see cref="Append(byte[], int, int)"/>,
    /// <see cref="BeginParse()"/> and <see cref="EndParse(bool)"/>.
    /// </summary>
    /// <returns>a <see cref="ZusiRemoteControlNode"/> that holds all parsed information from the raw
    /// data grabbed from a remote client.</returns>
    public ZusiRemoteControlNode Parse()
    {
      using var br = new BinaryReader(_dataStream, Utils.Encoding1252, true);
      return new ZusiRemoteControlNode(br);
    }

    public void Skip(int length) => _dataStream.Seek(length, SeekOrigin.Current);

    /// <summary>
    /// Try to parse the current raw data with basic validation. This is part of simplified parsing
    /// strategy and works in conjunction with <see cref="Parse"/>.
    /// </summary>
    /// <returns>the length in bytes of a valid sequence of raw data, or 0 if source data are
    /// invalid or incomplete.</returns>
    public int TryParse()
    {
      // The position is always put back afterwards, so the real parse starts from the same place.
      var startPos = _dataStream.Position;
      try
      {
        using var br = new BinaryReader(_dataStream, System.Text.Encoding.UTF8, true);
        return TryParse(br, 0) ? (int)(_dataStream.Position - startPos) : 0;
      }
      finally
      {
        _dataStream.Position = startPos;
      }
    }

    protected override void Dispose(bool disposing) { if (disposing) _dataStream.Dispose(); }

    /// <summary>
    /// A top-level message has to begin with a node. An attribute or an end marker found first at
    /// level 0 makes the data invalid.
    /// </summary>
    public bool TryParse(BinaryReader br, uint level)
    {
      var hasTakenAFirstValidTokenSet = false;

      if (!br.TryReadInt32(out var len))
        return false;

      while (len >= 0)
      {
        if (len == 0) // new node
        {
          if (level == 0 && !hasTakenAFirstValidTokenSet)
            hasTakenAFirstValidTokenSet = true;

          if (!br.TryReadInt16(out var id) || id < 0 || level >= MAX_LEVEL)
            return false;

          if (!TryParse(br, level + 1))
            return false;
        }
        else // attribute set
        {
          if (level == 0 && !hasTakenAFirstValidTokenSet)
            return false;

          // Only the length is checked before skipping; the ID is not read, because the 2-byte ID
          // counts toward len.
          if (len < sizeof(short) || br.BaseStream.Remain() < len)
            return false;

          _ = br.BaseStream.Seek(len, SeekOrigin.Current);
        }

        if (level == 0)
          break;

        // Running out of bytes in the middle of a node means the message is not complete yet,
        // which is not treated as corrupt.
        if (!br.TryReadInt32(out len))
        {
          return false;
        }
      }

      return level > 0 || hasTakenAFirstValidTokenSet;
    }
  }
}
