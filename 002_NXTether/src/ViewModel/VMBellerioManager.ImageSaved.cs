/*
 * Reacts to each image the camera layer reports as saved. CountsAsShot reads the compression level
 * capability and, under RAW plus JPEG, leaves out the .nef file, so that file advances no counter.
 * OnImageSaved then advances the counter for the running shooting type, re-reads the bracketing
 * count when bracketing is on, plays a sound and hands the file to the chosen viewer. getCapResult
 * is a shared field that each call overwrites.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.Configuration;
    using System.IO;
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
        private bool CountsAsShot(string filename)
        {
            bool countsImage = true;
            int compressionIndex = 0;
            string[] compressionLevels;
            getCapResult = bellerioManager.GetCapability(out compressionIndex, out compressionLevels, "CompressionLevel");
            // Only a successful read with a non-empty list and an index below its length leads to
            // the RAW plus JPEG test; any failed or empty read lets the image count.
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_Succeeded && compressionLevels != null && compressionLevels.Length != 0 && compressionIndex < compressionLevels.Length)
            {
                // The extension test is exact and case-sensitive, so only a lowercase ".nef" is
                // left out.
                if (CompressionLevelCapability.IsRawPlusJpg && Path.GetExtension(filename) == ".nef")
                {
                    countsImage = false;
                }
            }
            return countsImage;
        }

        /// <summary>
        /// Takes an image the camera layer wrote into the save folder: unless CountsAsShot
        /// leaves it out, it advances the counter of the running shooting (with bracketing on, it
        /// reads the camera's bracketing count again), plays the transfer sound
        /// and opens the image with the viewer chosen in the options (CurrentSelectedSoftwareName,
        /// whose program path the options saved); the None entry has no path and opens nothing.
        /// </summary>
        private void OnImageSaved(string filename)
        {
            if (!CountsAsShot(filename))
            {
                return;
            }
            // Any other shooting type, including the time-lapse types, changes no counter.
            switch (shootingType)
            {
                case eNkMAIDShootingType.kNkSDKShootingTypeContinuous:
                    iContinuousShootCnt++;
                    break;
                case eNkMAIDShootingType.kNkSDKShootingTypeInterval:
                case eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval:
                    iIntervalShootCnt++;
                    break;
                case eNkMAIDShootingType.kNkSDKShootingTypeFocusShift:
                    iFocusShiftShootCnt++;
                    break;
                case eNkMAIDShootingType.kNkSDKShootingTypePixelShift:
                    PixelShootingCurrentFrame++;
                    break;
            }
            if (AutoBracketingCapability.CurrentState)
            {
                BracketingShootCountCapability.OnCapabilityStateChange();
            }
            NotificationSound(NotificationType.ImageTransfer);

            string softwareName = IsContainsKey("CurrentSelectedSoftwareName") ? xconfiguration.AppSettings.Settings["CurrentSelectedSoftwareName"].Value : null;
            var softwares = (xconfiguration?.GetSection("installedSoftware/softwares") as AppSettingsSection)?.Settings;
            // An empty name, a missing settings section or a name with no entry there gives a null
            // path, so no program is started.
            string sofwarePath = string.IsNullOrEmpty(softwareName) ? null : softwares?[softwareName]?.Value;
            if (!string.IsNullOrEmpty(sofwarePath))
            {
                // The file name is wrapped in quotes so a path with spaces reaches the viewer as
                // one argument.
                SD.Process.Start(sofwarePath, "\"" + filename + "\"");
            }
        }
    }
}
