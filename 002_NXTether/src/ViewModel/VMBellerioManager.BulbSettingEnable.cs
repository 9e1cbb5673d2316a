/*
 * Decides whether the bulb option is enabled. It checks the shutter-speed option list, reading it
 * from the camera when none is passed in, and sets IsEnabled_Bulb true only if an entry equals
 * "Bulb" exactly. It returns that same flag. Any exception while reading or searching sets the
 * flag to false instead of propagating.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NXTether.Common;
    using NXTether.Model;
    using Configuration = System.Configuration.Configuration;
    using SD = System.Diagnostics;
    using System.Linq;
    using Action = System.Action;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using System.Windows.Interop;
    using System.Runtime.CompilerServices;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;

    using Color = System.Windows.Media.Color;
    using Rectangle = System.Drawing.Rectangle;
    using StringAlignment = System.Drawing.StringAlignment;

    public partial class VMBellerioManager
    {
        private bool EnableDisableBulbSetting(string[] SSValue = null)
         {
            try
            {
                if (SSValue == null)
                {
                    // getCapResult and CurrentIndex are fields passed as out arguments, so this
                    // read also updates them for the rest of the class.
                    getCapResult = bellerioManager.GetCapability(out CurrentIndex, out SSValue, "ShutterSpeed");
                }
                // A list passed in by the caller is used without consulting getCapResult. A
                // successful read that still yields a null list throws on ToList and ends in the
                // catch, which disables bulb.
                if ((SSValue != null || getCapResult == eNkMAIDResult.kNkMAIDResult_Succeeded))
                {

                    // The comparison is case-sensitive, so an entry "bulb" does not enable the
                    // option.
                    if (SSValue.ToList().Exists(element =>element == "Bulb" ))
                    {
                        IsEnabled_Bulb = true;
                    }
                    else
                    {
                        IsEnabled_Bulb = false;
                    }
                }
                else
                {
                    IsEnabled_Bulb = false;
                }
            }
            catch (Exception exception)
            {
                IsEnabled_Bulb = false;
            }

            return IsEnabled_Bulb;
        }
    }
}
