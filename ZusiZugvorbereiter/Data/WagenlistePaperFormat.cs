/*
 * Paper formats for the wagon list, with an Automatic choice alongside A4 and A5L.
 */
using UICWagennummerLib;

namespace ZusiZugvorbereiter.Data
{
    public enum WagenlistePaperFormat
    {
        Automatic,
        A4,
        A5L
    }
}
