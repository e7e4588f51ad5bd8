/*
 * Adds Escape as an input gesture of WindowCloseCommand once, when this window type is first used.
 */
using System.Windows.Input;

namespace ZusiZugvorbereiter.Forms
{
  /// <summary>
  /// Interaction-Logic für BremszettelWindow.xaml
  /// </summary>
  public partial class BremszettelWindow
  { 
    static BremszettelWindow() => WindowCloseCommand.InputGestures.Add(new KeyGesture(Key.Escape));
  }
}
