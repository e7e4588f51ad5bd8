namespace ZusiZugvorbereiter.Data
{
    /// <summary>
    /// Raised when the loaded state of the train changes.
    /// </summary>
    public delegate void TrainLoadedChangedEventHandler(object sender, TrainLoadedChangedEventArgs e);
}
