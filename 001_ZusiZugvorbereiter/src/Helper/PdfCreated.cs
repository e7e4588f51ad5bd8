using System;

namespace ZusiZugvorbereiter.Helper
{
  public delegate void PdfCreatedEventHandler(object sender, PdfCreatedEventArgs e);
  /// <summary>
  /// Event arguments carrying the path of a generated PDF.
  /// </summary>
  public class PdfCreatedEventArgs : EventArgs
  {
    public string Filename { get; }
  }
}
