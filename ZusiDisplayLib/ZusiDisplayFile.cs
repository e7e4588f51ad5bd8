/*
 * Represents a display document whose root element is Railway and whose entries are Line elements
 * loaded as ZDLine objects, using the ISO-8859-1 encoding.
 */
using System;

using Solnetro;

using ZusiKlassenLib;
using ZusiKlassenLib.Common;
using ZusiDisplay.Common;
using System.Runtime.CompilerServices;

namespace ZusiDisplayLib
{
    [Serializable]
    public class ZusiDisplayFile : ZusiDocument<ZDLine>
    {   

        #region construction

        public ZusiDisplayFile(string path) : base(null, path, null, "Line", Misc.ISO8859_1) // special encoding
        {
            _startElement = "Railway";
        }

        /// <summary>
        /// The copy constructor sets the root name and the encoding itself, whereas the path
        /// constructor passes the encoding to the base class.
        /// </summary>
        public ZusiDisplayFile(ZusiDisplayFile source, ZDLine line) : base(source, line)
        {
            _startElement = "Railway";
            _encoding = Misc.ISO8859_1;
        }

        #endregion construction

        public override void SaveAs(string filename)
        { 
            // Saving under a new name always passes only the Headers write flag.
            base.SaveAs(filename, WriteFlags.Headers);
        }

    }
}
