/*
 * Declares a static flag on VMBellerioManager, so one value is shared by every instance. It starts
 * false until some code assigns it.
 */
namespace NXTether.ViewModel
{
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NXTether.Common;
    using NXTether.Model;
   
    using Microsoft.Win32;
    using System.Windows.Threading;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;
    using Application = System.Windows.Application;

    public partial class VMBellerioManager
    {
        public static bool AutoUpdateDone = false;
    }
}
