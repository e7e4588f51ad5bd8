namespace ZusiFahrpultLib.Zusi3
{
    /// <summary>
    /// Connection states, ascending: each one includes the ones before it.
    /// </summary>
    public static class DataSourceConnection
    {
        /// <summary>Not connected.</summary>
        public const int CONN_NONE = 0;
        /// <summary>TCP connection open, HELLO sent.</summary>
        public const int CONN_CONNECTED = 1;
        /// <summary>HELLO acknowledged, needed data requested.</summary>
        public const int CONN_ACCEPTED = 2;
        /// <summary>Needed data acknowledged: data flows.</summary>
        public const int CONN_ACTIVE = 3;
    }
}
