/*
 * Code-behind for a WPF Grid whose content is declared entirely in its paired XAML. Construction
 * only loads that markup, and the class holds no state or behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using NkLoginCLI;
using Image = System.Windows.Controls.Image;
using Application = System.Windows.Application;
using Brushes = System.Windows.Media.Brushes;
using System.Net.NetworkInformation;
using System.Timers;
using System.Xml.XPath;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using NXTether;
using Point = System.Windows.Point;
using NXTether.Properties;

namespace NXTether.Views.MainWindowComponents
{
    /// <summary>
    /// Interaction logic for StatusBar.xaml
    /// </summary>
    public partial class StatusBar : Grid
    {
        public StatusBar()
        {
            // This loads the XAML and assigns the named element fields, so anything added to this
            // constructor that uses them must come after this call.
            InitializeComponent();
        }
    }
}
