/*
 * Holds one ETCS function-check status that raises a property-changed notification only when the
 * value actually changes.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
  public class AtcETCSFunctionCheck : ZusiRemoteObject
  {
    private ETCSFunctionCheckStatus _status = default;

    public ETCSFunctionCheckStatus Status
    {
      get => _status;
      private set
      {
        if (_status != value)
        {
          _status = value;
          OnPropertyChanged("Status");
        }
      }
    }

    public AtcETCSFunctionCheck() { }

    internal AtcETCSFunctionCheck(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node }) { }

    /// <summary>
    /// Copies from another instance: each common attribute with ID 1 in its received data sets
    /// Status from its first byte, so the last one wins; a source of any other type leaves Status
    /// unchanged.
    /// </summary>
    public override void Update(IUpdateable source)
    {
      if (source is AtcETCSFunctionCheck src)
        foreach (var child in src._receivedData)
          if (child is ZusiRemoteControlCommonAttribute attr && attr.ID == 1)
            Status = (ETCSFunctionCheckStatus)attr.GetValue<byte>();
    }
  }
}
