using ZusiZugvorbereiter.Data;
using System.Windows;
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Helper
{
    /// <summary>
    /// Chooses the row template for wagon-list items: SumInfo items get SumTemplate, and every
    /// other item, including null, gets GenericTemplate.
    /// </summary>
    public class WagonlistDataTemplateSelector : DataTemplateSelector
    {

        public DataTemplate GenericTemplate
        {
            get;
            set;
        }

        public DataTemplate SumTemplate
        {
            get;
            set;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is SumInfo)
                return SumTemplate;
            else
                return GenericTemplate;
        }
    }
}
