/*
 * Code-behind for a dialog window whose constructor only loads the XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace ZusiZugvorbereiter.Dialogs
{
    /// <summary>
    /// Interaktionslogik für BetriebsstellenDlg.xaml
    /// </summary>
    public partial class BetriebsstellenDlg : Window
    {
        public BetriebsstellenDlg()
        {
            InitializeComponent();
        }
    }
}
