namespace ZusiFahrpultLib.ATC
{
    /// <summary>
    /// A train protection system exposes its Bauart string, plus settings and running data for
    /// itself and for ZUB, each as an IUpdateable.
    /// </summary>
    public interface IAtc
    {
        string Bauart { get; }
        IUpdateable Settings { get; }
        IUpdateable RunningData { get; }

        IUpdateable ZUBSettings { get; }
        IUpdateable ZUBRunningData { get; }
    }
}
