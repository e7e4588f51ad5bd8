using System;
using System.Windows;

namespace ZusiZugvorbereiter
{
  /// <summary>
  /// Interaktionslogik für "App.xaml"
  /// </summary>
  public partial class App : System.Windows.Application
  {
    /// <summary>
    /// Handlers are attached after base startup, so exceptions thrown during earlier startup reach
    /// neither message box.
    /// </summary>
    protected override void OnStartup(StartupEventArgs e)
    {
      log4net.Config.BasicConfigurator.Configure();
      base.OnStartup(e);

      System.AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
      System.Windows.Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
    }

    /// <summary>
    /// Shows any exception that reaches the AppDomain unhandled, on the UI thread whatever thread
    /// threw it; the process still terminates afterwards.
    /// </summary>
    private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      Dispatcher.Invoke(() => System.Windows.MessageBox.Show(this.MainWindow, e.ExceptionObject?.ToString(), System.Windows.Application.Current.MainWindow.Title));
    }

    /// <summary>
    /// Shows UI-thread exceptions and marks them handled, so the application keeps running instead
    /// of closing.
    /// </summary>
    private void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
    {
      System.Windows.MessageBox.Show(this.MainWindow, e.Exception.ToString(), System.Windows.Application.Current.MainWindow.Title);
      // Setting Handled stops WPF from escalating the exception to the AppDomain handler, so it is
      // reported only once.
      e.Handled = true;
    }
  }
}
