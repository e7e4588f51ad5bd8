namespace ZusiFahrpultLib
{
    /// <summary>
    /// Stored as ushort with implicit values from 0, so each member's number depends on its
    /// position. Inserting or reordering members shifts every later value, so append new ones at
    /// the end only.
    /// </summary>
    public enum KbdAssignment : ushort
    {
        /// <summary>
        /// Programmintern
        /// </summary>
        KeineTastaturbedienung,
        /// <summary>
        /// F.tp.Fst.Fst
        /// </summary>
        Fahrschalter,
        /// <summary>
        /// F.tp.Fst.Dyn_Br
        /// </summary>
        DynamischeBremse,
        /// <summary>
        /// F.tp.Fst.AFB
        /// </summary>
        AFB_Tempomat,
        /// <summary>
        /// F.tp.Druckluft.Hbl
        /// </summary>
        Fuehrerbremsventil,
        /// <summary>
        /// F.tp.Druckluft.Sollwert_Zbr
        /// </summary>
        Zusatzbremsventil,
        /// <summary>
        /// F.tp.Fst.Gng
        /// </summary>
        Gang,
        /// <summary>
        /// F.tp.Schalter.Rz
        /// </summary>
        Richtungsschalter,
        /// <summary>
        /// F.tp.Schalter.Fst2
        /// </summary>
        Stufenschalter,
        /// <summary>
        /// F.tp.Relais_Anforderung.Sd
        /// </summary>
        Sander,
        /// <summary>
        /// F.tp.Batterie.TSHT
        /// </summary>
        Türen,
        /// <summary>
        /// F.tp.Schalter.Lip
        /// </summary>
        Licht,
        /// <summary>
        /// F.tp.Relais_LG.Pf
        /// </summary>
        Pfeife,
        /// <summary>
        /// F.tp.Relais_LG.Gl
        /// </summary>
        Glocke,
        /// <summary>
        /// F.tp.Relais_LG.Ld
        /// </summary>
        Luefter,
        /// <summary>
        /// F.tp.Batterie.LZB_PZB
        /// </summary>
        Zugbeeinflussung,
        /// <summary>
        /// F.tp.Batterie.Sifa
        /// </summary>
        Sifa,
        /// <summary>
        /// F.tp.Batterie.HS
        /// </summary>
        Hauptschalter,
        /// <summary>
        /// F.tp.Schalter.Gr
        /// </summary>
        Gruppenschalter,
        Schleuderschutz,
        /// <summary>
        /// F.tp.Druckluft.GBr
        /// </summary>
        MgBremse,
        /// <summary>
        /// F.tp.Druckluft.Entluft
        /// </summary>
        LokbremseEntlueften,
        /// <summary>
        /// The first block of twenty internal slots takes the positions between LokbremseEntlueften
        /// and Programmsteuerung; taking one away renumbers everything after it.
        /// </summary>
        FahrpultIntern01,
        FahrpultIntern02,
        FahrpultIntern03,
        FahrpultIntern04,
        FahrpultIntern05,
        FahrpultIntern06,
        FahrpultIntern07,
        FahrpultIntern08,
        FahrpultIntern09,
        FahrpultIntern10,
        FahrpultIntern11,
        FahrpultIntern12,
        FahrpultIntern13,
        FahrpultIntern14,
        FahrpultIntern15,
        FahrpultIntern16,
        FahrpultIntern17,
        FahrpultIntern18,
        FahrpultIntern19,
        FahrpultIntern20,
        /// <summary>
        /// F.tp.Druckluft.F_Skip
        /// </summary>
        Programmsteuerung,
        /// <summary>
        /// F.tp.Batterie.Sa
        /// </summary>
        Stromabnehmer,
        /// <summary>
        /// F.tp.Schalter.Lsi
        /// </summary>
        Fuehrerstandssicht,
        LuftpresserAus,
        /// <summary>
        /// F.tp.Batterie.FuTSi
        /// </summary>
        Zugfunk,
        /// <summary>
        /// F.tp.Batterie.COM_LZB
        /// </summary>
        LZB,
        /// <summary>
        /// The second internal block sits between LZB and Notaus, so its positions are fixed by the
        /// members before it.
        /// </summary>
        FahrpultIntern21,
        FahrpultIntern22,
        FahrpultIntern23,
        FahrpultIntern24,
        FahrpultIntern25,
        FahrpultIntern26,
        FahrpultIntern27,
        FahrpultIntern28,
        FahrpultIntern29,
        FahrpultIntern30,
        FahrpultIntern31,
        FahrpultIntern32,
        FahrpultIntern33,
        FahrpultIntern34,
        FahrpultIntern35,
        FahrpultIntern36,
        FahrpultIntern37,
        FahrpultIntern38,
        FahrpultIntern39,
        FahrpultIntern40,
        Notaus,
        Federspeicherbremse,
        BatterieHauptschalterAus,
        /// <summary>
        /// F.tp.Batterie.Eb_NS
        /// </summary>
        NBUe,
        Bremsprobefunktion,
        /// <summary>
        /// F.tp.Schalter.LsP
        /// </summary>
        LeistungAus,
        /// <summary>
        /// The twenty FahrzeugIntern slots come before FuehrertischDeaktivieren, which is the last
        /// and highest value.
        /// </summary>
        FahrzeugIntern01,
        FahrzeugIntern02,
        FahrzeugIntern03,
        FahrzeugIntern04,
        FahrzeugIntern05,
        FahrzeugIntern06,
        FahrzeugIntern07,
        FahrzeugIntern08,
        FahrzeugIntern09,
        FahrzeugIntern10,
        FahrzeugIntern11,
        FahrzeugIntern12,
        FahrzeugIntern13,
        FahrzeugIntern14,
        FahrzeugIntern15,
        FahrzeugIntern16,
        FahrzeugIntern17,
        FahrzeugIntern18,
        FahrzeugIntern19,
        FahrzeugIntern20,
        FuehrertischDeaktivieren,
    }
}
