namespace ZusiFahrpultLib
{
    /// <summary>
    /// Sets a <see cref="KbdAssignment"/> to full on
    /// </summary>
    public sealed class KeyboardCommandDown : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">wich control to set</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandDown(KbdAssignment assignment, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.Down, command) { }
    }

    /// <summary>
    /// Sets a <see cref="KbdAssignment"/> to off
    /// </summary>
    public sealed class KeyboardCommandUp : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandUp(KbdAssignment assignment, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.Up, command) { }
    }

    /// <summary>
    /// Increments a <see cref="KbdAssignment"/> the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandIncrDown : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandIncrDown(KbdAssignment assignment, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.IncrDown, command) { }
    }

    /// <summary>
    /// Increments a <see cref="KbdAssignment"/> by the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandIncrUp : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandIncrUp(KbdAssignment assignment, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.IncrUp, command) { }
    }

    /// <summary>
    /// Decrements a <see cref="KbdAssignment"/> by the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandDecrDown : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandDecrDown(KbdAssignment assignment, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.DecrDown, command) { }
    }

    /// <summary>
    /// Decrements a <see cref="KbdAssignment"/> the value supplied in
    /// the properties panel
    /// </summary>
    public sealed class KeyboardCommandDecrUp : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandDecrUp(KbdAssignment assignment, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.DecrUp, command) { }
    }

    /// <summary>
    /// Makes the <see cref="KbdAssignment"/> appear as if it's at a certain position.
    /// </summary>
    public sealed class KeyboardCommandAbsolute : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="pos">the position the control should appear to be in</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public KeyboardCommandAbsolute(KbdAssignment assignment, short pos, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.Absolute, pos, 0f, command) { }
    }

    /// <summary>
    /// This sets an <see cref="KbdAssignment"/> to an absolute value given as a float,
    /// e.g. <see cref="KbdAssignment.JoystAxis_0"/> to <see cref="KbdAssignment.JoystAxis_9"/>.
    /// </summary>
    public sealed class JoystickCommand : KeyboardCommand
    {
        /// <summary></summary>
        /// <param name="assignment">which control to set</param>
        /// <param name="value">the new value of this control. Check Zusi for the max/min values of the
        /// K2.3 command you want to set.</param>
        /// <param name="command">one of the special values <see cref="KbdCommand.None"/>
        /// or <see cref="KbdCommand.Fire"/> </param>
        public JoystickCommand(KbdAssignment assignment, float value, KbdCommand command = KbdCommand.None) : base(assignment, KbdAction.Absolute1000, 0, value, command) { }
    }
}
