using System.Windows;
using System.Windows.Media;

namespace Solnetro.WPF
{
    /// <summary>
    /// The screen a window is shown on, in device pixels. This plain form knows the primary
    /// screen's working area only.
    /// </summary>
    public class WpfScreen
    {
        /// <summary>Dots per inch.</summary>
        public double Dpi { get; private set; }
        /// <summary>The working area in device pixels.</summary>
        public Rect WorkingArea { get; private set; }

        public static WpfScreen GetScreenFrom(Window window)
        {
            DpiScale dpi = VisualTreeHelper.GetDpi(window);
            Rect area = SystemParameters.WorkArea;
            return new WpfScreen
            {
                Dpi = dpi.PixelsPerInchY,
                WorkingArea = new Rect(area.X * dpi.DpiScaleX, area.Y * dpi.DpiScaleY, area.Width * dpi.DpiScaleX, area.Height * dpi.DpiScaleY)
            };
        }
    }
}
