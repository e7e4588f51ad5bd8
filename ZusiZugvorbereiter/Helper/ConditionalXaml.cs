/*
 * A XAML markup extension holding two candidate values; ProvideValue hands the If value to the
 * property it is applied to.
 */
using System;
using System.Windows.Markup;

namespace ZusiZugvorbereiter.Helper
{
    public class ConditionalXaml : MarkupExtension
    {
        #region Properties
        public object If { get; set; }

        public object Else { get; set; }
        #endregion

        #region Public
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this.If;
        }
        #endregion
    }
}
