using ZusiFahrpultLib.ZusiRemote;

namespace ZusiFahrpultLib
{
    /// <summary>
    /// A keyboard command (Tastaturbefehl): read from an operation Zusi sends, or written as the
    /// keyboard-input node a client sends.
    /// </summary>
    public class KeyboardCommand : IOperation
    {
        public KbdAssignment Assignment { get; }
        public KbdCommand Command { get; }
        public KbdAction Action { get; }
        public short Position { get; }
        public float Value { get; }

        public KeyboardCommand(KbdAssignment assignment, KbdAction action, KbdCommand command)
            : this(assignment, action, 0, 0f, command) { }

        public KeyboardCommand(KbdAssignment assignment, KbdAction action, short position, float value, KbdCommand command)
        {
            Assignment = assignment;
            Action = action;
            Position = position;
            Value = value;
            Command = command;
        }

        /// <summary>
        /// Reads the attributes 1 Tastaturzuordnung, 2 Tastaturkommando, 3 Tastaturaktion,
        /// 4 Schalterposition and 5 Spezial; missing ones stay 0.
        /// </summary>
        internal KeyboardCommand(ZusiRemoteControlNode node)
        {
            foreach (var item in node.Children)
            {
                if (item is ZusiRemoteControlCommonAttribute attr)
                {
                    switch (attr.ID)
                    {
                        case 1: Assignment = (KbdAssignment)attr.GetValue<ushort>(); break;
                        case 2: Command = (KbdCommand)attr.GetValue<ushort>(); break;
                        case 3: Action = (KbdAction)attr.GetValue<short>(); break;
                        case 4: Position = attr.GetValue<short>(); break;
                        case 5: Value = attr.GetValue<float>(); break;
                    }
                }
            }
        }

        /// <summary>
        /// The keyboard-input node (Tastatureingabe, id 1) with this command's five attributes.
        /// </summary>
        public ZusiRemoteControlNode ToNode()
        {
            var node = new ZusiRemoteControlNode(1);
            node.AddChild(new ZusiRemoteControlAttribute<ushort>(1, (ushort)Assignment));
            node.AddChild(new ZusiRemoteControlAttribute<ushort>(2, (ushort)Command));
            node.AddChild(new ZusiRemoteControlAttribute<short>(3, (short)Action));
            node.AddChild(new ZusiRemoteControlAttribute<short>(4, Position));
            node.AddChild(new ZusiRemoteControlAttribute<float>(5, Value));
            return node;
        }

        public override string ToString() => $"{Assignment} {Command} {Action} {Position} {Value}";
    }

    /// <summary>
    /// Sets a <see cref="KbdAssignment"/> to full on
    /// </summary>
    public sealed class KeyboardCommandDown : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">wich control to set</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandDown(KbdAssignment assignment, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Down, command) { }
    }

    /// <summary>
    /// Sets a <see cref="KbdAssignment"/> to off
    /// </summary>
    public sealed class KeyboardCommandUp : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandUp(KbdAssignment assignment, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Up, command) { }
    }

    /// <summary>
    /// Increments a <see cref="KbdAssignment"/> the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandIncrDown : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandIncrDown(KbdAssignment assignment, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Incr_Down, command) { }
    }

    /// <summary>
    /// Increments a <see cref="KbdAssignment"/> by the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandIncrUp : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandIncrUp(KbdAssignment assignment, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Incr_Up, command) { }
    }

    /// <summary>
    /// Decrements a <see cref="KbdAssignment"/> by the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandDecrDown : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandDecrDown(KbdAssignment assignment, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Decr_Down, command) { }
    }

    /// <summary>
    /// Decrements a <see cref="KbdAssignment"/> the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandDecrUp : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandDecrUp(KbdAssignment assignment, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Decr_Up, command) { }
    }

    /// <summary>
    /// Makes the <see cref="KbdAssignment"/> appear as if it's at a certain position.
    /// </summary>
    public sealed class KeyboardCommandAbsolute : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="pos">the position the control should appear to be in</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public KeyboardCommandAbsolute(KbdAssignment assignment, short pos, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Absolute, pos, 0f, command) { }
    }

    /// <summary>
    /// This sets an <see cref="KbdAssignment"/> to an absolute value given as a float,
    /// e.g. a joystick axis.
    /// </summary>
    public sealed class JoystickCommand : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="value">the new value of this control. Check Zusi for the max/min values of the
        /// K2.3 command you want to set.</param>
        /// <param name="command">one of the special values, e.g. <see cref="KbdCommand.Unbestimmt"/></param>
        public JoystickCommand(KbdAssignment assignment, float value, KbdCommand command = KbdCommand.Unbestimmt) : base(assignment, KbdAction.Absolute1000, 0, value, command) { }
    }
}
