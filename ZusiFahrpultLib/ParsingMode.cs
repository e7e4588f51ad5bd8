/*
 * Bit flags: Internal 1 and External 2 combine by bitwise OR, and All equals 3.
 */
using System;

namespace ZusiFahrpultLib
{
    [Flags]
    public enum ParsingMode
    {
        Internal = 0b01,
        External = 0b10,
        All = Internal | External,
    }
}
