namespace ZusiFahrpultLib
{
    /// <summary>
    /// Numbers of the Führerstandsanzeigen (FTD) of the Zusi 3 protocol that the library reads.
    /// </summary>
    public enum ZFtdID : short
    {
        StatusNotbremssystem = 0x22,
        Stromabnehmer = 0x55,
        StatusSifa = 0x64,
        StatusZugbeeinflussung = 0x65,
        StatusTueren = 0x66,
        SteuerwagenStromabnehmer = 0x88,
        StatusFahrzeug = 0x8D,
        StatusZugverband = 0x8E,
        StatusWeichen = 0x92,
        StatusZugFahrdaten = 0xAB,
    }
}
