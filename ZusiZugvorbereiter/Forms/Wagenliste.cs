using System.Windows.Input;

namespace ZusiZugvorbereiter.Forms
{
  /// <summary>
  /// The wagon list forms.
  /// </summary>
  public static class Wagenliste
  {
    public static readonly RoutedUICommand CommandWagenliste = new RoutedUICommand("Wagenliste", nameof(CommandWagenliste), typeof(Wagenliste));
  }
}
