/*
 * Bit flags for track element functions; each value is a separate bit, so several combine, and
 * None means none set.
 */
using System;

namespace ZusiKlassenLib.Route
{
    [Flags]
    public enum StrElementFuncs
    {
        None                    = 0x0000,
        Tunnel                  = 0x0001,
        NoTrack                 = 0x0002,
        JunctionSet             = 0x0004,
        NoShoulderRight         = 0x0008,
        NoShoulderLeft          = 0x0010
    }
}
