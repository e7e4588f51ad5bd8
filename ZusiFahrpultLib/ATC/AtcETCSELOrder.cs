/*
 * Holds one ETCS order value and raises a property-changed notification only when the value
 * actually changes.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib.ATC
{
  public class AtcETCSELOrder : ZusiRemoteObject
  {
    private ETCSELOrder _order = default;

    public ETCSELOrder Order
    {
      get => _order;
      private set
      {
        if (_order != value)
        {
          _order = value;
          OnPropertyChanged("Order");
        }
      }
    }

    public AtcETCSELOrder() { }

    internal AtcETCSELOrder(ZusiRemoteControlNode node) : base(new IZusiRemoteControlItem[] { node }) { }

    /// <summary>
    /// Copies from another instance: each common attribute with ID 1 in its received data sets
    /// Order from its first byte, so the last one wins; a source of another type is ignored.
    /// </summary>
    public override void Update(IUpdateable source)
    {
      if (source is AtcETCSELOrder src)
        foreach (var child in src._receivedData)
          if (child is ZusiRemoteControlCommonAttribute attr && attr.ID == 1)
            Order = (ETCSELOrder)attr.GetValue<byte>();
    }
  }
}
