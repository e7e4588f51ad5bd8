/*
 * Shows one A4 page of the train's wagons in a paged list. UpdateData turns the paginator's
 * current page into a half-open index range, and the collection-view filter accepts only wagons
 * whose position in DataManager's wagon list falls in that range; loading and page changes both
 * rerun it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Forms
{
    public partial class WagenlisteA4h0603 : UserControl, IWagenlisteForm
    {
        public PageFormat PageFormat => PageFormat.A4;

        int _lower, _upper;


        public WagenlisteA4h0603()
        {
            InitializeComponent();
            Loaded += WagenlisteA4h0603_Loaded;
        }

        public void UpdateData()
        {
            int currentPage = paginator.CurrentPage;

            // Pages are 1-based: page 2 with 10 wagons per page gives _lower 10 and _upper 20, so
            // indices 10 to 19 are shown.
            _upper = currentPage * paginator.NumberOfWagonsPerPage;
            _lower = (currentPage - 1) * paginator.NumberOfWagonsPerPage;

            if (null != wagonList)
            {
                CollectionViewSource.GetDefaultView(wagonList.ItemsSource).Refresh();
            }
        }

        private void CollectionViewSource_Filter(object sender, FilterEventArgs e)
        {
            if (e.Item is IVehicleInfo wagon)
            {
                int idx = DataManager.Instance.TrainInfo.Wagons.IndexOf(wagon);
                e.Accepted = (idx >= _lower && idx < _upper);
            }
            else
            {
                e.Accepted = false;
            }
        }
        private void WagenlisteA4h0603_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateData();
        }
        private void Paginator_CurrentPageChanged(object sender, EventArgs e)
        {
            UpdateData();
        }
    }
}
