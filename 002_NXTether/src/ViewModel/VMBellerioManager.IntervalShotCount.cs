/*
 * Works out the total shot count for interval shooting. It uses the entered number of shots, or,
 * in shoot-until-cancelled mode, a count read from the camera, or a fixed 9999 when saving to the
 * PC.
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
        private uint GetIntervalShootingcnt()
        {
            uint totalshots = 0;
            if (Ischecked_Shootuntilcancelled)
            {
                // TxtBlk_SaveMedia is compared with TxtBlk_Pc, so any save destination other than
                // the PC reads the "NumberOfShots" capability and uses its integer result as the
                // count.
                if (this.TxtBlk_SaveMedia != TxtBlk_Pc)
                {
                    int intnoofshot = 0;
                    string[] shotCountValues;
                    getCapResult = bellerioManager.GetCapability(out intnoofshot, out shotCountValues, "NumberOfShots");
                    totalshots = (uint)intnoofshot;
                }
                else
                {
                    totalshots = 9999;
                }
            }
            else
            {
                // A negative entry makes Convert.ToUInt32 throw OverflowException; otherwise the
                // entered value is used as it stands.
                totalshots = Convert.ToUInt32(TxtNumberofshots);
            }
            return totalshots;

        }
    }
}
