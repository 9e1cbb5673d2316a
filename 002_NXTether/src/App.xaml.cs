using System.Windows;

namespace NXTether
{
    /// <summary>
    /// Starts the program and opens MainWindow (App.xaml's StartupUri).
    /// </summary>
    public partial class App : Application
    {
    }
}
