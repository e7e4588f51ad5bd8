/*
 * Code-behind for a brake-slip user control; its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Forms
{
    /// <summary>
    /// Interaktionslogik für Bremszettel0174.xaml
    /// </summary>
    public partial class Bremszettel0174 : UserControl
    {
        public Bremszettel0174()
        {
            InitializeComponent();
        }
    }
}
