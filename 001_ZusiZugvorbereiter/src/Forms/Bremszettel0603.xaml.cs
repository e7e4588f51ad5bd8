using System.Windows;
using System.Windows.Controls;

using ZusiDisplayLib;

using ZusiZugvorbereiter.Controls;
using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Forms
{
  public partial class Bremszettel0603 : UserControl
  {

  }
}
