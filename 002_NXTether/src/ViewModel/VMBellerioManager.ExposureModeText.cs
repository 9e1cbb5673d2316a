/*
 * Turns a numeric exposure mode into display text. P, S, A, M and Auto show their own UserMode
 * names. Every scene and effect mode, and any value not named in the switch, shows the shared
 * TxtBlk_TextModeNon text.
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
        private string GetExposureModeText(uint? value)
        {
            // The raw number is cast straight to UserMode, so the numbering of the camera value
            // and of the enum must match. For example, the value of UserMode.A comes back as the
            // text "A" through ToString.
            UserMode nUserMode = (UserMode)value;
            switch (nUserMode)
            {
                case UserMode.P:
                    return UserMode.P.ToString();
                case UserMode.S:
                    return UserMode.S.ToString();
                case UserMode.A:
                    return UserMode.A.ToString();
                case UserMode.M:
                    return UserMode.M.ToString();
                case UserMode.Auto:
                    return UserMode.Auto.ToString();
                // All of these scene and effect cases fall through to the same text as the default
                // branch. Listing a mode here gives it no text of its own; it needs a separate
                // return for that.
                case UserMode.NightLandscape:
                case UserMode.BeachSnow:
                case UserMode.Sunset:
                case UserMode.Duskdawn:
                case UserMode.Petportrait:
                case UserMode.Candlelight:
                case UserMode.Blossom:
                case UserMode.AutumnColors:
                case UserMode.Food:
                case UserMode.Silhouette:
                case UserMode.Highkey:
                case UserMode.Lowkey:
                case UserMode.Portrait:
                case UserMode.Landscape:
                case UserMode.Child:
                case UserMode.Sports:
                case UserMode.Closeup:
                case UserMode.NightPortrait:
                case UserMode.FlashOff:
                case UserMode.ColorSketch:
                case UserMode.Miniature:
                case UserMode.SelectColor:
                  return TxtBlk_TextModeNon;
                default:
                    return TxtBlk_TextModeNon;
            }
        }
       
    }
}
