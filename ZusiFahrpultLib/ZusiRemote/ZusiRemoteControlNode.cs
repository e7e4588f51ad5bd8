using System;
using System.Collections.Generic;
using System.IO;

namespace ZusiFahrpultLib.ZusiRemote
{
  /// <summary>
  /// A node on the wire is a zero length marker, a 16-bit ID, its children, and then a -1 end
  /// marker.
  /// </summary>
  [Serializable]
  public class ZusiRemoteControlNode : ZusiRemoteControlItem
  {
    private const int BEGIN_NODE = 0;
    private const int END_NODE = -1;

    private readonly List<IZusiRemoteControlItem> _children = new List<IZusiRemoteControlItem>();

    public override IEnumerable<IZusiRemoteControlItem> Children => _children;

    public override bool HasChildren => _children.Count > 0;

    /// <summary>
    /// Get the child node randomly from the child collection using its unique ID
    /// </summary>
    /// <param name="id">an unique node ID</param>
    internal IZusiRemoteControlItem this[ZusiRemoteID id] => GetChild(id);

    /// <summary>
    /// Get the child node randomly from the child collection using its index
    /// </summary>
    /// <param name="index">an index of node position in the child collection</param>
    internal IZusiRemoteControlItem this[int index] =>
      _children.Count > 0 ? _children[index] : null;

    /// <summary>
    /// Initialize a new instance of <see cref="ZusiRemoteControlNode"/> class using the specified
    /// ID.
    /// </summary>
    /// <param name="id">An ID to represent the type and name of data.</param>
    public ZusiRemoteControlNode(int id) : base(id) { }

    /// <summary>
    /// Reads the node's own header first, then its children, from the same reader.
    /// </summary>
    public ZusiRemoteControlNode(BinaryReader br) : base(GetID(br)) => Read(this, br);

    /// <summary>
    /// Add the specified sub-node to the internal child object collection
    /// </summary>
    /// <param name="child">a node object</param>
    public void AddChild(IZusiRemoteControlItem child)
    {
      if (child != null)
      {
        // Setting Parent here is what makes the child's UniqueID include this node's path.
        child.Parent = this;
        _children.Add(child);
      }
    }

    /// <summary>
    /// Find the child node recursively using the specified unique node ID
    /// </summary>
    /// <param name="uid">a unique ID, which is usually a concatenated ID of the node with all its
    /// parent nodes above in the object tree.</param>
    internal IZusiRemoteControlItem GetChild(ZusiRemoteID uid)
    {
      foreach (var child in _children)
      {
        // The search is depth-first and returns the first match. Each comparison rebuilds the
        // child's path.
        if (child.UniqueID == uid)
          return child;

        if (child is ZusiRemoteControlNode node)
        {
          var i = node[uid];
          if (i != null)
            return i;
        }
      }

      return null;
    }

    public override void Write(BinaryWriter bw)
    {
      bw.Write(BEGIN_NODE);
      bw.Write((short)_id);
      _children.ForEach(c => c.Write(bw));
      bw.Write(END_NODE);
    }

    /// <summary>
    /// Get the value of the specified node located at the specified index
    /// </summary>
    /// <param name="index">A zero-based index of node position in the child collection.</param>
    /// <returns>the node value</returns>
    public T GetValue<T>(int index)
    {
      var attr = index >= 0 && index < _children.Count ? _children[index] : null;
      return attr is ZusiRemoteControlAttribute<T> typedAttr ? typedAttr.Value : default;
    }

    /// <summary>
    /// Get the value of a simple node located at the first index.
    /// </summary>
    public byte GetSimpleValue() =>
      _children.Count > 0 && _children[0] is ZusiRemoteControlCommonAttribute attr ?
        attr.GetValue<byte>() : (byte)0;

    /// <summary>
    /// Try to set a new data value for a bound property of the specified node located at the
    /// specified index
    /// </summary>
    /// <typeparam name="T">class type of the specified node</typeparam>
    /// <param name="index">A zero-based index of node position in the child collection.</param>
    /// <param name="value">a new value</param>
    public void SetValue<T>(int index, T value)
    {
      var attr = index >= 0 && index < _children.Count ? _children[index] : null;
      if (attr is ZusiRemoteControlAttribute<T> typedAttr)
        typedAttr.Value = value;
    }

    private static int GetID(BinaryReader br)
    {
      // The leading length field of a node is always 0, so its value is thrown away.
      _ = br.ReadInt32();
      return br.ReadInt16();
    }

    private void Read(ZusiRemoteControlNode parent, BinaryReader br)
    {
      var len = br.ReadInt32();
      // A negative length is the end-of-node marker and ends this node's children. A length of 0
      // starts a nested node.
      while (len >= 0)
      {
        var id = br.ReadInt16();
        if (len == BEGIN_NODE)
        {
          var node = new ZusiRemoteControlNode(id);
          node.Read(this, br);
          AddChild(node);
        }
        else
        {
          // The attribute length includes the 2-byte ID that has already been read, so only len -
          // 2 value bytes remain.
          AddChild(new ZusiRemoteControlCommonAttribute(id, br, len - 2));
        }

        // Only the parsing constructor passes this node as parent, so that top-level call reads a
        // single item and stops. Nested nodes receive a parent and read until their end marker.
        if (parent == null) //this is the root node
          break;

        len = br.ReadInt32();
      }
    }
  }
}
