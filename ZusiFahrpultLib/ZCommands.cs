namespace ZusiFahrpultLib
{
    /// <summary>
    /// Message kinds with fixed numbers: handshake values run 1 to 4, data values 10 to 12, and
    /// client-to-simulator values 266 to 268. Changing a number makes the two sides disagree.
    /// </summary>
    public enum ZCommands
    {
        /// <summary>
        /// Keine Daten
        /// </summary>
        Nothing = 0,
        /// <summary>
        /// Hallo, ich bin ein Fahrpult. Erwarte Daten.
        /// </summary>
        Hello = 1,
        /// <summary>
        /// Empfangsbestätigung der Hallonachricht
        /// </summary>
        AckHello = 2,
        /// <summary>
        /// Welche Daten müssen an diesen Client gesendet werden
        /// </summary>
        NeededData = 3,
        /// <summary>
        /// Empfangsbestätigung der NeededData Nachricht
        /// </summary>
        AckNeededData = 4,
        /// <summary>
        /// Empfang von Führerstandsanzeigen
        /// </summary>
        DataFTD = 10,
        /// <summary>
        /// Empfang von Führerstandsbedienungen
        /// </summary>
        DataOperation = 11,
        /// <summary>
        /// Empfang von Programmdaten
        /// </summary>
        DataProg = 12,
        /// <summary>
        /// Eingabekommando von Fahrpult an Zusi
        /// </summary>
        Input = 266,
        /// <summary>
        /// Steuerkommando von Fahrpult an Zusi
        /// </summary>
        Control = 267,
        /// <summary>
        /// Follows Control at 268.
        /// </summary>
        Graphic = 268,
    }
}
