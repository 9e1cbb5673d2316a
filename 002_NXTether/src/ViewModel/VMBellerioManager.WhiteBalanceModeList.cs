/*
 * Builds the list of white-balance modes offered for selection from what the camera reports.
 * GetWBModeList asks bellerioManager for the "WhiteBalance" capability and keeps only the reported
 * strings that WBModeText maps to a name of EnumWBModeList. The kept strings come out in the order
 * of the enum's names, not in the camera's order.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Collections;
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

        private ArrayList GetWBModeList()
        {
            string[] wbModes;
            // Also stores the call's status in getCapResult and the camera's current selection in
            // CurrentIndex; wbModes holds the raw mode strings.
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out wbModes, "WhiteBalance");
            ArrayList arrWB = new ArrayList();
            string strName = "Same as photo settings";
            // Walks the enum's values 0 to count minus 1, so each outer pass can add at most one
            // string, and reported modes that match no enum name are dropped.
            for (int i = 0; i < Enum.GetNames(typeof(EnumWBModeList)).Length; i++)
            {
                for (int j = 0; j < wbModes.Length; j++)
                {
                    // Camera strings contain spaces but enum names do not; for example, "Preset 1"
                    // becomes "Preset1" through WBModeText, which equals the name of the matching
                    // enum member.
                    if (Convert.ToString((EnumWBModeList)i) == this.WBModeText(wbModes[j]))
                    {
                        arrWB.Add(wbModes[j]);
                        break;
                    }
                }
            }
            // "Same as photo settings" is added at the end, only when the camera reports it and
            // the enum loop has not already added it.
            if (this.IsExistsArrayValue(wbModes, strName))
            {
                if (arrWB != null && !IsExistsArrayValue((string[])arrWB.ToArray(typeof(string)), strName))
                {
                    arrWB.Add(strName);
                }
            }
            return arrWB;
        }
    }
}
