/*
 * Copies a full snapshot of camera settings, read from one control record, into the view model's
 * capability objects so the UI shows the camera's current choices. One method walks the record
 * field by field. Many numeric codes are cast to a per-setting enum and turned into display text:
 * a localized resource, an enum member name or a fixed literal. That text is searched for among a
 * capability's AvailableStates, and its position becomes SelectedStateIndex; other codes are
 * shifted from one-based to zero-based and assigned directly. Many steps skip a zero code through
 * a > 0 guard, and some depend on IsMovieMode, the record's m_wVersion, the camera name's first
 * letter and the live view status.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.Properties;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        /// <summary>
        /// Reads settings out of cameraControlStruct and pushes each into its capability in a fixed
        /// order: imaging range, metering, Active D-Lighting, auto ISO limits, compression, save
        /// mode, color space, RAW size, quality and bit depth, then movie file settings. Focus
        /// modes and areas follow, then version-gated tone and portrait settings, vibration
        /// reduction, Picture Control, silent and audio settings, and last the JPEG sizes. Some
        /// fields, such as metering and the AF modes, are decremented in place on
        /// cameraControlStruct before comparison. The method also blocks the calling thread twice
        /// with Thread.Sleep, for 100 ms and then for one second.
        /// </summary>
        private void SetCameraDataCCPFullSupport(NXTether.Model.pCameraControlStruct cameraControlStruct, ref ulong requiredSize, ulong nSize, eNkMAIDLiveViewSelector viewMode)
        {
            // Shared position counter for the loops that count non-matching states until they hit
            // a match. Each such loop relies on it being 0 on entry, which is why it is set back
            // to 0 after each block that uses it. The searches that use AvailableStates.IndexOf or
            // their own counters do not touch it.
            int index = 0;
            string maxSensitivityName = string.Empty;
            string activeDLightingName = string.Empty;
            string movieMaxSensitivityName = string.Empty;
            string flashMaxSensitivityName = string.Empty;
            string minShutterName = string.Empty;
            // Imaging range is applied only when the camera reported a nonzero crop code; a 0 code
            // leaves PhotoImagingRangeCapability as it was.
            if (cameraControlStruct.m_nHispeedCrop > 0)
            {
                // The code is cast to CCDDataModeCCP2 and turned into the text the capability's
                // states carry in their State field. A code that has no case in this switch leaves
                // imagingRangeName empty, because the switch has no default.
                VMBellerioManager.CCDDataModeCCP2 hispeedCrop = (VMBellerioManager.CCDDataModeCCP2)cameraControlStruct.m_nHispeedCrop;
                string imagingRangeName = string.Empty;
                switch (hispeedCrop)
                {
                    case VMBellerioManager.CCDDataModeCCP2.Full:
                        {
                            // Localized names come from bellerioManager.getLocalizedString, so the
                            // compared text is whatever that lookup returns, and it must equal the
                            // State text of one of the capability's states for a selection to
                            // happen.
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_FULL);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.CropFast:
                        {
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_HIGHSPEED);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.AutoDX:
                        {
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_AUTODX);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.FXFormat:
                        {
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_FX);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.DX:
                        {
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_DX);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop5_4:
                        {
                            // The ratio crops use plain literals rather than resources, so a
                            // matching state must carry exactly "5:4", "1:1" or "16:9" as its
                            // State.
                            imagingRangeName = "5:4";
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop1_2X:
                        {
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_12X);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop1_3X:
                        {
                            imagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_13X);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop1_1:
                        {
                            imagingRangeName = "1:1";
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop16_9:
                        {
                            imagingRangeName = "16:9";
                            break;
                        }
                }
                // This search does not count positions itself: it finds a state whose State equals
                // the name and asks AvailableStates.IndexOf for its position. The loop stops at
                // the first match, so later states with the same text are never chosen. With no
                // match the selection stays as it was.
                foreach (ICapabilityState<string, string> rangeState in this.PhotoImagingRangeCapability.AvailableStates)
                {
                    if (!rangeState.State.Equals(imagingRangeName))
                    {
                        continue;
                    }
                    this.PhotoImagingRangeCapability.SelectedStateIndex = this.PhotoImagingRangeCapability.AvailableStates.IndexOf(rangeState);
                    break;
                }
            }
            // Metering codes below 4 are lowered by one and codes of 4 or more are kept, before
            // the result is read as a MeteringMode member. Worked: 1→0, 2→1, 3→2, 4→4, 5→5, so no
            // code produces 3. The shifted value is written back into
            // cameraControlStruct.m_nMeteringMode before the comparison, and a 0 code skips the
            // whole step.
            if (cameraControlStruct.m_nMeteringMode > 0)
            {
                cameraControlStruct.m_nMeteringMode = (ushort)((cameraControlStruct.m_nMeteringMode < 4 ? (int)(cameraControlStruct.m_nMeteringMode - 1) : (int)cameraControlStruct.m_nMeteringMode));
                // Each state's Value is compared with the MeteringMode member name, and index
                // counts the misses so far. When the state at position k (from 0) matches, index
                // equals k: if the third state matches, the first two passes raise index to 2 and
                // the third assigns 2. With no match the selection is untouched and index ends at
                // the number of states.
                foreach (ICapabilityState<Geometry, string> meteringState in this.PhotoMeteringCapability.AvailableStates)
                {
                    if (!meteringState.Value.Equals(((MeteringMode)cameraControlStruct.m_nMeteringMode).ToString()))
                    {
                        index++;
                    }
                    else
                    {
                        this.PhotoMeteringCapability.SelectedStateIndex = index;
                        break;
                    }
                }
            }
            // index is set back to 0 because the metering search may have left it at the number of
            // states.
            index = 0;
            activeDLightingName = string.Empty;
            // Active D-Lighting has no > 0 guard, so this block runs for every code, including 0.
            // The code is cast to ActiveDlightingCCP2 and mapped to a localized name.
            VMBellerioManager.ActiveDlightingCCP2 activeDLighting = (VMBellerioManager.ActiveDlightingCCP2)cameraControlStruct.m_nActiveDLigting;
            switch (activeDLighting)
            {
                case VMBellerioManager.ActiveDlightingCCP2.High:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_H_HIGH);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.Normal:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_N_NORMAL);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.Low:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_L_LOW);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.Off:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_OFF);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.ON:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_ON);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.ExtraHigh:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_H_PLUS_EXTRAHIGH);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.Auto:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_A_AUTO);
                        break;
                    }
                case VMBellerioManager.ActiveDlightingCCP2.ExtraHigh2:
                    {
                        activeDLightingName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_EXTRAHIGH2);
                        break;
                    }
                // Unknown leaves the name empty, as does any code without a case here, since this
                // switch has no default either.
                case VMBellerioManager.ActiveDlightingCCP2.Unknown:
                    {
                        break;
                    }
            }
            // Matching here is on each state's Value, not on its State as in the imaging range and
            // compression searches. The localized names above must therefore equal the Value text
            // of these states, and index counts misses exactly as in the metering loop.
            foreach (ICapabilityState<string, string> activeDLightingState in this.PhotoActiveDLightingCapability.AvailableStates)
            {
                if (!activeDLightingState.Value.Equals(activeDLightingName))
                {
                    index++;
                }
                else
                {
                    this.PhotoActiveDLightingCapability.SelectedStateIndex = index;
                    break;
                }
            }
            // Cleared so the auto ISO limit search starts counting from the first state.
            index = 0;
            // Movie Active D-Lighting uses the one-based code directly as a position: code 1
            // selects state 0 and code 3 selects state 2. A 0 code is skipped, so the capability
            // keeps its previous selection.
            if (cameraControlStruct.m_nMovieActiveDLighting > 0)
            {
                this.MovieActiveDLightingCapability.SelectedStateIndex = (int)(cameraControlStruct.m_nMovieActiveDLighting - 1);
            }
            // Auto ISO upper limits are matched by enum member name: the code is cast to
            // ISOAutoHiLimitCCP2 and its ToString text is compared with each state's Value. For a
            // number that is not a defined member, Enum.ToString returns the number as digits,
            // which would then have to equal a Value to match. There is no zero guard, so 0 is
            // looked up like any other code.
            VMBellerioManager.ISOAutoHiLimitCCP2 isoAutoMaxSens = (VMBellerioManager.ISOAutoHiLimitCCP2)cameraControlStruct.m_nISOAutoMaxSens;
            maxSensitivityName = isoAutoMaxSens.ToString();
            // Worked count: if the second state's Value equals the name, the first pass raises
            // index to 1 and the second pass assigns 1 as the selection and leaves the loop.
            foreach (ICapabilityState<string, string> maxSensitivityState in this.PhotoMaxAutoSensitivityCapability.AvailableStates)
            {
                if (!maxSensitivityState.Value.Equals(maxSensitivityName))
                {
                    index++;
                }
                else
                {
                    this.PhotoMaxAutoSensitivityCapability.SelectedStateIndex = index;
                    break;
                }
            }
            // The movie limit repeats the same member-name lookup with MovieISOAutoHiLimitCCP2
            // against MovieMaxAutoSensitivityCapability, starting from a cleared index.
            index = 0;
            VMBellerioManager.MovieISOAutoHiLimitCCP2 movieIsoAutoHiLimit = (VMBellerioManager.MovieISOAutoHiLimitCCP2)cameraControlStruct.m_nMovieISOAutoHiLimit;
            movieMaxSensitivityName = movieIsoAutoHiLimit.ToString();
            foreach (ICapabilityState<string, string> movieMaxSensitivityState in this.MovieMaxAutoSensitivityCapability.AvailableStates)
            {
                if (!movieMaxSensitivityState.Value.Equals(movieMaxSensitivityName))
                {
                    index++;
                }
                else
                {
                    this.MovieMaxAutoSensitivityCapability.SelectedStateIndex = index;
                    break;
                }
            }
            // The flash limit repeats the same lookup with FlashISOAutoHighLimitCCP2 against
            // PhotoFlashMaxAutoSensitivityCapability; again there is no zero guard.
            index = 0;
            VMBellerioManager.FlashISOAutoHighLimitCCP2 flashIsoAutoHighLimit = (VMBellerioManager.FlashISOAutoHighLimitCCP2)cameraControlStruct.m_nFlashISOAutoHighLimit;
            flashMaxSensitivityName = flashIsoAutoHighLimit.ToString();
            foreach (ICapabilityState<string, string> flashMaxSensitivityState in this.PhotoFlashMaxAutoSensitivityCapability.AvailableStates)
            {
                if (!flashMaxSensitivityState.Value.Equals(flashMaxSensitivityName))
                {
                    index++;
                }
                else
                {
                    this.PhotoFlashMaxAutoSensitivityCapability.SelectedStateIndex = index;
                    break;
                }
            }
            index = 0;
            // Minimum shutter names are rebuilt from the enum member name into display form. Each
            // "ISO" becomes a space, each underscore a slash, and each "dot" a period. For a
            // member named ISO1_250 the steps give " 1/250", and a name like ISO1dot3 would give "
            // 1.3". The result must equal a state's Value character for character, including the
            // leading space.
            VMBellerioManager.ISOAutoShutterTimeCCP2 isoAutoMinShutter = (VMBellerioManager.ISOAutoShutterTimeCCP2)cameraControlStruct.m_nISOAutoMinShutter;
            minShutterName = isoAutoMinShutter.ToString().Replace("ISO", " ");
            minShutterName = minShutterName.Replace('_', '/').Replace("dot", ".");
            // Same counting search as the ISO limits, but against
            // PhotoLowAutoSensitivityCapability; with no match index is left at the state count
            // and cleared right after.
            foreach (ICapabilityState<string, string> minShutterState in this.PhotoLowAutoSensitivityCapability.AvailableStates)
            {
                if (!minShutterState.Value.Equals(minShutterName))
                {
                    index++;
                }
                else
                {
                    this.PhotoLowAutoSensitivityCapability.SelectedStateIndex = index;
                    break;
                }
            }
            // index is cleared again. The compression and RAW quality blocks each clear it at the
            // end of their guarded bodies, so it is 0 at the focus area search whether or not
            // those blocks ran.
            index = 0;
            // Compression is applied only for a nonzero code. JPEG, TIFF, RAW and RAW+JPEG members
            // map to their localized names, and the *_quality members map to the asterisk variants
            // of the same names.
            if (cameraControlStruct.m_nImageCompression > 0)
            {
                string compressionName = string.Empty;
                VMBellerioManager.CompressionLevelCCP2 compressionLevel = (VMBellerioManager.CompressionLevelCCP2)cameraControlStruct.m_nImageCompression;
                switch (compressionLevel)
                {
                    case VMBellerioManager.CompressionLevelCCP2.Basic:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_JPEGBASIC);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Normal:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_JPEGNORMAL);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Fine:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_JPEGFINE);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Tiff:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_TIFF_RGB);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Raw:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.RawBasic:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW_JPEGBASIC);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.RawNormal:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW_JPEGNORMAL);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.RawFine:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW_JPEGFINE);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Basic_quality:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_JPEGBASIC_ASTERISK);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Normal_quality:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_JPEGNORMAL_ASTERISK);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.Fine_quality:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_JPEGFINE_ASTERISK);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.RawBasic_quality:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW_JPEGBASIC_ASTERISK);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.RawNormal_quality:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW_JPEGNORMAL_ASTERISK);
                            break;
                        }
                    case VMBellerioManager.CompressionLevelCCP2.RawFine_quality:
                        {
                            compressionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_RAW_JPEGFINE_ASTERISK);
                            break;
                        }
                    // Unknown leaves compressionName empty; a code missing from the switch does
                    // the same.
                    case VMBellerioManager.CompressionLevelCCP2.Unknown:
                        {
                            break;
                        }
                }
                // Compression states are matched on State, with index counting misses; the first
                // equal state gives the selection.
                foreach (ICapabilityState<string, string> compressionState in this.CompressionLevelCapability.AvailableStates)
                {
                    if (!compressionState.State.Equals(compressionName))
                    {
                        index++;
                    }
                    else
                    {
                        this.CompressionLevelCapability.SelectedStateIndex = index;
                        break;
                    }
                }
                index = 0;
            }
            // Save mode and color space are one-based codes used as positions: code 1 gives index
            // 0 and code 2 gives index 1. Zero leaves each capability unchanged.
            if (cameraControlStruct.m_nSaveMode > 0)
            {
                this.RecordingTypeCapability.SelectedStateIndex = (int)(cameraControlStruct.m_nSaveMode - 1);
            }
            if (cameraControlStruct.m_nImageColorSpace > 0)
            {
                this.ColorSpaceCapability.SelectedStateIndex = (int)(cameraControlStruct.m_nImageColorSpace - 1);
            }
            // rawSizeIndex starts at -1 and is raised before each test, so at a match it equals
            // that state's position. With no states it stays -1, and with no match it ends at the
            // last position.
            int rawSizeIndex = -1;
            VMBellerioManager.RawImageSizeCCP2 rawImageSize = (VMBellerioManager.RawImageSizeCCP2)cameraControlStruct.m_nRawImageSize;
            // The RAW size name is built from the enum member name: every 'N' becomes a space,
            // each "__" becomes "(" and each remaining '_' becomes ')'. For a member named
            // S__half_ the steps give "S(half)". Because 'N' is replaced everywhere, a name
            // starting with N begins with a space. Only the first character of the result is used
            // below.
            string rawImageSizeName = rawImageSize.ToString().Replace('N', ' ');
            rawImageSizeName = rawImageSizeName.Replace("__", "(").Replace('_', ')');
            foreach (ICapabilityState<string, string> rawSizeState in this.RawImageSizeCapability.AvailableStates)
            {
                rawSizeIndex++;
                // Only the first character of each state's Value is compared with the first
                // character of the built name; FirstOrDefault gives '\0' for an empty string.
                // States are therefore told apart by their leading letter, and the first state
                // sharing it is chosen.
                if (rawSizeState.Value.FirstOrDefault<char>().Equals(rawImageSizeName.FirstOrDefault<char>()))
                {
                    this.RawImageSizeCapability.SelectedStateIndex = rawSizeIndex;
                    break;
                }
            }
            // After the loop, a selection that differs from rawSizeIndex queues the capability and
            // that index in FailedFileLoadCap. This happens when no state matched, leaving
            // rawSizeIndex at the last position or -1. It also happens when reading
            // SelectedStateIndex back gives a number other than the one just assigned. A no-match
            // case is not queued if the selection already sat on the last position.
            if (this.RawImageSizeCapability.SelectedStateIndex != rawSizeIndex)
            {
                this.FailedFileLoadCap.Add(new Tuple<ICapabilityBase, int>(this.RawImageSizeCapability, rawSizeIndex));
            }
            // RAW compression type is applied only for a nonzero code, mapped to localized texts,
            // matched on State with the index counter, and index is cleared at the end.
            if (cameraControlStruct.m_nRawType > 0)
            {
                string rawQualityName = string.Empty;
                VMBellerioManager.RawImageQualityCCP2 rawType = (VMBellerioManager.RawImageQualityCCP2)cameraControlStruct.m_nRawType;
                switch (rawType)
                {
                    case VMBellerioManager.RawImageQualityCCP2.LosslessComp:
                        {
                            rawQualityName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_LOSSLESS_COMPRESSED);
                            break;
                        }
                    case VMBellerioManager.RawImageQualityCCP2.Comp:
                        {
                            rawQualityName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_COMPRESSED);
                            break;
                        }
                    case VMBellerioManager.RawImageQualityCCP2.UnComp:
                        {
                            rawQualityName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_UNCOMPRESSED);
                            break;
                        }
                    case VMBellerioManager.RawImageQualityCCP2.HighEfficiencyQuality:
                        {
                            rawQualityName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_HIGHEFFICIENCY_1);
                            break;
                        }
                    case VMBellerioManager.RawImageQualityCCP2.HiEfficiency:
                        {
                            rawQualityName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_HIGHEFFICIENCY);
                            break;
                        }
                    // Unknown leaves rawQualityName empty, and any code without a case does the
                    // same.
                    case VMBellerioManager.RawImageQualityCCP2.Unknown:
                        {
                            break;
                        }
                }
                foreach (ICapabilityState<string, string> rawQualityState in this.RawImageQualityCapability.AvailableStates)
                {
                    if (!rawQualityState.State.Equals(rawQualityName))
                    {
                        index++;
                    }
                    else
                    {
                        this.RawImageQualityCapability.SelectedStateIndex = index;
                        break;
                    }
                }
                index = 0;
            }
            // RAW bit depth sets CurrentValue rather than an index: code 1 gives 0 and code 2
            // gives 1. Convert.ToUInt32 runs before the subtraction, so the arithmetic is
            // unsigned; the > 0 guard keeps the result from going below zero.
            if (cameraControlStruct.m_nRawBit > 0)
            {
                this.RecordingBitCapability.CurrentValue = Convert.ToUInt32(cameraControlStruct.m_nRawBit) - 1;
            }
            // RAW-to-PC transfer has no guard: Convert.ToBoolean gives false for 0 and true for
            // any other number.
            this.RawPCTransferCapability.CurrentState = Convert.ToBoolean(cameraControlStruct.m_bRawJpegTransferStatus);
            // Movie file type is one-based: code 1 selects position 0, and 0 is skipped.
            if (cameraControlStruct.m_nMovieFileType > 0)
            {
                this.MovieFileTypeCapability.SelectedStateIndex = (int)(cameraControlStruct.m_nMovieFileType - 1);
            }
            // Movie image quality is taken as a zero-based position as it stands, with no guard
            // and no offset, unlike the neighbouring one-based fields.
            this.MovieImageQualityCapability.SelectedStateIndex = (int)cameraControlStruct.m_nMovieImageQuality;
            ICapabilityState<string, string> screenSizeState = null;
            string screenSizeName = string.Empty;
            // The movie size code is first cast to MovieScreenSizeCCP2, then its member name is
            // parsed into the MovieScreenSize enum, so the two enums are linked by identical
            // member names, not by number. Enum.Parse throws ArgumentException when the name is
            // not a MovieScreenSize member. A code with no MovieScreenSizeCCP2 member yields
            // digits, which Enum.Parse reads as a number.
            Type screenSizeType = typeof(MovieScreenSize);
            MovieScreenSizeCCP2 movieScreenSizeCCP = (MovieScreenSizeCCP2)cameraControlStruct.m_nMovieScreenSize;
            MovieScreenSize movieScreenSize = (MovieScreenSize)((int)Enum.Parse(screenSizeType, movieScreenSizeCCP.ToString()));
            // Each MovieScreenSize member maps to a localized resolution and frame-rate text; the
            // ToString call on each returned string gives back the same text. Members without a
            // case leave screenSizeName empty.
            switch (movieScreenSize)
            {
                case MovieScreenSize.QFHD_30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_30P).ToString();
                        break;
                    }
                case MovieScreenSize.QFHD_25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_25P).ToString();
                        break;
                    }
                case MovieScreenSize.QFHD_24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_24P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_60P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_50P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_30P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_25P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_24P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_820p_60p:
                    {
                        // The two 820p sizes use fixed literals, so their states must carry
                        // exactly "820p 60P" or "820p 50P" as State.
                        screenSizeName = "820p 60P";
                        break;
                    }
                case MovieScreenSize.Size_820p_50p:
                    {
                        screenSizeName = "820p 50P";
                        break;
                    }
                case MovieScreenSize.FullHD_60p_Crop:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_60P_CROP).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_50p_Crop:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_50P_CROP).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_30p_Crop:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_30P_CROP).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_25p_Crop:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_25P_CROP).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_24p_Crop:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_24P_CROP).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_30p_x4_Slow:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_30P_X4_SLOW).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_25p_x4_Slow:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_25P_X4_SLOW).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_24p_x5_Slow:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_24P_X5_SLOW).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_120p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_120P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_100p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_100P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_720p_60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1280X720_60P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_720p_50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1280X720_50P).ToString();
                        break;
                    }
                case MovieScreenSize.QFHD_60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_60P).ToString();
                        break;
                    }
                case MovieScreenSize.QFHD_50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_50P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_8256x4644x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_8256X4644_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_8256x4644x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_8256X4644_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_8256x4644x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_8256X4644_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_8256x4644x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_8256X4644_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_8256x4644x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_8256X4644_24p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x120p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_120p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x100p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_100p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4128x2322x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4128X2322_24p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5392x3032x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5392X3032_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5392x3032x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5392X3032_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5392x3032x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5392X3032_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5392x3032x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5392X3032_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5392x3032x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5392X3032_24p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_7680x4320x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_7680X4320_30P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_7680x4320x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_7680X4320_25P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_7680x4320x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_7680X4320_24P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3840x2160x120p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_120P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3840x2160x100p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3840X2160_100P).ToString();
                        break;
                    }
                case MovieScreenSize.Size_6048x3402x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_6048X3402_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_6048x3402x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_6048X3402_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_6048x3402x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_6048X3402_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_6048x3402x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_6048X3402_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_6048x3402x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_6048X3402_24p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4030x2268x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4030X2268_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4030x2268x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4030X2268_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4030x2268x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4030X2268_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4030x2268x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4030X2268_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_4030x2268x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_4030X2268_24p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x120p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_120p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x100p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_100p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_3984x2240x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_3984X2240_24p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5376x3024x60p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5376X3024_60p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5376x3024x50p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5376X3024_50p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5376x3024x30p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5376X3024_30p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5376x3024x25p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5376X3024_25p).ToString();
                        break;
                    }
                case MovieScreenSize.Size_5376x3024x24p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_5376X3024_24p).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_240p:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_240P).ToString();
                        break;
                    }
                case MovieScreenSize.FullHD_200:
                    {
                        screenSizeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIDEOSETTINGVC_MOVIEQUALITY_1920X1080_200P).ToString();
                        break;
                    }
            }
            // The first state whose State equals the name is taken. With no match FirstOrDefault
            // gives null, and that null is what goes to IndexOf on the next line, whose result
            // becomes the selection.
            screenSizeState = this.MovieScreenSizeCapability.AvailableStates?.Where<ICapabilityState<string, string>>((ICapabilityState<string, string> x) => x.State.Equals(screenSizeName))?.FirstOrDefault();
            this.MovieScreenSizeCapability.SelectedStateIndex = this.MovieScreenSizeCapability.AvailableStates.IndexOf(screenSizeState);
            // The movie imaging range mirrors the photo one with the movie crop code. It runs only
            // in movie mode and only for a nonzero code.
            if (cameraControlStruct.m_nMovieHispeedCrop > 0 && this.IsMovieMode)
            {
                VMBellerioManager.CCDDataModeCCP2 movieHispeedCrop = (VMBellerioManager.CCDDataModeCCP2)cameraControlStruct.m_nMovieHispeedCrop;
                string movieImagingRangeName = string.Empty;
                switch (movieHispeedCrop)
                {
                    case VMBellerioManager.CCDDataModeCCP2.Full:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_FULL);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.CropFast:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_HIGHSPEED);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.AutoDX:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_AUTODX);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.FXFormat:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_FX);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.DX:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_DX);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop5_4:
                        {
                            movieImagingRangeName = "5:4";
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop1_2X:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_12X);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop1_3X:
                        {
                            movieImagingRangeName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_13X);
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop1_1:
                        {
                            movieImagingRangeName = "1:1";
                            break;
                        }
                    case VMBellerioManager.CCDDataModeCCP2.Crop16_9:
                        {
                            movieImagingRangeName = "16:9";
                            break;
                        }
                }
                // As in the photo range, the first state with matching State text is located
                // through IndexOf; with no match the movie range selection stays as it was.
                foreach (ICapabilityState<string, string> movieRangeState in this.MovieImagingRangeCapability.AvailableStates)
                {
                    if (!movieRangeState.State.Equals(movieImagingRangeName))
                    {
                        continue;
                    }
                    this.MovieImagingRangeCapability.SelectedStateIndex = this.MovieImagingRangeCapability.AvailableStates.IndexOf(movieRangeState);
                    break;
                }
            }
            // Focus mode and focus area capabilities are told their state changed before their
            // AvailableStates are read below. The same two calls are repeated after the 100 ms
            // pause.
            this.PhotoFocusModeCapability.OnCapabilityStateChange();
            this.PhotoFocusAreaModeCapability.OnCapabilityStateChange();
            // Live view AF codes get the same shift as metering: codes below 4 drop by one and
            // codes of 4 or more are kept. Worked: 1→0, 3→2, 4→4. The shifted value is written
            // back into the record before any comparison.
            if (cameraControlStruct.m_nAFModeAtLiveView > 0)
            {
                if (cameraControlStruct.m_nAFModeAtLiveView < 4)
                {
                    cameraControlStruct.m_nAFModeAtLiveView -= 1;
                }
                // focusModeIndex tracks the current position: it starts at -1 and is raised at the
                // top of each pass, so inside the loop it equals the state's position.
                int focusModeIndex = -1;
                foreach (ICapabilityState<string, string> focusModeState in this.PhotoFocusModeCapability.AvailableStates)
                {
                    focusModeIndex++;
                    // Each state's Value has the form number###name: part 0 is parsed as the
                    // numeric code, giving 0 when it is not a number, and part 1 is the mode name.
                    // Example: "2###AF-S" gives 2 and "AF-S". With StringSplitOptions.None, a
                    // Value without ### yields a single part, while the 'D' branch below reads
                    // part 1.
                    string[] focusModeParts = focusModeState.Value.Split(new string[1] { "###" }, StringSplitOptions.None);
                    int focusModeValue = 0;
                    int.TryParse(focusModeParts[0], out focusModeValue);
                    // The camera name is looked up on every pass with the same model and type, and
                    // only its first letter is used, as a test for 'D'.
                    char cameraInitial = this.GetCameraName((short)cameraControlStruct.m_nCameraModel, (short)cameraControlStruct.m_nCameraType).FirstOrDefault<char>();
                    // For a camera whose name begins with 'D' while GetLiveViewStatus returns 0,
                    // the viewfinder AF mode m_nAFMode is matched by name instead of the live view
                    // code. Every other case compares the shifted live view code with the number
                    // in part 0.
                    if (cameraInitial.Equals('D') && (int)this.bellerioManager.GetLiveViewStatus() == 0)
                    {
                        AFMode afMode = (AFMode)cameraControlStruct.m_nAFMode;
                        string afModeName = afMode.ToString();
                        // A part 1 other than "MF" is compared after turning '-' into '_', so
                        // "AF-S" equals an AFMode member named AF_S. Otherwise the else-if
                        // compares part 1 unchanged.
                        if (!focusModeParts[1].Equals("MF") && afModeName.Equals(focusModeParts[1].Replace('-', '_')))
                        {
                            this.PhotoFocusModeCapability.SetIndex(focusModeIndex, CapabilityChangedSource.CameraOrSDK);
                        }
                        else if (afModeName.Equals(focusModeParts[1]))
                        {
                            this.PhotoFocusModeCapability.SetIndex(focusModeIndex, CapabilityChangedSource.CameraOrSDK);
                        }
                    }
                    else if (cameraControlStruct.m_nAFModeAtLiveView == focusModeValue)
                    {
                        // No pass breaks out of this loop. SetIndex runs for every matching state
                        // with CameraOrSDK as the source, so when several states match, the last
                        // one is applied last.
                        this.PhotoFocusModeCapability.SetIndex(focusModeIndex, CapabilityChangedSource.CameraOrSDK);
                    }
                }
            }
            // Movie focus mode runs only in movie mode for a nonzero code, with the same below-4
            // shift written back into the record.
            if (this.IsMovieMode && cameraControlStruct.m_nMovieFocusMode > 0)
            {
                if (cameraControlStruct.m_nMovieFocusMode < 4)
                {
                    cameraControlStruct.m_nMovieFocusMode -= 1;
                }
                int movieFocusModeIndex = -1;
                foreach (ICapabilityState<string, string> movieFocusModeState in this.MovieFocusModeCapability.AvailableStates)
                {
                    movieFocusModeIndex++;
                    int movieFocusModeValue = 0;
                    // Only the number before ### is compared, and a non-numeric part gives 0. As
                    // in the photo loop there is no break, so each matching state gets SetIndex in
                    // turn.
                    int.TryParse(movieFocusModeState.Value.Split(new string[] { "###" }, StringSplitOptions.None)[0], out movieFocusModeValue);
                    if (cameraControlStruct.m_nMovieFocusMode == movieFocusModeValue)
                    {
                        this.MovieFocusModeCapability.SetIndex(movieFocusModeIndex, CapabilityChangedSource.CameraOrSDK);
                    }
                }
            }
            // Blocks the calling thread for 100 ms before the focus capabilities are refreshed a
            // second time and the focus area is read.
            Thread.Sleep(100);
            string focusAreaModeName = string.Empty;
            this.PhotoFocusModeCapability.OnCapabilityStateChange();
            this.PhotoFocusAreaModeCapability.OnCapabilityStateChange();
            // The focus area source uses the same two tests as the AF mode but with the live view
            // test inverted. A 'D' camera with a nonzero GetLiveViewStatus reads
            // m_nStillFocusAreaMode, and every other case reads m_nFocusAreaMode. Both codes are
            // named through FocusAreaModeCCP2.
            char modelInitial = this.GetCameraName((short)cameraControlStruct.m_nCameraModel, (short)cameraControlStruct.m_nCameraType).FirstOrDefault<char>();
            if (modelInitial.Equals('D') && (int)this.bellerioManager.GetLiveViewStatus() != 0)
            {
                VMBellerioManager.FocusAreaModeCCP2 stillFocusAreaMode = (VMBellerioManager.FocusAreaModeCCP2)cameraControlStruct.m_nStillFocusAreaMode;
                focusAreaModeName = stillFocusAreaMode.ToString();
            }
            else
            {
                VMBellerioManager.FocusAreaModeCCP2 focusAreaModeCCP = (VMBellerioManager.FocusAreaModeCCP2)cameraControlStruct.m_nFocusAreaMode;
                focusAreaModeName = focusAreaModeCCP.ToString();
            }
            // Each state's Value holds a number. It is parsed (0 if not numeric), cast to
            // FocusAreaMode, and that member name is compared with the FocusAreaModeCCP2 name, so
            // the two enums meet by member name. index counts misses and is 0 here because each
            // earlier user cleared it.
            foreach (ICapabilityState<Geometry, string> focusAreaState in this.PhotoFocusAreaModeCapability.AvailableStates)
            {
                int focusAreaValue = 0;
                FocusAreaMode focusAreaMode = (FocusAreaMode)(int.TryParse(focusAreaState.Value, out focusAreaValue) ? focusAreaValue : 0);
                if (!focusAreaMode.ToString().Equals(focusAreaModeName))
                {
                    index++;
                }
                else
                {
                    this.PhotoFocusAreaModeCapability.SelectedStateIndex = index;
                    break;
                }
            }
            index = 0;
            // Movie AF area uses the same two-enum name match, MovieAFAreaModeCCP2 against
            // MovieAfAreaMode, only in movie mode and only for a nonzero code. index is cleared
            // inside the block after use.
            if (this.IsMovieMode && cameraControlStruct.m_nMovieAfAreaMode > 0)
            {
                VMBellerioManager.MovieAFAreaModeCCP2 movieAfAreaModeCCP = (VMBellerioManager.MovieAFAreaModeCCP2)cameraControlStruct.m_nMovieAfAreaMode;
                string movieAfAreaModeName = movieAfAreaModeCCP.ToString();
                foreach (ICapabilityState<Geometry, string> movieFocusAreaState in this.MovieFocusAreaModeCapability.AvailableStates)
                {
                    int movieAfAreaValue = 0;
                    MovieAfAreaMode movieAfAreaMode = (MovieAfAreaMode)(int.TryParse(movieFocusAreaState.Value, out movieAfAreaValue) ? movieAfAreaValue : 0);
                    if (!movieAfAreaMode.ToString().Equals(movieAfAreaModeName))
                    {
                        index++;
                    }
                    else
                    {
                        this.MovieFocusAreaModeCapability.SelectedStateIndex = index;
                        break;
                    }
                }
                index = 0;
            }
            // These fields are read only when the record's m_wVersion is above 32; lower versions
            // leave these capabilities unchanged. Each is a one-based code turned into a position
            // (1→0), and 0 is skipped.
            if (cameraControlStruct.m_wVersion > 32)
            {
                if (cameraControlStruct.m_nMovieH265ToneMode > 0)
                {
                    this.MovieH265ToneModeCapability.SelectedStateIndex = cameraControlStruct.m_nMovieH265ToneMode - 1;
                }
                if (cameraControlStruct.m_nMovieProResToneMode > 0)
                {
                    this.MovieProResToneModeCapability.SelectedStateIndex = cameraControlStruct.m_nMovieProResToneMode - 1;
                }
                if (cameraControlStruct.m_nMovieProResRawHq12bitToneMode > 0)
                {
                    this.MovieProResRawHq12BitToneModeCapability.SelectedStateIndex = cameraControlStruct.m_nMovieProResRawHq12bitToneMode - 1;
                }
                if (cameraControlStruct.m_nMovieNRaw12bitToneMode > 0)
                {
                    this.MovieNRaw12bitToneModeCapability.SelectedStateIndex = cameraControlStruct.m_nMovieNRaw12bitToneMode - 1;
                }
                if (cameraControlStruct.m_nAFSubjectDetection > 0)
                {
                    this.PhotoFocusAreaSubjectCapability.SelectedStateIndex = cameraControlStruct.m_nAFSubjectDetection - 1;
                }
                // Movie subject detection additionally needs movie mode, like the other movie-only
                // settings.
                if (this.IsMovieMode && cameraControlStruct.m_nMovieAFSubjectDetection > 0)
                {
                    this.MovieFocusAreaSubjectCapability.SelectedStateIndex = cameraControlStruct.m_nMovieAFSubjectDetection - 1;
                }
            }
            // A version above 34 enables a further group: tone mode, skin softening, portrait
            // impression balance and HLG Picture Control. A record at version 35 or later has also
            // passed the version 32 block above.
            if (cameraControlStruct.m_wVersion > 34)
            {
                if (cameraControlStruct.m_nToneMode > 0)
                {
                    // Tone mode sets CurrentValue as an unsigned zero-based number: code 1 gives 0
                    // and code 2 gives 1.
                    this.PhotoToneModeCapability.CurrentValue = Convert.ToUInt32(cameraControlStruct.m_nToneMode) - 1;
                }
                if (cameraControlStruct.m_nSkinSoftening > 0)
                {
                    string skinSofteningName;
                    // Photo skin softening adds one to the code before casting, while the movie
                    // field below is cast unchanged. The same raw number therefore names different
                    // SkinSofteningCCP2 members in the two places: photo code 1 is read as member
                    // value 2, movie code 1 as member value 1. The default case clears the name
                    // for any code not listed.
                    VMBellerioManager.SkinSofteningCCP2 skinSoftening = (VMBellerioManager.SkinSofteningCCP2)(cameraControlStruct.m_nSkinSoftening + 1);
                    switch (skinSoftening)
                    {
                        case VMBellerioManager.SkinSofteningCCP2.Enhanced:
                            {
                                skinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_HIGH);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Normal:
                            {
                                skinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_NORMAL);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Moderate:
                            {
                                skinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_LOW);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Off:
                            {
                                skinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_OFF);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Unknown:
                        default:
                            {
                                skinSofteningName = string.Empty;
                                break;
                            }
                    }
                    // Matching is on Value; the first equal state is located through IndexOf, and
                    // the loop stops there.
                    foreach (ICapabilityState<string, string> skinSofteningState in this.PhotoSkinSofteningCapability.AvailableStates)
                    {
                        if (!skinSofteningState.Value.Equals(skinSofteningName))
                        {
                            continue;
                        }
                        this.PhotoSkinSofteningCapability.SelectedStateIndex = this.PhotoSkinSofteningCapability.AvailableStates.IndexOf(skinSofteningState);
                        break;
                    }
                }
                if (this.IsMovieMode && cameraControlStruct.m_nMovieSkinSoftening > 0)
                {
                    string movieSkinSofteningName;
                    // Movie skin softening is cast without an offset and also handles SamePhoto,
                    // which maps to the same-as-photo text.
                    VMBellerioManager.SkinSofteningCCP2 movieSkinSoftening = (VMBellerioManager.SkinSofteningCCP2)cameraControlStruct.m_nMovieSkinSoftening;
                    switch (movieSkinSoftening)
                    {
                        case VMBellerioManager.SkinSofteningCCP2.Enhanced:
                            {
                                movieSkinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_HIGH);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Normal:
                            {
                                movieSkinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_NORMAL);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Moderate:
                            {
                                movieSkinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_LOW);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Off:
                            {
                                movieSkinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_OFF);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.SamePhoto:
                            {
                                movieSkinSofteningName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_SKINSOFTEINGVC_SAMEASPHOTO);
                                break;
                            }
                        case VMBellerioManager.SkinSofteningCCP2.Unknown:
                        default:
                            {
                                movieSkinSofteningName = string.Empty;
                                break;
                            }
                    }
                    foreach (ICapabilityState<string, string> movieSkinSofteningState in this.MovieSkinSofteningCapability.AvailableStates)
                    {
                        if (!movieSkinSofteningState.Value.Equals(movieSkinSofteningName))
                        {
                            continue;
                        }
                        this.MovieSkinSofteningCapability.SelectedStateIndex = this.MovieSkinSofteningCapability.AvailableStates.IndexOf(movieSkinSofteningState);
                        break;
                    }
                }
                if (cameraControlStruct.m_nPortraitImpressionBalance > 0)
                {
                    // The balance code is reduced modulo 4 to get the position: 1→1, 2→2, 3→3,
                    // 4→0, 5→1. Any nonzero code therefore lands in positions 0 to 3.
                    this.PhotoPortraitImpressionBalanceCapability.SelectedStateIndex = cameraControlStruct.m_nPortraitImpressionBalance % 4;
                }
                if (this.IsMovieMode && cameraControlStruct.m_nMoviePortraitImpressionBalance > 0)
                {
                    this.MoviePortraitImpressionBalanceCapability.SelectedStateIndex = cameraControlStruct.m_nMoviePortraitImpressionBalance % 4;
                }
                // After the selection, the current state's Mode picks which of three hue and
                // brightness slots to load: Mode 1 reads element 0, Mode 2 element 1, Mode 3
                // element 2. Any other Mode, or a CurrentState that is not a
                // PortraitImpressionBalanceState, leaves Hue and Brightness as they were.
                PortraitImpressionBalanceState photoBalanceState = this.PhotoPortraitImpressionBalanceCapability.CurrentState as PortraitImpressionBalanceState;
                if (photoBalanceState != null)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if ((long)photoBalanceState.Mode != (long)(i + 1))
                        {
                            continue;
                        }
                        this.PhotoPortraitImpression.Hue = cameraControlStruct.m_nPIBalanceHue[i];
                        this.PhotoPortraitImpression.Brightness = cameraControlStruct.m_nPIBalanceBright[i];
                    }
                }
                // Movie balance values are loaded the same way from the movie arrays. This step is
                // not gated by IsMovieMode, only by the type and Mode of the movie capability's
                // current state.
                PortraitImpressionBalanceState movieBalanceState = this.MoviePortraitImpressionBalanceCapability.CurrentState as PortraitImpressionBalanceState;
                if (movieBalanceState != null)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if ((long)movieBalanceState.Mode != (long)(j + 1))
                        {
                            continue;
                        }
                        this.MoviePortraitImpression.Hue = cameraControlStruct.m_nMoviePIBalanceHue[j];
                        this.MoviePortraitImpression.Brightness = cameraControlStruct.m_nMoviePIBalanceBright[j];
                    }
                }
                // HLG Picture Control is a one-based code used as a position, skipped for 0.
                if (cameraControlStruct.m_nPictureControlHLG > 0)
                {
                    this.PictureControlHLGCapability.SelectedStateIndex = cameraControlStruct.m_nPictureControlHLG - 1;
                }
            }
            // Photo vibration reduction, like photo skin softening, adds one before casting to
            // VibrationReductionCCP2; the movie field below is cast unchanged. Codes with no case
            // fall to default and clear the name.
            if (cameraControlStruct.m_nVibrationReduction > 0)
            {
                string vibrationReductionName;
                VMBellerioManager.VibrationReductionCCP2 vibrationReduction = (VMBellerioManager.VibrationReductionCCP2)(cameraControlStruct.m_nVibrationReduction + 1);
                switch (vibrationReduction)
                {
                    case VMBellerioManager.VibrationReductionCCP2.Off:
                        {
                            vibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_OFF);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.Normal:
                        {
                            vibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_ONNORMAL);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.Sports:
                        {
                            vibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_SPTSPORTS);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.Unknown:
                    default:
                        {
                            vibrationReductionName = string.Empty;
                            break;
                        }
                }
                // Matching is on Value, and the first equal state is located through IndexOf.
                foreach (ICapabilityState<string, string> vibrationReductionState in this.PhotoVibrationReductionCapability.AvailableStates)
                {
                    if (!vibrationReductionState.Value.Equals(vibrationReductionName))
                    {
                        continue;
                    }
                    this.PhotoVibrationReductionCapability.SelectedStateIndex = this.PhotoVibrationReductionCapability.AvailableStates.IndexOf(vibrationReductionState);
                    break;
                }
            }
            // Movie vibration reduction runs only in movie mode. Its switch also handles
            // SamePhoto, which maps to its own localized text.
            if (this.IsMovieMode && cameraControlStruct.m_nMovieVibrationReduction > 0)
            {
                string movieVibrationReductionName;
                VMBellerioManager.VibrationReductionCCP2 movieVibrationReduction = (VMBellerioManager.VibrationReductionCCP2)cameraControlStruct.m_nMovieVibrationReduction;
                switch (movieVibrationReduction)
                {
                    case VMBellerioManager.VibrationReductionCCP2.Off:
                        {
                            movieVibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_OFF);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.Normal:
                        {
                            movieVibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_ONNORMAL);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.Sports:
                        {
                            movieVibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_SPTSPORTS);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.SamePhoto:
                        {
                            movieVibrationReductionName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_SPT);
                            break;
                        }
                    case VMBellerioManager.VibrationReductionCCP2.Unknown:
                    default:
                        {
                            movieVibrationReductionName = string.Empty;
                            break;
                        }
                }
                foreach (ICapabilityState<string, string> movieVibrationReductionState in this.MovieVibrationReductionCapability.AvailableStates)
                {
                    if (!movieVibrationReductionState.Value.Equals(movieVibrationReductionName))
                    {
                        continue;
                    }
                    this.MovieVibrationReductionCapability.SelectedStateIndex = this.MovieVibrationReductionCapability.AvailableStates.IndexOf(movieVibrationReductionState);
                    break;
                }
            }
            // Picture Control codes map to localized names for the built-in controls and the
            // numbered creative ones. Codes without a case leave the name empty, as the switch has
            // no default.
            if (cameraControlStruct.m_nPictureControl > 0)
            {
                string pictureControlName = string.Empty;
                VMBellerioManager.PictureControlCCP2 pictureControl = (VMBellerioManager.PictureControlCCP2)cameraControlStruct.m_nPictureControl;
                switch (pictureControl)
                {
                    case VMBellerioManager.PictureControlCCP2.Standard:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_SD_STANDARD);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Neutral:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_NL_NEUTRAL);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Vivid:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_VI_VIVID);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Monochrome:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_MC_MONOCHROME);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Portrait:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_PT_PORTRAIT);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Landscape:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_LS_LANDSCAPE);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Flat:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_FL_FLAT);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Auto:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_A_AUTO);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Flat_Monochrome:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_FM_MONOCHROME);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Deep_Tone_Monochrome:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_DM_MONOCHROME);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Rich_Tone_Portrait:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_RP_PORTRAIT);
                            break;
                        }
                    // SameAsPhoto has a case in the photo switch as well, mapped to the same text
                    // the movie branch uses for code 100.
                    case VMBellerioManager.PictureControlCCP2.SameAsPhoto:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_00_SAMEASPHOTO);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Dream:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_01_DREAM);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Morning:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_02_Morning);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Pop:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_03_POP);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Sunday:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_04_SUNDAY);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Somber:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_05_SOMBER);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Dramatic:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_06_DRAMATIC);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Silence:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_07_SILENCE);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Breached:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_08_BREACHED);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Melancholic:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_09_MELANCHOLIC);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Pure:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_10_PURE);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Denim:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_11_DENIM);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Toy:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_12_TOY);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Sepia:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_13_SEPIA);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Blue:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_14_BLUE);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Red:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_15_RED);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Pink:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_16_PINK);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Charcoal:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_17_CHARCOAL);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Graphite:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_18_GRAPHITE);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Binary:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_19_BINARY);
                            break;
                        }
                    case VMBellerioManager.PictureControlCCP2.Carbon:
                        {
                            pictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_20_CARBON);
                            break;
                        }
                }
                // Picture Control states are matched on State, and the first equal one is located
                // through IndexOf.
                foreach (ICapabilityState<string, string> pictureControlState in this.PhotoPictureControlCapability.AvailableStates)
                {
                    if (!pictureControlState.State.Equals(pictureControlName))
                    {
                        continue;
                    }
                    this.PhotoPictureControlCapability.SelectedStateIndex = this.PhotoPictureControlCapability.AvailableStates.IndexOf(pictureControlState);
                    break;
                }
            }
            if (this.IsMovieMode && cameraControlStruct.m_nMoviePictureControl > 0)
            {
                // In movie mode a movie Picture Control code of 100 is handled apart: instead of
                // the switch, the state whose State equals the localized same-as-photo text is
                // selected. Other nonzero codes use the same mapping as the photo control.
                if (cameraControlStruct.m_nMoviePictureControl != 100)
                {
                    string moviePictureControlName = string.Empty;
                    VMBellerioManager.PictureControlCCP2 moviePictureControl = (VMBellerioManager.PictureControlCCP2)cameraControlStruct.m_nMoviePictureControl;
                    switch (moviePictureControl)
                    {
                        case VMBellerioManager.PictureControlCCP2.Standard:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_SD_STANDARD);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Neutral:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_NL_NEUTRAL);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Vivid:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_VI_VIVID);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Monochrome:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_MC_MONOCHROME);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Portrait:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_PT_PORTRAIT);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Landscape:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_LS_LANDSCAPE);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Flat:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_FL_FLAT);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Auto:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_A_AUTO);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Flat_Monochrome:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_FM_MONOCHROME);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Deep_Tone_Monochrome:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_DM_MONOCHROME);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Rich_Tone_Portrait:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_RP_PORTRAIT);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.SameAsPhoto:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_00_SAMEASPHOTO);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Dream:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_01_DREAM);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Morning:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_02_Morning);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Pop:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_03_POP);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Sunday:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_04_SUNDAY);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Somber:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_05_SOMBER);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Dramatic:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_06_DRAMATIC);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Silence:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_07_SILENCE);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Breached:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_08_BREACHED);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Melancholic:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_09_MELANCHOLIC);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Pure:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_10_PURE);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Denim:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_11_DENIM);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Toy:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_12_TOY);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Sepia:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_13_SEPIA);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Blue:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_14_BLUE);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Red:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_15_RED);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Pink:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_16_PINK);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Charcoal:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_17_CHARCOAL);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Graphite:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_18_GRAPHITE);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Binary:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_19_BINARY);
                                break;
                            }
                        case VMBellerioManager.PictureControlCCP2.Carbon:
                            {
                                moviePictureControlName = this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_20_CARBON);
                                break;
                            }
                    }
                    // As for photo, the movie control is matched on State and the first equal
                    // state is located through IndexOf.
                    foreach (ICapabilityState<string, string> moviePictureControlState in this.MoviePictureControlCapability.AvailableStates)
                    {
                        if (!moviePictureControlState.State.Equals(moviePictureControlName))
                        {
                            continue;
                        }
                        this.MoviePictureControlCapability.SelectedStateIndex = this.MoviePictureControlCapability.AvailableStates.IndexOf(moviePictureControlState);
                        break;
                    }
                }
                else
                {
                    // This loop has no break, so each state carrying the same-as-photo text is
                    // selected in turn and the last one stays. The localized text is fetched again
                    // on each pass.
                    foreach (ICapabilityState<string, string> sameAsPhotoState in this.MoviePictureControlCapability.AvailableStates)
                    {
                        if (!sameAsPhotoState.State.Equals(this.bellerioManager.getLocalizedString(IDS_ENUM.IDS_PICTURECONTROLVC_00_SAMEASPHOTO)))
                        {
                            continue;
                        }
                        this.MoviePictureControlCapability.SelectedStateIndex = this.MoviePictureControlCapability.AvailableStates.IndexOf(sameAsPhotoState);
                    }
                }
            }
            // Silent mode depends on two fields. With m_nLiveViewPhotoShootingMode at 0, a nonzero
            // m_nSilentMode is one-based: 1 gives false, and 2 or more gives true. With a nonzero
            // shooting mode, silent is true only for shooting mode 2. When both are 0 the
            // capability is not touched.
            if (cameraControlStruct.m_nLiveViewPhotoShootingMode == 0 && cameraControlStruct.m_nSilentMode > 0)
            {
                this.SilentModeCapability.CurrentState = Convert.ToBoolean((int)cameraControlStruct.m_nSilentMode - 1);
            }
            else if (cameraControlStruct.m_nLiveViewPhotoShootingMode > 0)
            {
                this.SilentModeCapability.CurrentState = cameraControlStruct.m_nLiveViewPhotoShootingMode == 2;
            }
            // Electronic VR uses the code minus one as a boolean: 1 is off and 2 is on; 0 is
            // skipped.
            if (cameraControlStruct.m_nElectronicVR > 0)
            {
                this.ElectronicVRCapability.CurrentState = Convert.ToBoolean((int)cameraControlStruct.m_nElectronicVR - 1);
            }
            // Microphone sensitivity becomes a zero-based CurrentValue: code 1 gives 0 and code 2
            // gives 1.
            if (cameraControlStruct.m_nMovieRecMicrophone > 0)
            {
                this.MicroPhoneSensitivityCapability.CurrentValue = Convert.ToUInt32(cameraControlStruct.m_nMovieRecMicrophone - 1);
            }
            // Manual microphone level has no guard: the code minus one is used as the position, so
            // code 1 selects 0 and code 0 gives -1.
            this.ManualMicroPhoneCapability.SelectedStateIndex = (int)cameraControlStruct.m_nMovieRecMicrophoneValue - 1;
            if (cameraControlStruct.m_nMovieAttenuator > 0)
            {
                // Attenuator is one-based: code 1 selects position 0.
                this.AttenuatorCapability.SelectedStateIndex = (int)(cameraControlStruct.m_nMovieAttenuator - 1);
            }
            if (cameraControlStruct.m_nMovieRecordingZone > 0)
            {
                // Recording band becomes a zero-based CurrentValue, skipped for 0.
                this.RecordingBandCapability.CurrentValue = Convert.ToUInt32(cameraControlStruct.m_nMovieRecordingZone - 1);
            }
            if (cameraControlStruct.m_nMovieWindNoiseReduction > 0)
            {
                // Wind noise reduction uses the code minus one as a boolean: 1 is off and 2 is on.
                this.WindNoiseReductionCapability.CurrentState = Convert.ToBoolean(cameraControlStruct.m_nMovieWindNoiseReduction - 1);
            }
            // Blocks the calling thread for one second before the JPEG size capabilities are
            // refreshed and searched.
            Thread.Sleep(1000);
            // sizeIndex follows the same pattern as rawSizeIndex: it starts at -1 and is raised
            // before each test, so at a match it equals the state's position.
            int sizeIndex = -1;
            // JPEG sizes use the same name rewriting as the RAW size: 'N' to space, "__" to "(",
            // and '_' to ')'. Here the whole Value must match, not only its first character, and
            // no failure entry is queued when nothing matches.
            string jpgImageSizeName = ((VMBellerioManager.ImageSizeCCP2)cameraControlStruct.m_nImageSize).ToString().Replace('N', ' ');
            jpgImageSizeName = jpgImageSizeName.Replace("__", "(").Replace('_', ')');
            // The capability is refreshed before its AvailableStates are walked.
            this.JpgImageSizeCapability.OnCapabilityStateChange();
            foreach (ICapabilityState<string, string> jpgSizeState in this.JpgImageSizeCapability.AvailableStates)
            {
                sizeIndex++;
                if (!jpgSizeState.Value.Equals(jpgImageSizeName))
                {
                    continue;
                }
                this.JpgImageSizeCapability.SelectedStateIndex = sizeIndex;
                break;
            }
            // The slot two size repeats the JPEG lookup with its own code and capability, after
            // sizeIndex goes back to -1.
            sizeIndex = -1;
            string slotTwoSizeName = ((VMBellerioManager.ImageSizeCCP2)cameraControlStruct.m_nSlot2JpegImageSize).ToString().Replace('N', ' ');
            slotTwoSizeName = slotTwoSizeName.Replace("__", "(").Replace('_', ')');
            this.JpgSlotTwoSizeCapability.OnCapabilityStateChange();
            foreach (ICapabilityState<string, string> slotTwoSizeState in this.JpgSlotTwoSizeCapability.AvailableStates)
            {
                sizeIndex++;
                if (!slotTwoSizeState.Value.Equals(slotTwoSizeName))
                {
                    continue;
                }
                this.JpgSlotTwoSizeCapability.SelectedStateIndex = sizeIndex;
                // return ends the method at the first match; since this is the last step, it has
                // the same effect as break.
                return;
            }
        }
    }
}
