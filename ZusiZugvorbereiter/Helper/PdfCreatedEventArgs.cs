/*
 * Event data carrying the path of a generated PDF; the private setter fixes the path at
 * construction.
 */
using System;

namespace ZusiZugvorbereiter.Helper
{
    public class PdfCreatedEventArgs : EventArgs
    {
        public string Filename
        {
            get;
            private set;
        }

        public PdfCreatedEventArgs(string filename)
        {
            Filename = filename;
        }
    }
}
