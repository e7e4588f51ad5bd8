namespace ZusiFahrpultLib.Zusi3
{
    /// <summary>
    /// The data sources the program can read from; Zusi over TCP is the one there is.
    /// </summary>
    public sealed class ZusiConnectionServices
    {
        public static ZusiConnectionServices Instance { get; } = new ZusiConnectionServices();

        public ZusiService CurrentService => ZusiService.Instance;
    }
}
