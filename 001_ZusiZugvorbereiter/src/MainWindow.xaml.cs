using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using ZusiDisplayLib;

using Solnetro;

using ZusiZugvorbereiter.Converter;
using ZusiZugvorbereiter.Helper;
using System.Windows.Threading;
using System.Media;
using ZusiZugvorbereiter.Forms;
using ZusiZugvorbereiter.SystemMenu;
using System.ComponentModel;
using ZusiZugvorbereiter.Dialogs;
using ZusiZugvorbereiter.Data;

using ZusiFahrpultLib;
using ZusiFahrpultLib.Zusi3;
using System.Windows.Markup;
using Solnetro.WPF;
using System.Windows.Automation.Peers;

namespace ZusiZugvorbereiter
{
  /// <summary>
  /// Interaktionslogik für MainWindow.xaml
  /// </summary>
  public partial class MainWindow : System.Windows.Window
  {
    /// <summary>
    /// Commands are static so XAML command bindings and menu entries can refer to them by type.
    /// </summary>
    public static readonly RoutedUICommand CommandAbout = new RoutedUICommand("CommandAbout", nameof(CommandAbout), typeof(MainWindow));
    public static readonly RoutedUICommand CommandBetriebsstellen = new RoutedUICommand("CommandBetriebsstellen", nameof(CommandBetriebsstellen), typeof(MainWindow));
    /// <summary>
    /// Reuses the command objects owned by the form classes, so bindings here and in those forms
    /// trigger the same command.
    /// </summary>
    public static readonly RoutedUICommand CommandBremszettel = Bremszettel.CommandBremszettel;
    public static readonly RoutedUICommand CommandWagenliste = Wagenliste.CommandWagenliste;
    public static readonly RoutedUICommand CommandColorSelection = new RoutedUICommand("CommandColorSelection", nameof(CommandColorSelection), typeof(MainWindow));
    public static readonly RoutedUICommand CommandSettings = new RoutedUICommand("CommandSettings", nameof(CommandSettings), typeof(MainWindow));
    public static readonly RoutedUICommand QuitCommand = new RoutedUICommand("QuitCommand", nameof(QuitCommand), typeof(MainWindow));

    /// <summary>
    /// The Aspect setter is internal, so other code in this assembly can change it while outside
    /// code can only read it.
    /// </summary>
    public static readonly DependencyProperty AspectProperty = DependencyProperty.Register(nameof(Aspect), typeof(Aspect), typeof(MainWindow), new PropertyMetadata(default(Aspect)));
    /// <summary>
    /// Connection state is compared against DataSourceConnection constants; it starts at 0 until
    /// the first query finishes.
    /// </summary>
    public static readonly DependencyProperty ZusiConnectionStateProperty = DependencyProperty.Register(nameof(ZusiConnectionState), typeof(int), typeof(MainWindow), new PropertyMetadata(0));
    public static readonly DependencyProperty ZusiConnectionStringProperty = DependencyProperty.Register(nameof(ZusiConnectionString), typeof(string), typeof(MainWindow), new PropertyMetadata(string.Empty));

    public Aspect Aspect 
    { 
      get => (Aspect)GetValue(AspectProperty); 
      internal set => SetValue(AspectProperty, value);
    }

    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public int ZusiConnectionState
    {
      get => (int)GetValue(ZusiConnectionStateProperty);
      private set => SetValue(ZusiConnectionStateProperty, value);
    }

    [Bindable(true, System.ComponentModel.BindingDirection.OneWay)]
    public string ZusiConnectionString
    {
      get => (string)GetValue(ZusiConnectionStringProperty);
      private set => SetValue(ZusiConnectionStringProperty, value);
    }

    /// <summary>
    /// Async void is the event-handler form; exceptions after an await are reported through the
    /// dispatcher handler in App.
    /// </summary>
    private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
      // The state is awaited before the buffer size query, so the status display reflects a live
      // query rather than the default 0.
      var connectionState = await ZusiService.Instance.UpdateConnectionState();
      ZusiConnectionState = connectionState;

      var blocksize = await ZusiService.Instance.GetBufferSize();
      // The buffer size is shown in kilobytes; for example, 65536 bytes are shown as 64.
      ZusiConnectionString = string.Format(Properties.Resources.stringZusiDataSource, ZusiConnectionServices.Instance.CurrentService.Info, blocksize / 1024);

      // Data is read only when the connection is at least active, so an unconnected start leaves
      // the forms empty.
      if (connectionState >= DataSourceConnection.CONN_ACTIVE)
      {
        await UpdateData();
      }
    }

    private void MainWindow_Closing(object sender, CancelEventArgs e)
    {
      // Disconnects when the window closes so the connection does not outlive the main window.
      ZusiService.Instance.Disconnect();
    }
  }
}
