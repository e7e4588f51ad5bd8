/*
 * A ToggleButton shown as a two-sided switch, with OnText and OffText labels and an OperatorBrush
 * for its template. The code keeps HorizontalContentAlignment on the side that matches the state.
 * With OffIsLeft true, checked aligns right and unchecked aligns left; with OffIsLeft false the
 * sides swap. The IsChecked callback and the OffIsLeft callback apply the same rule, so a change
 * to either property moves the content.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Solnetro.ControlsKit
{
    public class OptionButton : ToggleButton
    {
        public static readonly DependencyProperty OffIsLeftProperty;
        public static readonly DependencyProperty OffTextProperty;
        public static readonly DependencyProperty OnTextProperty;
        public static readonly DependencyProperty OperatorBrushProperty;

        [System.ComponentModel.CategoryAttribute("OptionButton")]
        public bool OffIsLeft
        {
            get { return (bool)GetValue(OffIsLeftProperty); }
            set { SetValue(OffIsLeftProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("OptionButton")]
        public string OffText
        {
            get { return (string)GetValue(OffTextProperty); }
            set { SetValue(OffTextProperty, value); }
        }

        [System.ComponentModel.CategoryAttribute("OptionButton")]
        public string OnText
        {
            get { return (string)GetValue(OnTextProperty); }
            set { SetValue(OnTextProperty, value); }
        }

        /// <summary>
        /// Carries no category attribute and is not read in this class; it defaults to
        /// AntiqueWhite.
        /// </summary>
        public Brush OperatorBrush
        {
            get { return (Brush)GetValue(OperatorBrushProperty); }
            set { SetValue(OperatorBrushProperty, value); }
        }

        /// <summary>
        /// OnText defaults to 'Ein', OffText to null and OffIsLeft to true. The IsChecked override
        /// adds this class's callback for OptionButton instances. Until IsChecked or OffIsLeft
        /// first changes, the alignment stays whatever the style or a local value sets.
        /// </summary>
        static OptionButton()
        {
            OffIsLeftProperty = DependencyProperty.Register(
                nameof(OffIsLeft),
                typeof(bool),
                typeof(OptionButton),
                new PropertyMetadata(true, OnOffIsLeftChanged));

            OffTextProperty = DependencyProperty.Register(
                nameof(OffText),
                typeof(string),
                typeof(OptionButton),
                new PropertyMetadata(null));

            OnTextProperty = DependencyProperty.Register(
                nameof(OnText),
                typeof(string),
                typeof(OptionButton),
                new PropertyMetadata("Ein"));

            OperatorBrushProperty = DependencyProperty.Register(
                nameof(OperatorBrush),
                typeof(Brush),
                typeof(OptionButton),
                new PropertyMetadata(Brushes.AntiqueWhite));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionButton),
                            new FrameworkPropertyMetadata(typeof(OptionButton)));

            IsCheckedProperty.OverrideMetadata(typeof(OptionButton),
                new FrameworkPropertyMetadata(OnIsCheckedChanged));
        }

        private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OptionButton)?.OnIsCheckedChanged((bool?)e.NewValue);
        }

        /// <summary>
        /// Only true counts as checked; false and the indeterminate null both take the off side.
        /// Example: OffIsLeft true and IsChecked true give Right.
        /// </summary>
        private void OnIsCheckedChanged(bool? value)
        {
            if (OffIsLeft)
            {
                HorizontalContentAlignment = value == true ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            else
            {
                HorizontalContentAlignment = value == true ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }
        }

        private static void OnOffIsLeftChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as OptionButton)?.OnOffIsLeftChanged((bool)e.NewValue);
        }

        /// <summary>
        /// Combines the current IsChecked with the new OffIsLeft. Switching OffIsLeft from false to
        /// true on a checked button therefore moves the content from Left to Right.
        /// </summary>
        private void OnOffIsLeftChanged(bool value)
        {
            if (value)
            {
                HorizontalContentAlignment = IsChecked == true ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
            else
            {
                HorizontalContentAlignment = IsChecked == true ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }
        }
    }
}
