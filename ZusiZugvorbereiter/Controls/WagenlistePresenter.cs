using System.Windows;
using System.Windows.Controls;
using ZusiZugvorbereiter.Forms;

namespace ZusiZugvorbereiter.Controls
{
  /// <summary>
  /// Shows the wagon list form that fits the screen: A5 landscape on a small screen, else A4
  /// portrait.
  /// </summary>
  public class WagenlistePresenter : ContentControl
  {
    public static readonly DependencyProperty IsSmallScreenProperty = DependencyProperty.Register(nameof(IsSmallScreen), typeof(bool), typeof(WagenlistePresenter),
      new PropertyMetadata(false, (d, e) => ((WagenlistePresenter)d).ShowForm()));

    public bool IsSmallScreen { get => (bool)GetValue(IsSmallScreenProperty); set => SetValue(IsSmallScreenProperty, value); }

    public WagenlistePresenter() => ShowForm();

    private void ShowForm() => Content = IsSmallScreen ? new WagenlisteA5q0603() : new WagenlisteA4h0603();
  }
}
