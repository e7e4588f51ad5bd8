using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DDSLib.WPF;
using Solnetro.ControlsKit;

namespace ControlsExample
{
    /// <summary>
    /// Usage (Windows): ControlsExample IMAGE.dds
    /// Shows the DDS image, an InputBox, an OptionButton and a FileSelector; a chosen file is shown
    /// and added to the MRUMenuItem, from which it opens again.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            var image = new Image();
            void Show(string path) => image.Source = new DDSImage(new Uri(Path.GetFullPath(path)));
            Show(args[0]);

            var recent = new MRUMenuItem { Header = "_Recent" };
            recent.OpenMRU += (s, e) => Show(e.Path);
            var files = new FileSelector();
            files.SelectedFileChanged += (s, e) =>
            {
                Show(files.SelectedFullPath);
                recent.Add(files.SelectedFullPath);
            };

            var menu = new Menu();
            menu.Items.Add(recent);
            var panel = new StackPanel();
            panel.Children.Add(menu);
            panel.Children.Add(image);
            panel.Children.Add(new InputBox { UnitString = "km/h" });
            panel.Children.Add(new OptionButton { OffText = "Off", OnText = "On" });
            panel.Children.Add(files);
            new Application().Run(new Window { Title = "ControlsExample", Content = panel, SizeToContent = SizeToContent.WidthAndHeight });
        }
    }
}
