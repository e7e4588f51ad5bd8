using System.Windows;
using System.Windows.Controls;

using ZusiDisplayLib;

using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Forms
{
  public partial class WagenlisteA4h0603 : UserControl, IWagenlisteForm
  {
    /// <summary>
    /// Fixed format: this form is always laid out as A4 portrait.
    /// </summary>
    public PageFormat PageFormat => PageFormat.A4Hoch;

    #region UpdateData
    public void UpdateData()
    {
    }
    #endregion
  }
}
