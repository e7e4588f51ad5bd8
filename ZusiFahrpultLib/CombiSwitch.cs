/*
 * Builds a combined switch operation from a protocol node by reading the typed values of its
 * direct attribute children; the properties are set only in the constructor.
 */
using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// A combined switch operation (Kombischalter) received from Zusi.
    /// </summary>
    public class CombiSwitch : IOperation
    {
        public KbdAssignment Assignment { get; }
        public CombiSwitchFunctionType Function { get; }
        public short Position { get; }

        /// <summary>
        /// Reads the attributes 1 Tastaturzuordnung, 2 Funktion and 3 Raster.
        /// </summary>
        internal CombiSwitch(ZusiRemoteControlNode node)
        {
            // Nested nodes and attributes with other IDs are skipped; a missing attribute leaves
            // its property at 0, and a repeated one overwrites the earlier value.
            foreach (var item in node.Children)
            {
                if (item is ZusiRemoteControlCommonAttribute attr)
                {
                    switch (attr.ID)
                    {
                        case 1: Assignment = (KbdAssignment)attr.GetValue<ushort>(); break;
                        case 2: Function = (CombiSwitchFunctionType)attr.GetValue<ushort>(); break;
                        case 3: Position = attr.GetValue<short>(); break;
                    }
                }
            }
        }
    }
}
