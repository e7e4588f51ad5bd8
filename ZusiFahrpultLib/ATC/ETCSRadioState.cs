namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// Values are implicit from 0; NoConnection is 4 and Failure is 5.
    /// </summary>
    public enum ETCSRadioState
    {
        NotConnected,
        Connecting,
        Connected,
        Reconnecting,
        /// <summary>
        /// The Radioblock did not find a RBC
        /// </summary>
        NoConnection,
        /// <summary>
        /// The Radioblock did not found a RBC, but there are multiple infill-areas here and in the trains user-dataset are infill needed here
        /// </summary>
        Failure,
    }
}
