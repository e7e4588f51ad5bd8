namespace ZusiFahrpultLib
{
    /// <summary>
    /// Stored as short; None is 0.
    /// </summary>
    public enum ZProgID : short
    {
        None = 0,
        /// <summary>
        /// Pfad von Zug- oder Strecke-Datei
        /// </summary>
        Zugdatei = 1,
        /// <summary>
        /// Zugnummer
        /// </summary>
        Zugnummer = 2,
        /// <summary>
        /// Ladepause
        /// </summary>
        Ladepause = 3,
        /// <summary>
        /// Buchfahrplan/Fahrplan
        /// </summary>
        Buchfahrplan = 4,
        /// <summary>
        /// The highest id at 5.
        /// </summary>
        ZugUebernommen = 5,
    }
}
