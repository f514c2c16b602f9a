using System.Windows;

namespace TelriRa
{
    /// <summary>
    /// Starts the setup wizard: App.xaml opens MainWindow through its StartupUri.
    /// </summary>
    public partial class App : Application
    {
    }
}
