/*
 * Shows the form held in listPresenter in a window the user can drag with the left mouse button,
 * and turns that form into a printout or a PDF. CreatePdfDocument renders the presented element
 * into an A5 PDF through PdfRenderer, and OnPdfCreated hands the path to PdfCreated subscribers.
 * The settings then decide whether the file is removed and whether the window closes. PrintCommand
 * and WindowCloseCommand are bound in the constructor, so XAML elements can trigger printing and
 * closing by command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using iText.Kernel.Geom;
using log4net;
using ZusiZugvorbereiter.Helper;
using ZusiZugvorbereiter.Properties;

namespace ZusiZugvorbereiter.Forms
{
    /// <summary>
    /// Interaktionslogik für BremszettelWindow.xaml
    /// </summary>
    public partial class BremszettelWindow : Window, IPdfDocument
    {
      
        public static readonly RoutedUICommand PrintCommand = new RoutedUICommand("", "PrintCommand", typeof(BremszettelWindow));
        public static readonly RoutedUICommand WindowCloseCommand = new RoutedUICommand("", "WindowCloseCommand", typeof(BremszettelWindow));
        
        public event PdfCreatedEventHandler PdfCreated;
        private static readonly ILog _log = LogManager.GetLogger(typeof(BremszettelWindow));

        public BremszettelWindow()
        {
            InitializeComponent();
            MouseDown += Window_MouseDown;
            CommandBindings.Add(new CommandBinding(PrintCommand, OnPrint));
            CommandBindings.Add(new CommandBinding(WindowCloseCommand, (s, e) => Close()));
        }

        public void CreatePdfDocument()
        {
            try
            {
                if (listPresenter.Content is FrameworkElement form)
                {
                    // GetTempFileName creates a unique empty file; when files are kept, the name
                    // gets a .pdf extension, and SafeDelete clears whatever sits at the final path
                    // before PdfWriter opens it.
                    var filename = System.IO.Path.GetTempFileName();
                    if (Settings.Default.KeepPdfFiles)
                    {
                        filename = System.IO.Path.ChangeExtension(filename, "pdf");
                    }
                    FileHelper.SafeDelete(filename);
                    try
                    {
                        var pdf = new PdfRenderer(PageSize.A5, "Bremszettel", filename);

                        // Twice the layout size at 192 dpi (twice 96) keeps the image's physical
                        // size while doubling its sharpness; a 400×300 form becomes an 800×600
                        // pixel bitmap.
                        pdf.AddVisual(form, (int)form.Width * 2, (int)form.Height * 2, 192d, 192d);

                        pdf.Close();

                        OnPdfCreated(filename);
                    }
                    finally
                    {
                        if (!Settings.Default.KeepPdfFiles)
                            FileHelper.SafeDelete(filename);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged and not rethrown, so the caller sees no exception.
                _log.Error(ex.ToString());
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void OnPdfCreated(string filename)
        {
            Debug.WriteLine("PDF '" + filename + "'created");
            // Subscribers get the path while the file still exists; it is deleted only after they
            // return, and then the window closes unless KeepFormsVisible is set, in which case it
            // appears in the taskbar instead.
            PdfCreated?.Invoke(this, new PdfCreatedEventArgs(filename));
            if (!Settings.Default.KeepPdfFiles)
                FileHelper.SafeDelete(filename);
            if(!Settings.Default.KeepFormsVisible)
                Close();
            else
                ShowInTaskbar = true;

        }

        private void OnPrint(object sender, ExecutedRoutedEventArgs e)
        {
            if (listPresenter.Content is Visual form)
            {
                PrintDialog printDialog = new PrintDialog();
                 
                if (printDialog.ShowDialog() == true)
                {
                    printDialog.PrintVisual(form, "Wagenliste");
                }
            }
        }
    }
}
