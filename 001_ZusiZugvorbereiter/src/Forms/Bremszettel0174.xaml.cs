using System.Windows;
using System.Windows.Controls;

using ZusiDisplayLib;

using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;
using ZusiZugvorbereiter.Helper;

namespace ZusiZugvorbereiter.Forms
{
  public partial class Bremszettel0174 : UserControl
  {

  }
}
