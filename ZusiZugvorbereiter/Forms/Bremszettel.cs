using System.Windows.Input;

namespace ZusiZugvorbereiter.Forms
{
  /// <summary>
  /// The brake slip forms; the command's parameter names the form: 0174, 0603, 1014 or 1209.
  /// </summary>
  public static class Bremszettel
  {
    public static readonly RoutedUICommand CommandBremszettel = new RoutedUICommand("Bremszettel", nameof(CommandBremszettel), typeof(Bremszettel));
  }
}
