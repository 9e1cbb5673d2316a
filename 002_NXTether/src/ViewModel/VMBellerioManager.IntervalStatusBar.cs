/*
 * Builds the interval-shooting progress text for the status bar and, during bracketing, the frame
 * counter. It runs only while interval shooting is on and at least one shot has been taken. It
 * multiplies the frames still to shoot by a per-shot duration and passes "shot/total hh:mm:ss" to
 * ShowErrorMessage as an info notice. The same remaining time is stored in
 * IntervalShootingRemainingTime.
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
        /// Display Interval shooting count in StatusBar.
        /// </summary>
        private void UpdateIntervalTime_Statusbar()
        {
            if (TxtBlk_IntervalValue == "ON")
            {
                
                if (iIntervalShootCnt > 0)
                {
                    int remainingcount = 0;
                    double seconds = 0;
                    string Remainingtime = "";
                    // With auto bracketing on, each interval shot produces
                    // Bracketing.BracketingShots frames, so 10 shots with 3 bracketing frames give
                    // a total of 30.
                    double bracketingframecount = AutoBracketingCapability.CurrentState ? TxtNumberofshots * Bracketing.BracketingShots : TxtNumberofshots;

                    // A count beyond the total leaves the status bar text as it was.
                    // Shoot-until-cancelled mode skips this check because its count has no limit.
                    if (bracketingframecount < iIntervalShootCnt && Ischecked_Shootuntilcancelled == false)
                    {
                        return;
                    }

                    remainingcount = System.Convert.ToInt32(bracketingframecount) - iIntervalShootCnt;
                    // Each remaining frame is charged one duration. It is the bulb time when that
                    // is at least the interval, else Validateintervaltimer() when that exceeds the
                    // interval, else the interval itself. For example, 18 frames left at a 5 s
                    // interval give 90 s, shown as 00:01:30.
                    if (Ischecked_chk_Bulb && bulbTotalSeconds >= IntervalTotalSeconds)
                    {
                        seconds = remainingcount * bulbTotalSeconds;
                    }
                    else if (IntervalTotalSeconds < Validateintervaltimer())
                    {
                        seconds = remainingcount * Validateintervaltimer();
                    }
                    else
                    {                        
                        seconds = remainingcount * IntervalTotalSeconds;                        
                    }

                    TimeSpan totaltimetoshow = TimeSpan.FromSeconds(seconds);
                    IntervalShootingRemainingTime = totaltimetoshow;
                    double Totalseconds = totaltimetoshow.TotalSeconds;
                    // Hours come from the whole duration rather than from TimeSpan.Hours, which
                    // wraps at 24, so 90,000 s shows as 25:00:00. The "00" format pads but does
                    // not cap, so 100 hours or more prints three digits.
                    Totalseconds = (long)(Totalseconds / 3600);
                    Remainingtime = Totalseconds.ToString("00") + ":" + totaltimetoshow.Minutes.ToString("00") + ":" + totaltimetoshow.Seconds.ToString("00");

                    string msg = AutoBracketingCapability.CurrentState ? "BKT : " : "";

                    if (Ischecked_Shootuntilcancelled == false)
                    {
                        msg += iIntervalShootCnt.ToString() + "/" + bracketingframecount.ToString() + "  " + Remainingtime;
                    }
                    else
                    {
                        // In shoot-until-cancelled mode the message is only the bare count, which
                        // replaces the bracketing prefix and the time.
                        msg = iIntervalShootCnt.ToString();
                    }
                    if (msg.Trim() != "")
                    {
                        ShowErrorMessage(27, ErrorType.Info, NoticeType.Info, msg);
                    }

                    // The bracketing frame counter appears while a bracketing frame is being shot
                    // outside movie mode, or while waiting between bracketing frames; any other
                    // state clears ShowBracketing.
                    if ((!IsMovieMode && CaptureState == CaptureState.BracketingShooting) || (CaptureState == CaptureState.BracketingWaiting))
                    {
                        this.txt_StatusMessage = string.Format("   BKT {0}/{1}", CurrentFrame, TotalFrames);
                        this.ShowBracketing = true;
                    }
                    else
                    {
                        ShowBracketing = false;
                    }
                }
            }
        }
    }
}
