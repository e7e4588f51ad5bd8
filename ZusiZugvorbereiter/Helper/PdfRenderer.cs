/*
 * Writes WPF visuals into a PDF file as images. The constructor opens the file, fills in the
 * document metadata and sets up a zero-margin layout document of the given page size. Each
 * AddVisual call rasterizes a visual to PNG and appends it, and Close must follow to finish the
 * file.
 */
using iText.IO.Image;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ZusiZugvorbereiter.Helper
{
    class PdfRenderer
    {
        #region Fields
        private readonly Document _document;
        private readonly PdfDocumentInfo _pdfDocumentInfo;
        #endregion

        #region Publics

        /// <summary>
        /// A5 with its width and height swapped, giving the landscape orientation.
        /// </summary>
        public static PageSize A5landscape = new PageSize(PageSize.A5.GetHeight(), PageSize.A5.GetWidth());

        #endregion

        #region Properties

        public string Author
        {
            get => _pdfDocumentInfo.GetAuthor();
            set => _pdfDocumentInfo.SetAuthor(value);
        }

        public string Creator
        {
            get => _pdfDocumentInfo.GetCreator();
            set => _pdfDocumentInfo.SetCreator(value);
        }
        public string Subject
        {
            get => _pdfDocumentInfo.GetSubject();
            set => _pdfDocumentInfo.SetSubject(value);
        }
        public string Title
        {
            get => _pdfDocumentInfo.GetTitle();
            set => _pdfDocumentInfo.SetTitle(value);
        }

        #endregion

        #region Constructors

        public PdfRenderer(PageSize pageSize, string title, string filename)
        {
            var writer = new PdfWriter(filename);

            var pdfdoc = new PdfDocument(writer);
            _pdfDocumentInfo = pdfdoc.GetDocumentInfo();
            _pdfDocumentInfo.SetAuthor("Max Beispiel");
            _pdfDocumentInfo.SetCreator("Zusi•Zugvorbereiter");
            _pdfDocumentInfo.SetSubject("Zugvorbereitung");
            _pdfDocumentInfo.SetTitle(title);

            // With zero margins, the image starts at the page corner.
            this._document = new Document(pdfdoc, pageSize);
            _document.SetMargins(0, 0, 0, 0);
        }

        #endregion

        #region Methods

        public void AddVisual(Visual visual, int width, int height, double dpiX, double dpiY)
        {
            // Width and height are pixel counts, and the visual is drawn at dpiX/dpiY; at 192 dpi
            // each layout unit covers two pixels.
            RenderTargetBitmap targetBitmap = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32);
            targetBitmap.Render(visual);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(targetBitmap));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);

                // The PNG bytes are copied out with ToArray before the stream is disposed, then
                // passed to iText as image data.
                Image image = new Image(ImageDataFactory.Create(ms.ToArray()));

                this._document.Add(image);
            }
        }


        public void Close()
        {
            // Closing the layout document also closes the underlying PdfDocument and writer, which
            // completes the file; nothing can be added afterwards.
            _document.Close();
        }

        #endregion
    }
}
