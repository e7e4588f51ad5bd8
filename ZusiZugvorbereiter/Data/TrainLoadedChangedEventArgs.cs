namespace ZusiZugvorbereiter.Data
{
    /// <summary>
    /// Raised when the loaded state of the train changes.
    /// </summary>
    public delegate void TrainLoadedChangedEventHandler(object sender, TrainLoadedChangedEventArgs e);

    public class TrainLoadedChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Whether the train is loaded now.
        /// </summary>
        public bool Available { get; }

        public TrainLoadedChangedEventArgs(bool available) => Available = available;
    }
}
