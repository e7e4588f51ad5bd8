using System;
using System.Runtime.CompilerServices;
using System.Windows.Markup;

namespace ZusiZugvorbereiter.Helper
{
  public class ConditionalXaml : MarkupExtension
  {
    public object If { get; set; }
    public object Else { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      // Only a bool true in If gives a value; null, false or a non-bool If yields null.
      if (If is bool i && i == true)
        return (Else as MarkupExtension)?.ProvideValue(serviceProvider);
      else
        return null;
    }
  }
}
