/*
 * Adds Escape as an input gesture of WindowCloseCommand once per type initialisation.
 */
using System.Windows.Input;

namespace ZusiZugvorbereiter.Forms
{
  /// <summary>
  /// Interaction-Logic für WagenlisteWindow.xaml
  /// </summary>
  public partial class WagenlisteWindow
  {
    static WagenlisteWindow() => WindowCloseCommand.InputGestures.Add(new KeyGesture(Key.Escape));
  }
}
