using System;

namespace ZusiKlassenLib.Common
{
    [Flags]
    public enum WriteFlags
    {
        None                    = 0x00,
        /// <summary>
        /// SaveAs makes the given path the document's FileName.
        /// </summary>
        FileNameFromGivenPath   = 0x01,
        /// <summary>
        /// A missing folder is created on save.
        /// </summary>
        CreateMissing           = 0x02,
        /// <summary>
        /// The XML declaration is written.
        /// </summary>
        Headers                 = 0x04
    }
}
