/*
 * Code-behind for a brake-slip user control; construction only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Forms
{
    /// <summary>
    /// Interaktionslogik für Bremszettel1209.xaml
    /// </summary>
    public partial class Bremszettel1209 : UserControl
    {
        public Bremszettel1209()
        {
            InitializeComponent();
        }
    }
}
