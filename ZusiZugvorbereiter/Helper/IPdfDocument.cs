/*
 * Internal contract for PDF producers: a CreatePdfDocument method paired with a PdfCreated event
 * whose handlers receive PdfCreatedEventArgs.
 */
using System.Windows;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;

namespace ZusiZugvorbereiter.Helper
{
    public delegate void PdfCreatedEventHandler(object sender, PdfCreatedEventArgs e);

    internal interface IPdfDocument
    {
        event PdfCreatedEventHandler PdfCreated;
        void CreatePdfDocument();
    }
}
