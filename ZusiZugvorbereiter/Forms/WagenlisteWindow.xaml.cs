/*
 * A window that hosts a car-list form in listPresenter and can print it or turn it into a PDF.
 * CreatePdfDocument steps the form's paginator from the first page to the last. Each layout pass
 * triggers one queued page capture, and after the last page it closes the renderer and calls
 * OnPdfCreated. That method raises PdfCreated, then deletes or keeps the file and closes or keeps
 * the window, depending on settings. Moving the window recomputes IsSmallScreen from the
 * paper-format setting or from the current screen's height.
 */
using log4net;
using Microsoft.Win32;
using Solnetro.WPF;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Forms
{
    /// <summary>
    /// Interaction logic for WagenlisteWindow.xaml
    /// </summary>
    public partial class WagenlisteWindow : Window, IPdfDocument
    {
        #region Data
        private static readonly ILog _log = LogManager.GetLogger(typeof(WagenlisteWindow));

        public static readonly DependencyProperty IsSmallScreenProperty = DependencyProperty.Register("IsSmallScreen", typeof(bool), typeof(WagenlisteWindow),
            new PropertyMetadata(false));

        public static readonly RoutedUICommand PrintCommand = new RoutedUICommand("", "PrintCommand", typeof(WagenlisteWindow));
        public static readonly RoutedUICommand WindowCloseCommand = new RoutedUICommand("", "WindowCloseCommand", typeof(WagenlisteWindow));
        #endregion
        #region Properties
        public bool IsSmallScreen
        {
            get => (bool)GetValue(IsSmallScreenProperty);
            set => SetValue(IsSmallScreenProperty, value);
        }
        #endregion

        #region IPdfDocument
        public event PdfCreatedEventHandler PdfCreated;
        #endregion
        #region Constructor

        public WagenlisteWindow()
        {
            InitializeComponent();
            // Re-evaluated on every move, so dragging to another screen can switch the
            // small-screen layout.
            LocationChanged += WagenlisteWindow_LocationChanged;
            MouseDown += WagenlisteWindow_MouseDown;
            CommandBindings.Add(new CommandBinding(PrintCommand, OnPrint));
            CommandBindings.Add(new CommandBinding(WindowCloseCommand, (s, e) => Close()));
        }
        #endregion
        #region Methods
        public void CreatePdfDocument()
        {
            try
            {
                // With KeepPdfFiles the path gets a .pdf extension; otherwise the file is deleted
                // in OnPdfCreated after handlers have run.
                string fn = System.IO.Path.GetTempFileName();

                if (Properties.Settings.Default.KeepPdfFiles)
                    fn = System.IO.Path.ChangeExtension(fn, "pdf");

                FileHelper.SafeDelete(fn);

                // If the content has no element named "paginator", nothing is rendered and
                // PdfCreated is never raised.
                FrameworkElement fe = listPresenter.Content as FrameworkElement;
                var paginator = fe.FindName("paginator") as Paginator;
                if (paginator != null)
                {
                    // Hidden so the navigation arrows do not appear in captured pages; restored
                    // after the last page.
                    paginator.ArrowsVisible = false;

                    var form = listPresenter.Content as IWagenlisteForm;
                    var pf = form.PageFormat == PageFormat.A4 ? iText.Kernel.Geom.PageSize.A4 : PdfRenderer.A5landscape;
                
                    PdfRenderer renderer = new PdfRenderer(pf, "Wagenliste", fn);

                    // Declared before assignment so the lambda can refer to itself when
                    // unsubscribing.
                    EventHandler layoutUpdated = null;
                    DispatcherOperation pending = null;

                    // DataBind priority lets bindings of the newly shown page settle before it is
                    // captured. Only one capture is queued at a time: layout passes before it has
                    // run queue no other, so no page is captured twice or skipped and none runs
                    // after the last page.
                    layoutUpdated = (sender, e) => pending ??= Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() =>
                    {
                        pending = null;
                        // Rendered at twice the layout size and 192 DPI, double the WPF 96 DPI.
                        // For example, a 400 x 300 element becomes an 800 x 600 bitmap.
                        renderer?.AddVisual(fe, (int)fe.Width * 2, (int)fe.Height * 2, 192, 192);
                         // Moving to the next page and invalidating causes another layout pass,
                         // which queues the next capture.
                         if (Paginator.NextPageCommand.CanExecute(null, paginator))
                        {
                            Paginator.NextPageCommand.Execute(null, paginator);
                            fe.InvalidateVisual();
                        }
                        else
                        {
                            // Setting renderer to null makes any later queued capture a no-op
                            // through the null-conditional calls.
                            fe.LayoutUpdated -= layoutUpdated;
                            paginator.ArrowsVisible = true;
                            renderer?.Close();
                            renderer = null;

                            OnPdfCreated(fn);
                        }
                    }));
                    // Attached before the first page is shown so the layout pass caused by the
                    // next lines is not missed.
                    fe.LayoutUpdated += layoutUpdated;

                    Paginator.FirstPageCommand.Execute(null, paginator);
                    fe.InvalidateVisual();
                }
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }
        }
        #endregion

        #region Event handlers
        private void WagenlisteWindow_LocationChanged(object sender, EventArgs e)
        {
            // A4 and A5L fix the layout; Automatic and any other value fall back to comparing the
            // screen against an A4 page height.
            switch (DataManager.Instance.PaperFormat)
            {
                case WagenlistePaperFormat.A4:
                    IsSmallScreen = false;
                    break;
                case WagenlistePaperFormat.A5L:
                    IsSmallScreen = true;
                    break;
                case WagenlistePaperFormat.Automatic:
                default:
                    WpfScreen screen = WpfScreen.GetScreenFrom(this);
                    // 297 mm converted with the screen DPI; at 96 DPI this is about 1122.5, so a
                    // working area 1040 high gives true.
                    var a4Height = 297d * screen.Dpi / 25.4; // DIN-A4-heigthin pixels

                    IsSmallScreen = screen.WorkingArea.Height < a4Height;
                    break;
            }
        }

        private void WagenlisteWindow_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, so other buttons are ignored.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        private void OnPdfCreated(string filename)
        {
            System.Diagnostics.Debug.WriteLine("PDF '" + filename + "'created");

            // Handlers must use the file during this call, because it may be deleted right after.
            PdfCreated?.Invoke(this, new PdfCreatedEventArgs(filename));

            if (!Properties.Settings.Default.KeepPdfFiles) // delete the PDF file
                FileHelper.SafeDelete(filename);

            // When the window stays open it is shown in the taskbar so it can still be found.
            if (!Properties.Settings.Default.KeepFormsVisible)
                Close();
            else
                ShowInTaskbar = true;
        }

        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            // Prints the content as currently laid out, not each page as CreatePdfDocument does.
            Visual visual = listPresenter.Content as Visual;
            if (visual != null)
            {
                PrintDialog printDlg = new PrintDialog();

                // ShowDialog returns a nullable bool; only an explicit true prints.
                if (printDlg.ShowDialog() == true)
                {
                    printDlg.PrintVisual(visual, "Wagenliste");
                }
            }
        }
        #endregion
    }

}
