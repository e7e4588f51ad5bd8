/*
 * A tree node with an integer ID, a settable parent and enumerable children. It exposes a
 * ZusiRemoteID, fills a passed ZusiRemoteID through GetUniqueID, and writes itself to a
 * BinaryWriter.
 */
using System.Collections.Generic;
using System.IO;

namespace ZusiFahrpultLib.ZusiRemote
{
    public interface IZusiRemoteControlItem
    {
        IEnumerable<IZusiRemoteControlItem> Children { get; }
        bool HasChildren { get; }
        int ID { get; }
        IZusiRemoteControlItem Parent { get; set; }
        ZusiRemoteID UniqueID { get; }

        void GetUniqueID(ZusiRemoteID uniqueID);
        void Write(BinaryWriter bw);
    }
}
