using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace ZusiZugvorbereiter.Dialogs
{
  /// <summary>
  /// Interaktionslogik für SettingsDlg.xaml
  /// </summary>
  public partial class SettingsDlg : Window
  {
    /// <summary>
    /// Raised when a form-related setting changes, so open forms can redraw.
    /// </summary>
    public event EventHandler FormularSettingChanged;
    public static readonly RoutedUICommand CommandTest = new RoutedUICommand("CommandTest", nameof(CommandTest), typeof(SettingsDlg));
    public static readonly RoutedUICommand CommandSave = new RoutedUICommand("CommandSave", nameof(CommandSave), typeof(SettingsDlg));

    /// <summary>
    /// CheckResult shows "..." until a connection check has produced a result.
    /// </summary>
    public static readonly DependencyProperty CheckResultProperty = DependencyProperty.Register(nameof(CheckResult), typeof(string), typeof(SettingsDlg), new PropertyMetadata("..."));
    public static readonly DependencyProperty CheckResultColorProperty = DependencyProperty.Register(nameof(CheckResultColor), typeof(Brush), typeof(SettingsDlg), new PropertyMetadata(Brushes.White));
    public static readonly DependencyProperty IsCheckRunningProperty = DependencyProperty.Register(nameof(IsCheckRunning), typeof(bool), typeof(SettingsDlg), new PropertyMetadata(false));
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(SettingsDlg), new PropertyMetadata(""));
    public static readonly DependencyProperty MessageColorProperty = DependencyProperty.Register(nameof(MessageColor), typeof(Brush), typeof(SettingsDlg), new PropertyMetadata(Brushes.Black));
    /// <summary>
    /// Host and port have no default metadata, so they stay null and 0 until they are loaded from
    /// settings.
    /// </summary>
    public static readonly DependencyProperty ZusiHostProperty = DependencyProperty.Register(nameof(ZusiHost), typeof(string), typeof(SettingsDlg));
    public static readonly DependencyProperty ZusiPortProperty = DependencyProperty.Register(nameof(ZusiPort), typeof(int), typeof(SettingsDlg));

    /// <summary>
    /// These result properties are read-only from outside; only this dialog sets them.
    /// </summary>
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public string CheckResult => (string)GetValue(CheckResultProperty);
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public Brush CheckResultColor => (Brush)GetValue(CheckResultColorProperty);
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public bool IsCheckRunning { get => (bool)GetValue(IsCheckRunningProperty); set => SetValue(IsCheckRunningProperty, value); }
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public string Message => (string)GetValue(MessageProperty);
    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public Brush MessageColor => (Brush)GetValue(MessageColorProperty);

    /// <summary>
    /// Host and port are two-way so the edit fields write back into these properties before they
    /// are saved.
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
