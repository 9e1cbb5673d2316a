/*
 * Serializes the live-view camera settings held by this view model into a flat byte record, using
 * a size-query pattern. GetCameraDataFullSupport advances a ref byte counter for every field
 * whether or not it writes. A call with a null or undersized buffer therefore reports how many
 * bytes are needed, and a second call with a large enough buffer fills them. Most fields are
 * 16-bit values read from capability objects, picking the photo or the movie variant from the
 * live-view mode passed in. The record ends with the power-zoom type id and three presets, each
 * stored as a length-prefixed ASCII zoom string followed by a 16-bit focus number.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.Properties;
using System.Windows.Threading;
using System.Windows.Controls;
using NkLoginCLI;


namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {      
        /// <summary>
        /// Appends fields starting at the incoming requiredSize, so a caller can place this block
        /// after bytes it has already counted or written; on return requiredSize is the end offset
        /// of the block. nSize is the usable length checked before each write and must not exceed
        /// pdata.Length, or Buffer.BlockCopy throws. Any mode other than ePhoto takes the movie
        /// branches. With every power-zoom field at its fallback and requiredSize starting at 0,
        /// the block adds 56 fixed slots (112 bytes), then three presets of 2 + 2 + 2 bytes, 130
        /// bytes in all.
        /// </summary>
        private void GetCameraDataFullSupport(byte[] pdata, ref ulong requiredSize, ulong nSize, eNkMAIDLiveViewSelector currentViewMode)
        {
            // Byte length of the current power-zoom preset string; reused for each of the three
            // presets and recomputed before each one.
            int stringSize = 0;

            // Every field follows one pattern: reserve its slot by advancing requiredSize first,
            // then write at requiredSize - 2 only if the buffer reaches the slot's end. Starting
            // from 0, this first slot covers bytes 0..1 and is written only when nSize >= 2.
            // Because requiredSize never shrinks, once one slot fails the check every later slot
            // fails too, so an undersized buffer receives a complete leading part of the record
            // and nothing after it.
            requiredSize += 2;

            // A null pdata is the size-query pass: nothing is written and only requiredSize grows.
            if (pdata != null &&
                nSize >= requiredSize)
            {
                // BitConverter.GetBytes uses the machine's byte order (little-endian on common
                // Windows hardware), so a reader must decode the same way. Convert.ToUInt16 throws
                // OverflowException outside 0..65535, and the same limit holds for every ToUInt16
                // slot below.
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(nccAppCurrentVersion)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                // Photo and movie modes keep separate capability objects for the same setting, so
                // the slot position is shared and only the source switches on currentViewMode;
                // several later fields repeat this split.
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoMeteringCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieMeteringCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoActiveDLightingCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieActiveDLightingCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                // Signed slot: photo mode writes the silent-mode state, while any other mode
                // writes the constant -1, encoded as the two bytes FF FF, so the slot still exists
                // in movie mode.
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(SilentModeCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(-1)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoFocusAreaModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieFocusAreaModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoFocusAreaSubjectCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieFocusAreaSubjectCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoFocusModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieFocusModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoVibrationReductionCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieVibrationReductionCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // The slots from here through colour space read one capability whatever the view mode
            // is.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(ElectronicVRCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieFileTypeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieScreenSizeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieImagingRangeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieH265ToneModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieNRaw12bitToneModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieProResRawHq12BitToneModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieProResToneModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(VideoSettings.IsPcTransfer)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(CompressionLevelCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(RawImageSizeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // This slot carries the capability's CurrentValue rather than a state index, so the
            // setting's own number is sent and still has to fit in 0..65535.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(RecordingBitCapability.CurrentValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(RawImageQualityCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(RawPCTransferCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(JpgImageSizeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(JpgSlotTwoSizeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(RecordingTypeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoImagingRangeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(ColorSpaceCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Picture control returns to the photo/movie split, while the HLG picture control
            // right after it is read from one shared capability.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoPictureControlCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MoviePictureControlCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PictureControlHLGCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // The bracketing slots, through the ADL step count, carry no labels in the record, so
            // a reader must consume them in exactly this order.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(AutoBracketingCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(BracketingTypeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(BracketingFramesCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(ADLBracketingFramesCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(BracketingStepsCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(WBBracketingStepsCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(ADLBracketingStepsCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Audio slots mix CurrentValue readings (sensitivity, band) with state indexes and
            // on/off states; all are written as unsigned 16-bit values.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MicroPhoneSensitivityCapability.CurrentValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(ManualMicroPhoneCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(VoiceInputCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(AttenuatorCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(RecordingBandCapability.CurrentValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(WindNoiseReductionCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Maximum auto sensitivity switches on view mode; the flash and low variants after it
            // do not.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoMaxAutoSensitivityCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieMaxAutoSensitivityCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // The flash and low auto-sensitivity capabilities each fill two consecutive slots:
            // first the SpecialStateSelected value, then the selected state index.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoFlashMaxAutoSensitivityCapability.SpecialStateSelected)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoFlashMaxAutoSensitivityCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoLowAutoSensitivityCapability.SpecialStateSelected)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoLowAutoSensitivityCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Skin softening and portrait impression balance again take the photo or movie
            // capability by mode.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoSkinSofteningCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieSkinSofteningCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoPortraitImpressionBalanceCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MoviePortraitImpressionBalanceCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Hue and brightness go through Convert.ToInt16, so they may be negative within
            // -32768..32767, unlike the unsigned index slots.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(PhotoPortraitImpression.Hue)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(MoviePortraitImpression.Hue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(PhotoPortraitImpression.Brightness)), 0, pdata, (int)(requiredSize - 2), 2);
                else
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(MoviePortraitImpression.Brightness)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // The four pixel-shift slots are reserved in every mode but filled only in photo mode;
            // in movie mode those bytes keep whatever the buffer already held, for example zero in
            // a freshly allocated array.
            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(PixelShiftShootingModeCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(PixelShiftShotsCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(PixelShiftDelayCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
                nSize >= requiredSize)
            {
                if (currentViewMode == eNkMAIDLiveViewSelector.ePhoto)
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(PixelShiftIntervalCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += 2;

            if (pdata != null &&
            nSize >= requiredSize)
            {
                // Power-zoom type id, or -1 when power zoom is unavailable or no type is set; the
                // null check on PowerZoomType comes first, so .id is never read from a null
                // object.
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(IsPowerZoomAvailable && PowerZoomType != null ? PowerZoomType.id : -1)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Reserves the 2-byte length prefix for preset 0 before its length is known; the zoom
            // text follows directly after it.
            requiredSize += 2;


            // A preset counts only when power zoom is available, a type is set and the row exists
            // and is initialized; ?. with ?? false treats a null row as uninitialized. The "mm"
            // suffix is stripped, so "24mm" yields "24" with length 2, and the fallback "-1" also
            // has length 2. PZRow needs at least three entries for the indexes used below.
            stringSize = IsPowerZoomAvailable && PowerZoomType != null && (PowerZoomType.PZRow[0]?.IsInitialized ?? false) ? PowerZoomType.PZRow[0].SavedZoomValue.Replace("mm", "").Length : "-1".Length;

            if (pdata != null &&
            nSize >= requiredSize)
            {
                // The length prefix is signed 16-bit, so a string longer than 32767 characters
                // would make Convert.ToInt16 throw OverflowException.
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(stringSize)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Advancing by the string length before writing makes requiredSize - stringSize the
            // start of the text, directly after the prefix. Starting from 0, the prefix sits at
            // bytes 112..113 and a two-character value such as "24" lands at 114..115.
            requiredSize += (ulong)stringSize;


            if (pdata != null &&
            nSize >= requiredSize)
            {
                // For ASCII text Encoding.ASCII emits one byte per character, so the byte count
                // matches the stringSize taken from Length. This condition repeats the one used
                // for the length and must stay identical, or the prefix and the bytes would
                // describe different strings.
                Buffer.BlockCopy(Encoding.ASCII.GetBytes(IsPowerZoomAvailable && PowerZoomType != null && (PowerZoomType.PZRow[0]?.IsInitialized ?? false) ? PowerZoomType.PZRow[0].SavedZoomValue.Replace("mm", "") : "-1"), 0, pdata, (int)requiredSize - stringSize, stringSize);
            }

            // Focus slot for preset 0, placed after its variable-length zoom text.
            requiredSize += 2;

            if (pdata != null &&
              nSize >= requiredSize)
            {
                // Convert.ToInt16(string) parses the stripped SavedFocusValue as a decimal
                // integer, so "50mm" becomes 50 and the fallback "-1" becomes -1. Text that is not
                // a whole number in -32768..32767 throws FormatException or OverflowException. The
                // explicit null test on the row has the same effect as the ?. form used for the
                // zoom text.
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(IsPowerZoomAvailable && PowerZoomType != null && PowerZoomType.PZRow[0] != null && PowerZoomType.PZRow[0].IsInitialized ? PowerZoomType.PZRow[0].SavedFocusValue.Replace("mm", "") : "-1")), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Preset 1 repeats preset 0's layout of length prefix, zoom text and focus number. Its
            // prefix starts wherever preset 0's text ended, so every later offset depends on the
            // lengths of the earlier zoom strings.
            requiredSize += 2;

            // Same presence test and "mm" stripping as for preset 0, now on PZRow[1].
            stringSize = IsPowerZoomAvailable && PowerZoomType != null && (PowerZoomType.PZRow[1]?.IsInitialized ?? false) ? PowerZoomType.PZRow[1].SavedZoomValue.Replace("mm", "").Length : "-1".Length;

            if (pdata != null &&
            nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(stringSize)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += (ulong)stringSize;


            if (pdata != null &&
            nSize >= requiredSize)
            {
                // Must match the condition used for stringSize just above so the prefix and the
                // copied bytes agree.
                Buffer.BlockCopy(Encoding.ASCII.GetBytes(IsPowerZoomAvailable && PowerZoomType != null && (PowerZoomType.PZRow[1]?.IsInitialized ?? false) ? PowerZoomType.PZRow[1].SavedZoomValue.Replace("mm", "") : "-1"), 0, pdata, (int)requiredSize - stringSize, stringSize);
            }

            requiredSize += 2;

            if (pdata != null &&
              nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(IsPowerZoomAvailable && PowerZoomType != null && PowerZoomType.PZRow[1] != null && PowerZoomType.PZRow[1].IsInitialized ? PowerZoomType.PZRow[1].SavedFocusValue.Replace("mm", "") : "-1")), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Preset 2, the last block, uses the same layout with PZRow[2].
            requiredSize += 2;


            stringSize = IsPowerZoomAvailable && PowerZoomType != null && (PowerZoomType.PZRow[2]?.IsInitialized ?? false) ? PowerZoomType.PZRow[2].SavedZoomValue.Replace("mm", "").Length : "-1".Length;

            if (pdata != null &&
            nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(stringSize)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize += (ulong)stringSize;


            if (pdata != null &&
            nSize >= requiredSize)
            {
                Buffer.BlockCopy(Encoding.ASCII.GetBytes(IsPowerZoomAvailable && PowerZoomType != null && (PowerZoomType.PZRow[2]?.IsInitialized ?? false) ? PowerZoomType.PZRow[2].SavedZoomValue.Replace("mm", "") : "-1"), 0, pdata, (int)requiredSize - stringSize, stringSize);
            }

            // Final slot; after it requiredSize points just past the preset 2 focus value. When
            // the caller started from 0, that value is the total to allocate for the second pass.
            requiredSize += 2;

            if (pdata != null &&
              nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(IsPowerZoomAvailable && PowerZoomType != null && PowerZoomType.PZRow[2] != null && PowerZoomType.PZRow[2].IsInitialized ? PowerZoomType.PZRow[2].SavedFocusValue.Replace("mm", "") : "-1")), 0, pdata, (int)(requiredSize - 2), 2);
            }
        }
    }
}
