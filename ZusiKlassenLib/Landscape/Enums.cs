using System;

namespace ZusiKlassenLib.Landscape
{
    /// <summary>
    /// 0x0001 Keyword = Achung bei TRn: unterschiedliche Renderflags, meist 9
    /// 0x0002 Keyword = Achung bei TRn: unterschiedliche Renderflags, meist 10
    /// 0x0004 Keyword = D = DDS
    /// 0x0008 unbekannt
    /// 0x0010 Keyword = Sonderflag
    /// 0x0020 Keyword = Niemals löschen, wenn Detailstufen vorgehalten werden
    /// 0x0040 unbekannt meist in den Hauptsachenblöcken
    /// 0x0080 unbekannt
    /// 0x0100 unbekannt
    /// </summary>
    [Flags]
    public enum LoadFlagsType
    {
        /// <summary>
        /// Each member is a single bit, so a stored value can combine several, e.g. 0x0004 | 0x0020
        /// = 0x0024 for a tile file kept across detail levels.
        /// </summary>
        Unknown_1               = 0x0001,
        Unknown_2               = 0x0002,
        /// <summary>
        /// The summary lists bit 0x0004 as the DDS keyword.
        /// </summary>
        TileFile                = 0x0004,
        Unknown_8               = 0x0008,
        WriteProtect            = 0x0010,
        /// <summary>
        /// The summary lists bit 0x0020 as "never delete while detail levels are kept".
        /// </summary>
        TileDetailFile          = 0x0020,
        Unknown_64              = 0x0040,
        Unknown_128             = 0x0080,
        Unknown_256             = 0x0100,
    }

    /// <summary>
    /// 0 nichts dazu
    /// 1 normal
    /// 2 Transparent
    /// 3 Normal-Transparent
    /// 4 halbdurchsichtig
    /// 9 Fenstergrafik
    /// 11 Tunnelnebel
    ///
    /// Flag 1 (0x1) = Hallo ich bin das Tunnelportal, welches einen Nebelblock am Tunnelportal zieht.
    /// Flag 2 (0x2) =  + Stoffäquivalente werfen Acrylglasäquivalentschatten
    /// Flag 4 (0x4) = + Stoffäquivalente blenden hell über das Glasäquivalent raus
    /// Flag 8 (0x8) = + sind Spiegelflächen
    /// </summary>
    public enum RenderFlagsType
    {
        /// <summary>
        /// Values run in declaration order from 0 to 11, so inserting or reordering a member shifts
        /// every later number; 9 and 11 match the window graphic and tunnel fog values listed
        /// above.
        /// </summary>
        Individual  = 0,
        Default, 
        Transparency, 
        Default_Transparency, 
        HalfTransparency1, 
        Default_Lit, 
        SignalMask, 
        SignalLamp, 
        HalfTransparency2,
        WindowOverlay_Dimmable,
        WindowOverlay_Switchable,
        MistZone
    }

    public enum TypGF
    {
        /// <summary>
        /// Numbers are fixed explicitly, so members can be reordered without changing stored
        /// values.
        /// </summary>
        Ignore                  = 0,
        Standard                = 1,
        Tunnel                  = 2,
        Oberbau                 = 3,
        Waldrand                = 4,
        Waldflaeche_GF          = 5,
        Grundplatte_GF          = 6, 
        Hintergrund_GF          = 7,
    }

    public enum TypLs3
    {
        /// <summary>
        /// Zero marks no assigned role; values up to 22 are given explicitly and must stay
        /// unchanged.
        /// </summary>
        None                    = 0,
        Grundplatte             = 1,
        Bahndamm                = 2,
        Stuetzmauer             = 3,
        Gleisbett               = 4,
        Schulter                = 5,
        Randweg                 = 6,
        Gleiszwischenraum       = 7,
        Schiene                 = 8,
        Radlenker               = 9,
        Bahnsteig               = 10,
        Strasse                 = 11,
        Wasser                  = 12,
        Tunnel                  = 13,
        Fahrleitung             = 14,
        Wald                    = 15,
        Dummy                   = 16,
        Spitzenlicht_vorne      = 17,
        Schlusslicht_vorne      = 18,
        Spitzenlicht_hinten     = 19,
        Schlusslicht_hinten     = 20,
        Schiene_2D              = 21,
        Radlenker_2D            = 22
    }

    [Flags]
    public enum LODBit
    {
        /// <summary>
        /// The bit order is reversed, LOD0 being the highest bit 0x8, so shifting a level index
        /// must count down from 3.
        /// </summary>
        LOD3                    = 0x1,
        LOD2                    = 0x2,
        LOD1                    = 0x4,
        LOD0                    = 0x8,
        /// <summary>
        /// All is the union of the four levels, 0x1 | 0x2 | 0x4 | 0x8 = 0xF.
        /// </summary>
        All                     = 0xF
    }
}
