/*
 * Code-behind for a brake-slip user control; its constructor only builds the layout defined in
 * XAML.
 */
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Forms
{
    /// <summary>
    /// Interaktionslogik für Bremszettel0603.xaml
    /// </summary>
    public partial class Bremszettel0603 : UserControl
    {
        public Bremszettel0603()
        {
            InitializeComponent();
        }
    }
}
