using System.Windows;
using System.Windows.Controls;

using ZusiDisplayLib;

using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Dialogs
{
  public partial class BetriebsstellenDlg : Window
  {
  }
}
