/*
 * Code-behind for a brake-slip user control; the constructor's only job is InitializeComponent,
 * which loads the XAML content.
 */
using System.Windows.Controls;

namespace ZusiZugvorbereiter.Forms
{
    /// <summary>
    /// Bremszettel1014.xaml: Interaktionslogik 
    /// </summary>
    public partial class Bremszettel1014 : UserControl
    {
        public Bremszettel1014()
        {
            InitializeComponent();
        }
    }
}
