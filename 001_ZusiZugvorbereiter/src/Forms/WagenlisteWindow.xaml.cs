using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Forms
{
  /// <summary>
  /// Interaction-Logic für WagenlisteWindow.xaml
  /// </summary>
  public partial class WagenlisteWindow : System.Windows.Window, IPdfDocument
  {
    /// <summary>
    /// Defaults to true, so the window is treated as small-screen until this is set otherwise.
    /// </summary>
    public static readonly DependencyProperty IsSmallScreenProperty = DependencyProperty.Register(nameof(IsSmallScreen), typeof(bool), typeof(WagenlisteWindow), new FrameworkPropertyMetadata(true));
    public static readonly RoutedUICommand PrintCommand = new RoutedUICommand("Drucken", "Printing", typeof(WagenlisteWindow));
    /// <summary>
    /// Escape closes this window through its command, just as in BremszettelWindow.
    /// </summary>
    public static readonly RoutedUICommand WindowCloseCommand = new RoutedUICommand("WindowCloseCommand", nameof(WindowCloseCommand), typeof(WagenlisteWindow), new InputGestureCollection(new[] { new KeyGesture(Key.Escape) }));

    public bool IsSmallScreen { get => (bool)GetValue(IsSmallScreenProperty); set => SetValue(IsSmallScreenProperty, value); }

    #region PDF Stuff
    /// <summary>
    /// Lets the caller learn the path of each created PDF.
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
