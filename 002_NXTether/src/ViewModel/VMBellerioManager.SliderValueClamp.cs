/*
 * Keeps a slider position inside the bounds of an option string array, so the slider timer
 * handlers can clamp a value before they apply it.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Configuration;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NXTether.Common;
    using NXTether.Model;
    using Configuration = System.Configuration.Configuration;
    using SD = System.Diagnostics;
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

        /// <summary>
        /// Clamps value into 0 to Length-1; with five options, 7 gives 4 and -2 gives 0. A null
        /// array returns value unchanged, and an empty array turns 0 or more into -1.
        /// </summary>
        private int ValidateSilderValue(string[] sArr, int value)
        {
            if (sArr != null)
            {
                if (value < 0 || value > sArr.Length - 1)
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > sArr.Length - 1)
                    {
                        value = sArr.Length - 1;
                    }
                }
            }
            return value;
        }

    }
}
