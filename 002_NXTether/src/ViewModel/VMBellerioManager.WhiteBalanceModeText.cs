/*
 * Turns a white-balance mode string from the camera into the spelling of an EnumWBModeList name,
 * so GetWBModeList can compare the two. Multi-word names lose their spaces, and strings it does
 * not know give null.
 */
using System;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Threading;
using NXTether.Common;
using NXTether.Model;
using Configuration = System.Configuration.Configuration;
using SD = System.Diagnostics;
using Action = System.Action;
using Microsoft.Win32;
using System.Windows.Interop;
using NXTether.CustomUserControl;
using NXTether;
using NXTether.Properties;
using Color = System.Windows.Media.Color;
using Rectangle = System.Drawing.Rectangle;
using StringAlignment = System.Drawing.StringAlignment;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        private string WBModeText(string strName)
        {
            // Stays null for null, empty or unrecognised input, and such input never equals an
            // enum name in the caller.
            string WBMode = null;
            // The switch only sees non-empty text, so null is never tested against the cases.
            if (!string.IsNullOrEmpty(strName))
            {
                // Matching is exact and case-sensitive; "auto" or "Preset  1" with two spaces
                // falls to default.
                switch (strName)
                {
                    // Single-word modes map to themselves, because their camera spelling already
                    // equals the enum name.
                    case "Auto":
                        WBMode = "Auto";
                        break;
                    case "Natural":
                        WBMode = "Natural";
                        break;
                    case "Sunny":
                        WBMode = "Sunny";
                        break;
                    case "Cloudy":
                        WBMode = "Cloudy";
                        break;
                    case "Shade":
                        WBMode = "Shade";
                        break;
                    case "Incandescent":
                        WBMode = "Incandescent";
                        break;
                    case "Fluorescent":
                        WBMode = "Fluorescent";
                        break;
                    // The space is removed: "Color Temperature" becomes "ColorTemperature".
                    case "Color Temperature":
                        WBMode = "ColorTemperature";
                        break;
                    case "Flash":
                        WBMode = "Flash";
                        break;
                    // Preset numbers lose the space before the digit, so "Preset 3" becomes
                    // "Preset3".
                    case "Preset 1":
                        WBMode = "Preset1";
                        break;
                    case "Preset 2":
                        WBMode = "Preset2";
                        break;
                    case "Preset 3":
                        WBMode = "Preset3";
                        break;
                    case "Preset 4":
                        WBMode = "Preset4";
                        break;
                    case "Preset 5":
                        WBMode = "Preset5";
                        break;
                    case "Preset 6":
                        WBMode = "Preset6";
                        break;
                    // All spaces go, so the result is "Sameasphotosettings".
                    case "Same as photo settings":
                        WBMode = "Sameasphotosettings";
                        break;
                    // Any other string leaves WBMode null.
                    default:
                        break;
                }
            }
            return WBMode;
        }

    }
}
