/*
 * A TextBox subclass that adds four dependency properties for its template: a button tooltip, a
 * corner radius, a button-pressed flag and a unit string. The class only stores these values and
 * adds no behavior of its own. Their effect therefore depends wholly on the template of the style
 * found through the DefaultStyleKey override.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solnetro.ControlsKit
{
    public class InputBox : TextBox
    {
        public static readonly DependencyProperty ButtonToolTipProperty;
        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty IsButtonDownProperty;
        public static readonly DependencyProperty UnitStringProperty;

        [System.ComponentModel.CategoryAttribute("Allgemein")]
        public string ButtonToolTip
        {
            get { return (string)GetValue(ButtonToolTipProperty); }
            set { SetValue(ButtonToolTipProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("Darstellung")]
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        /// <summary>
        /// A plain bool that defaults to false. No code in this class sets it, so it changes only
        /// through bindings, style setters or outside callers.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Allgemein")]
        public bool IsButtonDown
        {
            get { return (bool)GetValue(IsButtonDownProperty); }
            set { SetValue(IsButtonDownProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("Allgemein")]
        public string UnitString
        {
            get { return (string)GetValue(UnitStringProperty); }
            set { SetValue(UnitStringProperty, value); }
        }

        /// <summary>
        /// Registers the properties with null, zero-radius and false defaults. The style key
        /// override makes WPF apply the style keyed by the InputBox type instead of the TextBox
        /// style.
        /// </summary>
        static InputBox()
        {
            ButtonToolTipProperty = DependencyProperty.Register(nameof(ButtonToolTip),
                typeof(string),
                typeof(InputBox),
                new PropertyMetadata(null));

            CornerRadiusProperty = DependencyProperty.Register(nameof(CornerRadius),
                typeof(CornerRadius),
                typeof(InputBox),
                new PropertyMetadata(new CornerRadius()));

            IsButtonDownProperty = DependencyProperty.Register(nameof(IsButtonDown),
                typeof(bool),
                typeof(InputBox),
                new PropertyMetadata(false));

            UnitStringProperty = DependencyProperty.Register(nameof(UnitString),
                typeof(string),
                typeof(InputBox),
                new PropertyMetadata(null));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(InputBox),
                            new FrameworkPropertyMetadata(typeof(InputBox)));
        }
    }
}
