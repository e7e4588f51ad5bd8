using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Controls
{
  /// <summary>
  /// Pages through the wagons of the train: a button to the first page, one to the next page and
  /// the page number. CurrentPage counts from 1.
  /// </summary>
  public class Paginator : StackPanel
  {
    public static readonly RoutedUICommand NextPageCommand = new RoutedUICommand("Nächste Seite", nameof(NextPageCommand), typeof(Paginator));
    public static readonly RoutedUICommand FirstPageCommand = new RoutedUICommand("Erste Seite", nameof(FirstPageCommand), typeof(Paginator));

    public static readonly DependencyProperty CurrentPageProperty = DependencyProperty.Register(nameof(CurrentPage), typeof(int), typeof(Paginator),
      new PropertyMetadata(1, (d, e) => ((Paginator)d).OnCurrentPageChanged()));
    public static readonly DependencyProperty NumberOfWagonsPerPageProperty = DependencyProperty.Register(nameof(NumberOfWagonsPerPage), typeof(int), typeof(Paginator),
      new PropertyMetadata(10, (d, e) => ((Paginator)d).OnCurrentPageChanged()));
    public static readonly DependencyProperty ArrowsVisibleProperty = DependencyProperty.Register(nameof(ArrowsVisible), typeof(bool), typeof(Paginator),
      new PropertyMetadata(true, (d, e) => ((Paginator)d).ShowArrows()));

    private readonly Button _first = new Button { Content = "|◄", Command = FirstPageCommand, Margin = new Thickness(2) };
    private readonly Button _next = new Button { Content = "►", Command = NextPageCommand, Margin = new Thickness(2) };
    private readonly TextBlock _page = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(4, 0, 4, 0) };

    public event EventHandler CurrentPageChanged;

    public int CurrentPage { get => (int)GetValue(CurrentPageProperty); set => SetValue(CurrentPageProperty, value); }
    public int NumberOfWagonsPerPage { get => (int)GetValue(NumberOfWagonsPerPageProperty); set => SetValue(NumberOfWagonsPerPageProperty, value); }
    public bool ArrowsVisible { get => (bool)GetValue(ArrowsVisibleProperty); set => SetValue(ArrowsVisibleProperty, value); }

    /// <summary>
    /// At least one page, also for a train without wagons.
    /// </summary>
    public int PageCount => Math.Max(1, (DataManager.Instance.TrainInfo.Wagons.Count + NumberOfWagonsPerPage - 1) / NumberOfWagonsPerPage);

    public Paginator()
    {
      Orientation = Orientation.Horizontal;
      Children.Add(_first);
      Children.Add(_page);
      Children.Add(_next);
      CommandBindings.Add(new CommandBinding(NextPageCommand, (s, e) => CurrentPage++, (s, e) => e.CanExecute = CurrentPage < PageCount));
      CommandBindings.Add(new CommandBinding(FirstPageCommand, (s, e) => CurrentPage = 1, (s, e) => e.CanExecute = true));
      DataManager.Instance.TrainInfo.Wagons.CollectionChanged += (s, e) => OnCurrentPageChanged();
      OnCurrentPageChanged();
    }

    private void OnCurrentPageChanged()
    {
      _page.Text = $"Seite {CurrentPage} / {PageCount}";
      CurrentPageChanged?.Invoke(this, EventArgs.Empty);
    }

    private void ShowArrows()
    {
      var visibility = ArrowsVisible ? Visibility.Visible : Visibility.Hidden;
      _first.Visibility = _next.Visibility = _page.Visibility = visibility;
    }
  }
}
