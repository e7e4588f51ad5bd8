/*
 * Runs the main window. The constructor makes it the shared Instance, restores its position and
 * ink choices from the user settings, passes host, port and client name to ZusiService and binds
 * the commands. Each DataChanged from ZusiService is queued onto the UI thread and goes through
 * UpdateData into DataManager, which refreshes TrainInfo and any open wagon list. The form
 * commands stay disabled until a train is loaded; they open a window that draws its form, writes a
 * PDF and opens it. About and Settings are added to the system menu once the window handle exists,
 * and closing disconnects and saves the position.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Input;

using ZusiDisplayLib;

using Solnetro;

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
    public static readonly RoutedUICommand CommandAbout = new RoutedUICommand("CommandAbout", nameof(CommandAbout), typeof(MainWindow));
    public static readonly RoutedUICommand CommandBetriebsstellen = new RoutedUICommand("CommandBetriebsstellen", nameof(CommandBetriebsstellen), typeof(MainWindow));
    /// <summary>
    /// These are the command objects that Bremszettel and Wagenliste declare, so the bindings made
    /// in the constructor handle them under either name.
    /// </summary>
    public static readonly RoutedUICommand CommandBremszettel = Bremszettel.CommandBremszettel;
    public static readonly RoutedUICommand CommandWagenliste = Wagenliste.CommandWagenliste;
    public static readonly RoutedUICommand CommandColorSelection = new RoutedUICommand("CommandColorSelection", nameof(CommandColorSelection), typeof(MainWindow));
    public static readonly RoutedUICommand CommandSettings = new RoutedUICommand("CommandSettings", nameof(CommandSettings), typeof(MainWindow));
    public static readonly RoutedUICommand QuitCommand = new RoutedUICommand("QuitCommand", nameof(QuitCommand), typeof(MainWindow));

    public static readonly DependencyProperty AspectProperty = DependencyProperty.Register(nameof(Aspect), typeof(Aspect), typeof(MainWindow), new PropertyMetadata(default(Aspect)));
    /// <summary>
    /// Holds a DataSourceConnection state value; it stays 0 until the first check in
    /// MainWindow_Loaded.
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
    /// IDs of the custom system menu entries; WndProc matches them against the wParam of
    /// WM_SYSCOMMAND, so both places must agree.
    /// </summary>
    private const int SysMenuAboutId = 0x1000;
    private const int SysMenuSettingsId = 0x1001;

    /// <summary>
    /// The main window of the program.
    /// </summary>
    public static MainWindow Instance { get; private set; }

    public TrainInfo TrainInfo => DataManager.Instance.TrainInfo;

    /// <summary>
    /// The open wagon list, or null.
    /// </summary>
    public WagenlisteWindow WagenlisteWindow { get; private set; }

    public MainWindow()
    {
      Instance = this;
      InitializeComponent();
      var settings = Properties.Settings.Default;
      // -1 means not set: the window keeps its default position.
      if (settings.Left != -1 && settings.Top != -1)
      {
        WindowStartupLocation = WindowStartupLocation.Manual;
        Left = settings.Left;
        Top = settings.Top;
      }
      // Only connection parameters are set here; the first connection check runs later in
      // MainWindow_Loaded.
      ZusiService.Instance.Host = settings.ZusiHost;
      ZusiService.Instance.Port = settings.ZusiPort;
      ZusiService.Instance.ClientName = settings.ClientID;
      ZusiService.Instance.IgnoreSimVersion = settings.IgnoreSimVersion;
      // BeginInvoke queues UpdateData on this window's dispatcher. DataManager and the bound
      // properties, which are dependency objects tied to the UI thread, are then touched only
      // there, and the raiser of DataChanged does not wait.
      ZusiService.Instance.DataChanged += (s, e) => Dispatcher.BeginInvoke(new Func<Task>(UpdateData));
      ColorManager.Instance.SelectedDataColor = settings.DataColor;
      ColorManager.Instance.SelectedStampColor = settings.StampColor;
      ColorManager.Instance.UseDateStamp = settings.UseDateStamp;
      // Makes WPF query OnCanShowForm again, so the form commands enable or disable as soon as the
      // train's loaded state changes.
      TrainInfo.TrainLoadedChanged += (s, e) => Dispatcher.BeginInvoke(new Action(CommandManager.InvalidateRequerySuggested));

      CommandBindings.Add(new CommandBinding(CommandAbout, OnAbout));
      CommandBindings.Add(new CommandBinding(CommandBetriebsstellen, (s, e) => new BetriebsstellenDlg { Owner = this }.ShowDialog()));
      // Both form commands share OnCanShowForm and are disabled while no train is loaded.
      CommandBindings.Add(new CommandBinding(CommandBremszettel, OnBremszettel, OnCanShowForm));
      CommandBindings.Add(new CommandBinding(CommandWagenliste, OnWagenliste, OnCanShowForm));
      CommandBindings.Add(new CommandBinding(CommandColorSelection, OnColorSelection));
      CommandBindings.Add(new CommandBinding(CommandSettings, OnSettings));
      CommandBindings.Add(new CommandBinding(QuitCommand, (s, e) => Close()));

      SourceInitialized += MainWindow_SourceInitialized;
      Loaded += MainWindow_Loaded;
      Closing += MainWindow_Closing;
    }

    /// <summary>
    /// Hands the latest data from Zusi to the DataManager.
    /// </summary>
    public Task UpdateData()
    {
      var zusi = ZusiService.Instance;
      // With no client yet, the state counts as CONN_NONE.
      ZusiConnectionState = zusi.Client?.State ?? DataSourceConnection.CONN_NONE;
      // Each part that is present is applied in this order: number, then train set, then
      // timetable. A null part is skipped. Every Apply call refreshes the open wagon list, so one
      // update can redraw it up to three times.
      if (zusi.TrainNumber != null)
        DataManager.Instance.ApplyTrainNumber(zusi.TrainNumber);
      if (zusi.Zugverband != null)
        DataManager.Instance.ApplyTrain(zusi.Zugverband);
      if (zusi.Buchfahrplan != null)
        DataManager.Instance.ApplyBuchfahrplan(zusi.Buchfahrplan);
      // All work here is synchronous; returning a Task lets it serve as the Func<Task> queued in
      // the constructor and be awaited in MainWindow_Loaded.
      return Task.CompletedTask;
    }

    private void OnAbout(object sender, ExecutedRoutedEventArgs e)
    {
      var name = System.Reflection.Assembly.GetExecutingAssembly().GetName();
      MessageBox.Show(this, $"{Title}\n{name.Name} {name.Version}", Title);
    }

    private void OnCanShowForm(object sender, CanExecuteRoutedEventArgs e) => e.CanExecute = TrainInfo.TrainLoaded;

    private void OnBremszettel(object sender, ExecutedRoutedEventArgs e)
    {
      // The command parameter picks the form: "0174", "1014" and "1209" each get their own form,
      // and null or any other value gives Bremszettel0603.
      UserControl form = (e.Parameter as string) switch
      {
        "0174" => new Bremszettel0174(),
        "1014" => new Bremszettel1014(),
        "1209" => new Bremszettel1209(),
        _ => new Bremszettel0603()
      };
      // Brake forms are not tracked, so several can be open at once; each binds to the shared
      // TrainInfo.
      var window = new BremszettelWindow { Owner = this, DataContext = TrainInfo };
      window.listPresenter.Content = form;
      ShowForm(window);
    }

    private void OnWagenliste(object sender, ExecutedRoutedEventArgs e)
    {
      // Only one wagon list exists at a time: an open one is closed before the new one is made.
      WagenlisteWindow?.Close();
      WagenlisteWindow = new WagenlisteWindow { Owner = this, DataContext = TrainInfo };
      // The check keeps a Closed event from a replaced window from clearing the reference to the
      // current one.
      WagenlisteWindow.Closed += (s, a) => { if (s == WagenlisteWindow) WagenlisteWindow = null; };
      ShowForm(WagenlisteWindow);
    }

    /// <summary>
    /// Shows a form window; once it is drawn, its PDF is created and opened in the system's viewer.
    /// </summary>
    private static void ShowForm(Window window)
    {
      // The cast throws InvalidCastException unless the window implements IPdfDocument, which both
      // form windows must do.
      var document = (IPdfDocument)window;
      // UseShellExecute lets the system open the PDF file with its associated program.
      document.PdfCreated += (s, e) => Process.Start(new ProcessStartInfo(e.Filename) { UseShellExecute = true });
      // CreatePdfDocument runs only after the content has rendered, so the form is already drawn
      // on screen.
      window.ContentRendered += (s, e) => document.CreatePdfDocument();
      window.Show();
    }

    private void OnColorSelection(object sender, ExecutedRoutedEventArgs e)
    {
      // The dialog result is ignored: the current choices are saved and the forms redrawn either
      // way.
      new ColorSelectionDlg { Owner = this }.ShowDialog();
      var settings = Properties.Settings.Default;
      settings.DataColor = ColorManager.Instance.SelectedDataColor;
      settings.StampColor = ColorManager.Instance.SelectedStampColor;
      settings.UseDateStamp = ColorManager.Instance.UseDateStamp;
      settings.Save();
      RedrawForms();
    }

    private void OnSettings(object sender, ExecutedRoutedEventArgs e)
    {
      var dlg = new SettingsDlg { Owner = this, ZusiHost = Properties.Settings.Default.ZusiHost, ZusiPort = Properties.Settings.Default.ZusiPort };
      // Open forms are redrawn as soon as a form setting changes, even if the dialog is then
      // cancelled; host and port reach ZusiService only on OK.
      dlg.FormularSettingChanged += (s, a) => RedrawForms();
      if (dlg.ShowDialog() == true)
      {
        ZusiService.Instance.Host = dlg.ZusiHost;
        ZusiService.Instance.Port = dlg.ZusiPort;
      }
    }

    /// <summary>
    /// Makes every open form draw itself anew.
    /// </summary>
    private void RedrawForms()
    {
      // OwnedWindows also holds dialogs; only windows that implement IPdfDocument are redrawn.
      foreach (Window window in OwnedWindows)
      {
        if (window is IPdfDocument)
          Redraw(window);
      }
    }

    /// <summary>
    /// Walks the whole visual tree depth first and invalidates every UIElement, so each nested part
    /// re-renders, not just the window.
    /// </summary>
    private static void Redraw(DependencyObject d)
    {
      (d as UIElement)?.InvalidateVisual();
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(d); i++)
        Redraw(VisualTreeHelper.GetChild(d, i));
    }

    /// <summary>
    /// Adds About and Settings to the window's system menu and installs the hook that handles them.
    /// </summary>
    private void MainWindow_SourceInitialized(object sender, EventArgs e)
    {
      // Runs in SourceInitialized because SetMenuEntries needs the window handle; About has
      // Position 1 and so gets a separator before it.
      CustomSystemMenu.SetMenuEntries(this, new[]
      {
        new SystemMenuEntry { ID = SysMenuAboutId, Header = "Über...", Position = 1 },
        new SystemMenuEntry { ID = SysMenuSettingsId, Header = "Einstellungen..." }
      });
      // The hook is stored as an attached property and read back for AddHook on the window's
      // HwndSource.
      CustomSystemMenu.SetWndProcHook(this, WndProc);
      HwndSource.FromHwnd(this.GetHandle()).AddHook(new HwndSourceHook(CustomSystemMenu.GetWndProcHook(this)));
    }

    private IntPtr WndProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
      if (msg == CustomSystemMenu.WM_SYSCOMMAND)
      {
        switch (wParam.ToInt32())
        {
          case SysMenuAboutId:
            CommandAbout.Execute(null, this);
            handled = true;
            break;
          case SysMenuSettingsId:
            CommandSettings.Execute(null, this);
            handled = true;
            break;
        }
      }
      // Zero is returned in every case; only the handled flag tells WPF whether the message was
      // consumed.
      return IntPtr.Zero;
    }

    private async void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
      // The connection is checked first. The status line then shows the data source info and the
      // buffer size divided by 1024, e.g. 65536 shows as 64.
      var connectionState = await ZusiService.Instance.UpdateConnectionState();
      ZusiConnectionState = connectionState;

      var blocksize = await ZusiService.Instance.GetBufferSize();
      ZusiConnectionString = string.Format(Properties.Resources.stringZusiDataSource, ZusiConnectionServices.Instance.CurrentService.Info, blocksize / 1024);

      // Data is read right away only at CONN_ACTIVE or above; otherwise UpdateData waits for
      // DataChanged.
      if (connectionState >= DataSourceConnection.CONN_ACTIVE)
      {
        await UpdateData();
      }
    }

    private void MainWindow_Closing(object sender, CancelEventArgs e)
    {
      // The position is saved truncated to int; the constructor restores it unless Left or Top is
      // -1.
      ZusiService.Instance.Disconnect();
      Properties.Settings.Default.Left = (int)Left;
      Properties.Settings.Default.Top = (int)Top;
      Properties.Settings.Default.Save();
    }
  }
}
