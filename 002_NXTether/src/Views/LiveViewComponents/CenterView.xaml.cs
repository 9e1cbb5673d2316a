/*
 * Code-behind for a WPF Grid whose layout and children are declared in its paired XAML. The class
 * adds no logic of its own beyond loading that markup when it is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using NXTether.Properties;
using System.Timers;
using System.Xml.XPath;
using Microsoft.Win32;
using NkLoginCLI;
using Newtonsoft.Json.Linq;
using Point = System.Windows.Point;
using System.Drawing;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Windows.Controls.Image;
using System.Net.NetworkInformation;

namespace NXTether.Views.LiveViewComponents
{
    /// <summary>
    /// Interaction logic for CenterView.xaml
    /// </summary>
    public partial class CenterView : Grid
    {
        public CenterView()
        {
            // This builds the XAML-declared children and assigns any named element fields, so code
            // that touches those elements must run after this call.
            InitializeComponent();
        }
    }
}
