/*
 * Part of VMBellerioManager: a helper that tells whether a string array contains a given text,
 * compared as an exact, case-sensitive match through the default string equality.
 */
using Microsoft.Win32;
using NkLoginCLI;
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using TabControl = System.Windows.Controls.TabControl;
using TabItem = System.Windows.Controls.TabItem;
using Color = System.Windows.Media.Color;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using Rectangle = System.Drawing.Rectangle;
using ComboBox = System.Windows.Controls.ComboBox;
using StringAlignment = System.Drawing.StringAlignment;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using NXTether.Model;
using NXTether.CustomClass;
using NXTether.Common;
using NXTether.Properties;
using NXTether.CustomUserControl;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {

        /// <summary>
        /// Returns true when Arr holds an element equal to Findtext. For example, with Arr {"A",
        /// "B"} the text "B" gives true and "b" gives false. An empty array never enters the loop,
        /// so the result stays false.
        /// </summary>
        private bool IsExistsArrayValue(string[] Arr, string Findtext)
        {
            bool IsExists = false;
            foreach (string s in Arr)
            {
                // Enumerable.Contains checks the whole array against Findtext, so the result does
                // not depend on which element s currently is.
                if (Arr.Contains(Findtext))
                {
                    IsExists = true;
                }
            }
            return IsExists;
        }

    }
}
