using System.Windows;
using System.Windows.Controls;

using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Dialogs
{
  public partial class ColorSelectionDlg : Window
  {
  }
}
