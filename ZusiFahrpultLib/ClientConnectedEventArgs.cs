/*
 * Carries the Zusi version, connection info, optional timetable date and protocol version from an
 * AckHello to handlers of the client-connected event.
 */
using System;
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib;

public delegate void ClientConnectedEventHandler(object sender, ClientConnectedEventArgs e);

/// <summary>
/// What Zusi answered to the client's HELLO.
/// </summary>
public class ClientConnectedEventArgs : EventArgs
{
    public string ZusiVersion { get; }
    public string ConnectionInfo { get; }
    public DateTime? TimeTableDate { get; }
    public string ProtocolVersion { get; }

    /// <summary>
    /// Internal, so only library code can create it; the values are copied once and the get-only
    /// properties cannot change afterwards.
    /// </summary>
    internal ClientConnectedEventArgs(AckHello ack)
    {
        ZusiVersion = ack.ZusiVersion;
        ConnectionInfo = ack.ConnectionInfo;
        TimeTableDate = ack.TimeTableDate;
        ProtocolVersion = ack.ProtocolVersion;
    }
}
