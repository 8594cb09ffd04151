using System.Windows;
using System.Windows.Controls;
using TcPluginManager.Models;
using TcPluginManager.ViewModels;

namespace TcPluginManager.Views
{
    /// <summary>The main window: shows a MainViewModel, loads it once shown, remembers where it stood.</summary>
    public partial class MainWindow : Window
    {
        public MainWindow(MainViewModel vm)
        {
            InitializeComponent();
            DataContext = vm;

            var b = vm.WindowBounds;
            // Nothing saved yet: the XAML's size and the system's placement stay.
            if (b.Width > 0 && b.Height > 0)
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = b.Left;
                Top = b.Top;
                Width = b.Width;
                Height = b.Height;
                if (b.Maximized)
                    WindowState = WindowState.Maximized;
            }

            Loaded += async (_, _) => await vm.LoadAsync();
            Closing += (_, _) =>
            {
                // A maximized or minimized window keeps its normal bounds in RestoreBounds.
                var r = WindowState == WindowState.Normal ? new Rect(Left, Top, Width, Height) : RestoreBounds;
                vm.WindowBounds = new WindowBounds
                {
                    Left = r.Left, Top = r.Top, Width = r.Width, Height = r.Height,
                    Maximized = WindowState == WindowState.Maximized,
                };
                vm.SaveState();
            };
        }

        // The list drops its selection whenever the filter rebuilds Items, so only a click selects
        // and the details panel stays open across a refilter.
        void Tiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
                ((MainViewModel)DataContext).Selected = (PluginItemViewModel)e.AddedItems[0]!;
        }
    }
}
