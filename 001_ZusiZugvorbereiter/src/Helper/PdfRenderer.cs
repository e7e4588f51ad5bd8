using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using iText.Kernel.Geom;
using iText.Kernel.Pdf;

namespace ZusiZugvorbereiter.Helper
{
  class PdfRenderer
  {
    /// <summary>
    /// A5 landscape in PDF points (1/72 inch), with width and height swapped from portrait A5.
    /// </summary>
    public static PageSize A5landscape = new PageSize(595.37f, 419.53f);

    public string Author { get; set; }
    public string Creator { get; set; }
    public string Subject { get; set; }
    public string Title { get; set; }

    /// <summary>
    /// Width and height are in pixels; together with the dpi values they set the bitmap's physical
    /// size.
    /// </summary>
    public void AddVisual(Visual visual, int width, int height, double dpiX, double dpiY)
    {
      // Pbgra32 is the pixel format RenderTargetBitmap works with.
      var rw = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32);
      rw.Render(visual);

      var bitmapEncoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
      bitmapEncoder.Frames.Add(BitmapFrame.Create(rw));

      using var stream = new MemoryStream();
      bitmapEncoder.Save(stream);
    }

    public void Close()
    {
    }
  }
}
