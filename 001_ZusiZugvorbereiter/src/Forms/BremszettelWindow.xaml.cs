using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Forms
{
  /// <summary>
  /// Interaction-Logic für BremszettelWindow.xaml
  /// </summary>
  public partial class BremszettelWindow : System.Windows.Window, IPdfDocument
  { 
    /// <summary>
    /// The same routed command pattern is used in WagenlisteWindow, but each window has its own
    /// instances.
    /// </summary>
    public static readonly RoutedUICommand PrintCommand = new RoutedUICommand("Drucken", "Printing", typeof(BremszettelWindow));
    /// <summary>
    /// Escape is bound as the input gesture, so the key closes the window through the command
    /// binding.
    /// </summary>
    public static readonly RoutedUICommand WindowCloseCommand = new RoutedUICommand("WindowCloseCommand", nameof(WindowCloseCommand), typeof(BremszettelWindow), new InputGestureCollection(new[] { new KeyGesture(Key.Escape) }));

    #region PDF Stuff Interface
    /// <summary>
    /// Raised by the IPdfDocument implementation so listeners learn the name of a created file.
    /// </summary>
    public event PdfCreatedEventHandler PdfCreated;
    #endregion

    #region PDF-Erstellung
    /// <summary>
    /// Erstellt ein Dokument im PDF-Format. Aktuell sind Papier- und Stempelfarbe schwarz.
    /// Angezeigt wird immer die erste Seite (als Bitmap).
    /// </summary>
    public void CreatePdfDocument()
    {
    }
    #endregion
  }
}
