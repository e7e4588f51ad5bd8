/*
 * Base for every node and attribute in the tree: it keeps the numeric ID and the parent link that
 * AddChild sets.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZusiFahrpultLib.ZusiRemote
{
  [Serializable]
  public abstract class ZusiRemoteControlItem : IZusiRemoteControlItem
  {
    private IZusiRemoteControlItem _parent;
    protected int _id;

    public abstract void Write(BinaryWriter bw);

    public virtual IEnumerable<IZusiRemoteControlItem> Children => null;

    public virtual bool HasChildren => false;

    public int ID => _id;

    public ZusiRemoteID UniqueID => GetUniqueID();

    public IZusiRemoteControlItem Parent { get => _parent; set => _parent = value; }

    public ZusiRemoteControlItem(int id) => _id = id;

    /// <summary>
    /// Appends this item, then recurses through each ancestor up to the root; UniqueID builds a
    /// fresh ID this way on every access.
    /// </summary>
    public void GetUniqueID(ZusiRemoteID uniqueID)
    {
      uniqueID.Append(this);
      _parent?.GetUniqueID(uniqueID);
    }

    private ZusiRemoteID GetUniqueID()
    {
      var uniqueID = new ZusiRemoteID(new int[] { });
      GetUniqueID(uniqueID);
      return uniqueID;
    }
  }
}
