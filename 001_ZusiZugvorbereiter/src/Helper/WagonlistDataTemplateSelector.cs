using System.Windows;
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Helper
{
  public class WagonlistDataTemplateSelector : DataTemplateSelector
  {
    public DataTemplate GenericTemplate { get; set; }
    public DataTemplate SumTemplate { get; set; }

    /// <summary>
    /// A SumUpInfo item gets the total row template; every other item, including null, gets the
    /// generic one.
    /// </summary>
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
      if (item is SumUpInfo sui && sui != null)
      {
        return SumTemplate;
      }
      return GenericTemplate;
    }
  }
}
