/*
 * Declares the bindable state of a dialog for the Zusi connection: routed test and save commands,
 * the host and port to edit, a flag for a running connection check, and a result text and a
 * message, each with its own brush. Result, message and their colours have get-only wrappers, so
 * they change only through SetValue on their registered properties.
 */
using System.ComponentModel;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;


namespace ZusiZugvorbereiter.Dialogs
{
  /// <summary>
  /// Interaktionslogik für ZusiConnectionSettingsDlg.xaml
  /// </summary>
  public partial class ZusiConnectionSettingsDlg : Window
  {
    /// <summary>
    /// Routed commands owned by this dialog type; a command binding decides what they do.
    /// </summary>
    public static readonly RoutedUICommand CommandTest = new RoutedUICommand("CommandTest", nameof(CommandTest), typeof(ZusiConnectionSettingsDlg));
    public static readonly RoutedUICommand CommandSave = new RoutedUICommand("CommandSave", nameof(CommandSave), typeof(ZusiConnectionSettingsDlg));

    /// <summary>
    /// Defaults: the result reads "..." in white, the message is empty in black, and no check is
    /// running.
    /// </summary>
    public static readonly DependencyProperty CheckResultProperty = DependencyProperty.Register(nameof(CheckResult), typeof(string), typeof(ZusiConnectionSettingsDlg), new PropertyMetadata("..."));
    public static readonly DependencyProperty CheckResultColorProperty = DependencyProperty.Register(nameof(CheckResultColor), typeof(Brush), typeof(ZusiConnectionSettingsDlg), new PropertyMetadata(Brushes.White));
    public static readonly DependencyProperty IsCheckRunningProperty = DependencyProperty.Register(nameof(IsCheckRunning), typeof(bool), typeof(ZusiConnectionSettingsDlg), new PropertyMetadata(false));
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(ZusiConnectionSettingsDlg), new PropertyMetadata(""));
    public static readonly DependencyProperty MessageColorProperty = DependencyProperty.Register(nameof(MessageColor), typeof(Brush), typeof(ZusiConnectionSettingsDlg), new PropertyMetadata(Brushes.Black));
    /// <summary>
    /// Registered without metadata, so ZusiHost starts as null and ZusiPort as 0 until the dialog's
    /// creator sets them.
    /// </summary>
    public static readonly DependencyProperty ZusiHostProperty = DependencyProperty.Register(nameof(ZusiHost), typeof(string), typeof(ZusiConnectionSettingsDlg));
    public static readonly DependencyProperty ZusiPortProperty = DependencyProperty.Register(nameof(ZusiPort), typeof(int), typeof(ZusiConnectionSettingsDlg));

    /// <summary>
    /// CheckResult has no setter; a new value must be written with SetValue on CheckResultProperty.
    /// </summary>
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public string CheckResult => (string)GetValue(CheckResultProperty);
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public Brush CheckResultColor => (Brush)GetValue(CheckResultColorProperty);
    /// <summary>
    /// Unlike the other display values, IsCheckRunning has a public setter despite its OneWay
    /// attribute.
    /// </summary>
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public bool IsCheckRunning { get => (bool)GetValue(IsCheckRunningProperty); set => SetValue(IsCheckRunningProperty, value); }
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public string Message => (string)GetValue(MessageProperty);
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public Brush MessageColor => (Brush)GetValue(MessageColorProperty);

    /// <summary>
    /// Two-way, so an edit in the dialog flows back into the property the caller reads afterwards.
    /// </summary>
    [Bindable(true, System.ComponentModel.BindingDirection.TwoWay)]
    public string ZusiHost
    {
      get => (string)GetValue(ZusiHostProperty);
      set => SetValue(ZusiHostProperty, value);
    }

    [Bindable(true, System.ComponentModel.BindingDirection.TwoWay)]
    public int ZusiPort
    {
      get => (int)GetValue(ZusiPortProperty);
      set => SetValue(ZusiPortProperty, value);
    }
  }
}
