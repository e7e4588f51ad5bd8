/*
 * Builds the greeting node a client sends, with four attributes in a fixed order.
 */
namespace ZusiFahrpultLib.ZusiRemote
{
  internal sealed class ZusiRemoteHello : ZusiRemoteControlNode
  {
    /// <summary>
    /// The getters read by child index: index 1 holds the client type, 2 the name and 3 the
    /// version, while index 0 carries the fixed value 2.
    /// </summary>
    public string ClientName => this.GetValue<string>(2);

    public string ClientVersion => this.GetValue<string>(3);

    public ZusiRemoteClientType ClientType => (ZusiRemoteClientType)this.GetValue<ushort>(1);

    public ZusiRemoteHello(string clientString, string clientVersion)
      : this(ZusiRemoteClientType.Fahrpult, clientString, clientVersion) { }

    public ZusiRemoteHello(ZusiRemoteClientType clientType, string clientName, string clientVersion)
      : base(1)
    {
      AddChild(new ZusiRemoteControlAttribute<ushort>(1, 2));
      AddChild(new ZusiRemoteControlAttribute<ushort>(2, (ushort)clientType));
      AddChild(new ZusiRemoteControlAttributeString(3, clientName));
      AddChild(new ZusiRemoteControlAttributeString(4, clientVersion));
    }
  }
}
