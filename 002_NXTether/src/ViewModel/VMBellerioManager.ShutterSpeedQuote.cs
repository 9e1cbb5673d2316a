/*
 * Formats shutter-speed text by adding or removing a two-apostrophe mark. With the default flag,
 * the mark is appended to plain values such as "4". With false, every occurrence is stripped.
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

   
        private string AddorRemovedoublequote(string shutterspeedvalue, bool isadddoublequote = true)
        {
            // This is two single-quote characters, not one double-quote character.
            string strADDQuote = "''";
            if (isadddoublequote)
            {
                // Traced cases: "4" becomes "4''"; "1/250" is unchanged because of the slash;
                // "Bulb" and "Time" are unchanged under any casing; "4''" is unchanged, so
                // repeated calls never double the mark; null and "" come back as given.
                if (!string.IsNullOrEmpty(shutterspeedvalue) && !shutterspeedvalue.ToLower().Contains("bulb") && !shutterspeedvalue.ToLower().Contains("time") && !shutterspeedvalue.Contains("/") && !shutterspeedvalue.Contains(strADDQuote))
                {
                    // Newlines are removed only when the mark is added; values skipped by the
                    // check keep theirs.
                    shutterspeedvalue = shutterspeedvalue.Replace("\n", "") + strADDQuote;
                }
            }
            else
            {
                // Strips the mark from any position, so "4''" becomes "4".
                shutterspeedvalue = shutterspeedvalue.Replace(strADDQuote, string.Empty);
            }
            return shutterspeedvalue;
        }

    }
}
