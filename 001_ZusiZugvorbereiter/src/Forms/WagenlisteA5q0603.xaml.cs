using System.Windows;
using System.Windows.Controls;

using ZusiDisplayLib;

using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Forms
{
  public partial class WagenlisteA5q0603 : UserControl, IWagenlisteForm
  {
    /// <summary>
    /// Fixed format: this form is always laid out as A5 landscape.
    /// </summary>
    public PageFormat PageFormat => PageFormat.A5Quer;

    #region UpdateData
    public void UpdateData()
    {
    }
    #endregion
  }
}
