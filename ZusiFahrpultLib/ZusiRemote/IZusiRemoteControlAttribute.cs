namespace ZusiFahrpultLib.ZusiRemote
{
    /// <summary>
    /// Marks the items of the protocol tree that carry a value.
    /// </summary>
    public interface IZusiRemoteControlAttribute : IZusiRemoteControlItem
    {
    }
}
