// Stand-in for the iText 7 members that the program's PdfRenderer calls (iText is not served
// here). It hands on to PDFsharp: one page of the document's page size per added image, the image
// placed at its physical size (pixels / dpi), metadata set, the file written on Close.
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;

namespace iText.Kernel.Geom
{
    /// <summary>A page size in points (1/72 inch).</summary>
    public class PageSize
    {
        public static readonly PageSize A4 = new PageSize(595, 842);
        public static readonly PageSize A5 = new PageSize(420, 595);

        private readonly float _width, _height;

        public PageSize(float width, float height)
        {
            _width = width;
            _height = height;
        }

        public float GetWidth() => _width;
        public float GetHeight() => _height;
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        internal string FileName { get; }

        public PdfWriter(string filename) => FileName = filename;
    }

    public class PdfDocumentInfo
    {
        private readonly PdfSharp.Pdf.PdfDocumentInformation _info;

        internal PdfDocumentInfo(PdfSharp.Pdf.PdfDocumentInformation info) => _info = info;

        public string GetAuthor() => _info.Author;
        public PdfDocumentInfo SetAuthor(string value) { _info.Author = value; return this; }
        public string GetCreator() => _info.Creator;
        public PdfDocumentInfo SetCreator(string value) { _info.Creator = value; return this; }
        public string GetSubject() => _info.Subject;
        public PdfDocumentInfo SetSubject(string value) { _info.Subject = value; return this; }
        public string GetTitle() => _info.Title;
        public PdfDocumentInfo SetTitle(string value) { _info.Title = value; return this; }
    }

    public class PdfDocument
    {
        internal PdfSharp.Pdf.PdfDocument Document { get; } = new PdfSharp.Pdf.PdfDocument();
        internal PdfWriter Writer { get; }

        public PdfDocument(PdfWriter writer) => Writer = writer;

        public PdfDocumentInfo GetDocumentInfo() => new PdfDocumentInfo(Document.Info);
    }
}

namespace iText.IO.Image
{
    public class ImageData
    {
        internal byte[] Bytes { get; }

        internal ImageData(byte[] bytes) => Bytes = bytes;
    }

    public static class ImageDataFactory
    {
        public static ImageData Create(byte[] bytes) => new ImageData(bytes);
    }
}

namespace iText.Layout.Element
{
    public class Image
    {
        internal iText.IO.Image.ImageData Data { get; }

        public Image(iText.IO.Image.ImageData data) => Data = data;
    }
}

namespace iText.Layout
{
    using iText.Kernel.Geom;
    using iText.Kernel.Pdf;
    using iText.Layout.Element;

    public class Document
    {
        private readonly PdfDocument _pdf;
        private readonly PageSize _pageSize;
        private readonly List<Stream> _streams = new List<Stream>();
        private float _top, _left;

        public Document(PdfDocument pdf, PageSize pageSize)
        {
            _pdf = pdf;
            _pageSize = pageSize;
        }

        public void SetMargins(float top, float right, float bottom, float left)
        {
            // The right and bottom margins are dropped here, unlike iText, which uses all four
            // margins for its layout.
            _top = top;
            _left = left;
        }

        /// <summary>Adds a page holding the image at its physical size.</summary>
        public Document Add(Image image)
        {
            // Every added image starts a new page here. iText places elements one after another on
            // the current page and opens a new page only when the current one is full.
            var page = _pdf.Document.AddPage();
            page.Width = XUnit.FromPoint(_pageSize.GetWidth());
            page.Height = XUnit.FromPoint(_pageSize.GetHeight());
            var stream = new MemoryStream(image.Data.Bytes);
            _streams.Add(stream);
            using var gfx = XGraphics.FromPdfPage(page);
            using var xImage = XImage.FromStream(stream);
            gfx.DrawImage(xImage, _left, _top, xImage.PointWidth, xImage.PointHeight);
            return this;
        }

        public void Close()
        {
            // The file is written only here. iText's PdfWriter opens the output file as soon as it
            // is constructed.
            _pdf.Document.Save(_pdf.Writer.FileName);
            _streams.ForEach(s => s.Dispose());
        }
    }
}
