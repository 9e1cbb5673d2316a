/*
 * Restores a saved camera settings snapshot from a byte buffer into the manager's photo or movie
 * capabilities, and persists the power zoom presets it contains. SetCameraDataFullSupport walks
 * the buffer as a sequence of little-endian 16-bit words, starting at the offset passed in by
 * reference and advancing it as it goes, so the caller gets back the end offset of what was
 * consumed. Most words go straight to a capability chosen by the live view selector. Bracketing,
 * pixel setting and focus area values are first held in locals and handed on in groups once all
 * their words are read. Power zoom rows are parsed last, then passed to UpdatePowerZoomSetting,
 * which updates the current preset and the JSON list kept in the application settings.
 */
using Microsoft.Win32;
using NXTether.Model;
using NXTether.Properties;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace NXTether.ViewModel
{
    /// <summary>
    /// This manager handles all the connection to the bellerio SDK and the business logic
    /// of controlling the camera
    /// </summary>
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region Local Members

        /// <summary>
        /// Parses one settings block starting at requiredSize, which must be the offset of the
        /// block's version word; nSize is the usable length of pdata. Every field is read the same
        /// way: the offset is advanced by two so it marks the end of the word, and the word is read
        /// only if the buffer reaches that far. A missing or too-short buffer therefore leaves
        /// capabilities unchanged without stopping the offset from advancing. Because the offset is
        /// passed by reference, callers can read following blocks from where this one stopped.
        /// </summary>
        private void SetCameraDataFullSupport(byte[] pdata, ref ulong requiredSize, ulong nSize, eNkMAIDLiveViewSelector viewMode)
        {
            // create temp value
            short value;
            // The locals below all start at -1 (or false) to mean "not read"; they keep that value
            // when the buffer is too short or when the word belongs to the other view mode, and
            // are passed on unchanged.
            var bracketFlagValue = false;
            var tempBracketValue = -1;
            var tempPixelMapping = -1;
            var tempGuideNumber = -1;
            var tempPixelSettingValue = -1;
            var tempBeepVolume = -1;
            var tempvolumeValue = -1;
            var templedValue = -1;
            var templightValue = -1;
            var temphfsValue = -1;
            var tempspeedValue = -1;
            // read the default next capabilty
            var eVersion = (short)0;
            // A copy is used to peek at the version word, so requiredSize itself only moves once
            // the version has been accepted; a version outside the range leaves the caller's
            // offset where it was.
            var temprequiredSize = requiredSize;
            temprequiredSize += 2;
            if (pdata != null && nSize >= temprequiredSize)
            {
                // Little-endian word: the byte at the lower offset is the low byte. With
                // requiredSize 10, bytes 10 and 11 are read; 0x05 and 0x01 give 1*256+5 = 261.
                eVersion = (short)(pdata[(temprequiredSize + 1) - 2] * 256 + pdata[temprequiredSize - 2]);
            }
            // check for valid ncc versions
            if ((eVersion >= nccAppBaseVersion) && (eVersion <= nccAppCurrentVersion))
            {
                // next value is empty
                requiredSize += 2;
                // sleep, we need Bellerio SDK a little time for recognize data
                Thread.Sleep(800);
                // next value is still empty
                requiredSize += 2;
                // test, if data are full or void
                // MeteringMode supported after ncc version 1.0.0
                if (pdata != null && nSize >= requiredSize)
                {
                    // After the two advances above, the version word is consumed and requiredSize
                    // is the end of the metering word, the first word right after the version. The
                    // sum of two bytes is an int up to 65535; in the default unchecked context the
                    // cast to short wraps high values, so 0xFF 0xFF gives -1.
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    // The same word feeds either the photo or the movie capability, so a snapshot
                    // stores one value per slot and the selector decides which set it restores.
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoMeteringCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MovieMeteringCapability.SelectedStateIndex = value;
                    }

                }
                // ADL supported after ncc version 1.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoActiveDLightingCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MovieActiveDLightingCapability.SelectedStateIndex = value;
                    }
                }
                // SilentMode supported after ncc version 1.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    // Convert.ToBoolean on a short yields true for any nonzero value; in movie
                    // mode the word is skipped but the offset has already moved past it.
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        SilentModeCapability.CurrentState = Convert.ToBoolean(value);
                    }
                }
                // AutoFocusMode
                var currentfocusAreaMode = -1;
                // Focus area mode and subject are read into locals here but applied only after the
                // focus mode word, so the focus mode capability is always set before the area
                // settings regardless of their order in the buffer.
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    currentfocusAreaMode = value;
                }
                var currentfocusAreaSubject = -1;
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    currentfocusAreaSubject = value;
                }
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoFocusModeCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MovieFocusModeCapability.SelectedStateIndex = value;
                    }
                }
                // Short pause between setting the focus mode and applying the buffered focus area
                // values; it blocks the calling thread.
                Thread.Sleep(50);
                // -1 means the word was not present in the buffer; a negative word stored in the
                // file also lands here and is ignored.
                if (currentfocusAreaMode >= 0)
                {
                    // bodyType dependent
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoFocusAreaModeCapability.SelectedStateIndex = currentfocusAreaMode;
                    }
                    else
                    {
                        MovieFocusAreaModeCapability.SelectedStateIndex = currentfocusAreaMode;
                    }
                }
                if (currentfocusAreaSubject >= 0)
                {
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoFocusAreaSubjectCapability.SelectedStateIndex = currentfocusAreaSubject;
                    }
                    else
                    {
                        MovieFocusAreaSubjectCapability.SelectedStateIndex = currentfocusAreaSubject;
                    }
                }

                // VibrationReduction supported after ncc version 1.0.1
                requiredSize += 2;
                // From here on several words apply to only one view mode; the offset still
                // advances for each one so that later fields stay aligned whichever mode is
                // active.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoVibrationReductionCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MovieVibrationReductionCapability.SelectedStateIndex = value;
                    }
                }
                // ElectronicVR supported after ncc version 1.0.1
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    // Only the movie selector uses this word; in photo mode it is read and
                    // discarded.
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        ElectronicVRCapability.CurrentState = Convert.ToBoolean(value);
                    }
                }

                // MovieFileType supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieFileTypeCapability.SelectedStateIndex = value;
                    }
                }

                // MovieScreenSize supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieScreenSizeCapability.SelectedStateIndex = value;
                    }
                }

                // MovieImagingRange supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieImagingRangeCapability.SelectedStateIndex = value;
                    }
                }

                // MovieH265ToneMode supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieH265ToneModeCapability.SelectedStateIndex = value;
                    }
                }

                // MovieNRaw12bitToneMode supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieNRaw12bitToneModeCapability.SelectedStateIndex = value;
                    }
                }

                // MovieProResRawHq12bitToneMode supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieProResRawHq12BitToneModeCapability.SelectedStateIndex = value;
                    }
                }

                // MovieProResToneMode supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        MovieProResToneModeCapability.SelectedStateIndex = value;
                    }
                }


                // Movie PC transfer
                requiredSize += 2;
                // This slot is not tagged with a version in the layout, but it sits between the
                // movie tone words and the raw compression word, so inserting or removing it would
                // shift every following field.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        VideoSettings.IsPcTransfer = Convert.ToBoolean(value);
                    }
                }


                // RawCompression supported after ncc version 1.0.3
                requiredSize += 2;
                // Photo-only words follow; in movie mode each is read and dropped.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        CompressionLevelCapability.SelectedStateIndex = value;
                    }

                }

                // RawImageSize supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        RawImageSizeCapability.SelectedStateIndex = value;
                    }
                }

                // RecordingBit supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        // Convert.ToUInt32 throws OverflowException for a negative short, so a
                        // stored word of 0x8000 or higher raises here instead of being applied.
                        RecordingBitCapability.CurrentValue = Convert.ToUInt32(value);
                    }
                }

                // RawImageQuality supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        RawImageQualityCapability.SelectedStateIndex = value;
                    }
                }

                // RawPCTransfer supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        RawPCTransferCapability.CurrentState = Convert.ToBoolean(value);
                    }
                }

                // JpgImageSize supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        JpgImageSizeCapability.SelectedStateIndex = value;
                    }
                }



                // JpgSlotTwoSize supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        JpgSlotTwoSizeCapability.SelectedStateIndex = value;
                    }
                }

                // RecordingType supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        RecordingTypeCapability.SelectedStateIndex = value;
                    }
                }

                // ImagingRange supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoImagingRangeCapability.SelectedStateIndex = value;
                    }
                }

                // ColorSpace supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        ColorSpaceCapability.SelectedStateIndex = value;
                    }
                }

                // PictureControlMode for value "none"
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoPictureControlCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MoviePictureControlCapability.SelectedStateIndex = value;
                    }
                }

                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    // This word is applied in both view modes, with no selector check.
                    PictureControlHLGCapability.SelectedStateIndex = value;
                }

                // BracketingOrder supported after ncc version 1.0.3
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        // Kept in a local rather than applied at once; it is one of the inputs to
                        // UpdateBracketing once all bracketing words are read.
                        bracketFlagValue = Convert.ToBoolean(value);
                    }
                }

                // BracketingType
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        // The type is written and remembered only when it differs from the current
                        // selection, so tempBracketValue stays -1 when the file matches what is
                        // already selected.
                        if (BracketingTypeCapability.SelectedStateIndex != value)
                        {
                            BracketingTypeCapability.SelectedStateIndex = value;
                            // save bracketingType to update afmode after following values are loaded
                            tempBracketValue = value;
                        }
                    }
                }

                // bracketing values used by the bracketing update below, so save them
                requiredSize += 2;
                // The next five words are bracketing parameters held for the UpdateBracketing
                // call; in movie mode they all stay -1.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        templightValue = value;
                    }
                }

                // Second held bracketing parameter, passed to UpdateBracketing as temphfsValue.
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        temphfsValue = value;
                    }
                }

                // Third held bracketing parameter, passed on as tempspeedValue.
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        tempspeedValue = value;
                    }
                }

                // Fourth held bracketing parameter, passed on as templedValue.
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        templedValue = value;
                    }
                }

                // Fifth held bracketing parameter, passed on as tempvolumeValue; it is the last
                // word before the movie audio fields.
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        tempvolumeValue = value;
                    }
                }

                // MicroPhoneSensitivity supported after ncc version 2.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        // Audio words that follow apply only to the movie selector; in photo mode
                        // they are read and skipped.
                        MicroPhoneSensitivityCapability.CurrentValue = Convert.ToUInt32(value);
                    }

                }

                // ManualMicroPhone supported after ncc version 2.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        ManualMicroPhoneCapability.SelectedStateIndex = value;
                    }
                }

                // VoiceInputKind supported after ncc version 2.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        VoiceInputCapability.SelectedStateIndex = value;
                    }
                }

                // AttenuatorKind supported after ncc version 2.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        AttenuatorCapability.SelectedStateIndex = value;
                    }
                }

                // ManualRecordingDataLevel supported after ncc version 2.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        RecordingBandCapability.CurrentValue = Convert.ToUInt32(value);
                    }
                    // This comparison sits outside the movie check, so it runs in either mode.
                    // When the capability's value does not equal the file value after the write,
                    // the capability and raw value are queued in FailedFileLoadCap for later
                    // handling.
                    if (RecordingBandCapability.CurrentValue != Convert.ToUInt32(value))
                    {
                        // The int stored is the signed word as read, so a wrapped value appears
                        // here as a negative number.
                        FailedFileLoadCap.Add(new Tuple<ICapabilityBase, int>(RecordingBandCapability, value));
                    }
                }

                // WindNoiseReduction supported after ncc version 2.0.0
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                    {
                        WindNoiseReductionCapability.CurrentState = Convert.ToBoolean(value);
                    }
                }

                // Max Sense
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoMaxAutoSensitivityCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MovieMaxAutoSensitivityCapability.SelectedStateIndex = value;
                    }
                }
                // FlashMin Sense



                requiredSize += 2;
                // This word is the special-state flag and the next one is the index for the same
                // photo flash capability; the flag is set before the index.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoFlashMaxAutoSensitivityCapability.SpecialStateSelected = Convert.ToBoolean(value);
                    }
                }

                // FlashMinSense                  
                requiredSize += 2;
                // Index half of the flash sensitivity pair whose flag was set from the previous
                // word.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoFlashMaxAutoSensitivityCapability.SelectedStateIndex = value;
                    }
                }

                // low sense               
                requiredSize += 2;
                // Same flag-then-index pattern as the flash pair above, for the low sensitivity
                // capability.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoLowAutoSensitivityCapability.SpecialStateSelected = Convert.ToBoolean(value);
                    }
                }
                // Index half of the low sensitivity pair.
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoLowAutoSensitivityCapability.SelectedStateIndex = value;
                    }
                }


                // SkinSoftening
                requiredSize += 2;
                // Skin softening, impression balance, hue and brightness each go to the photo or
                // movie counterpart; hue and brightness are stored as signed values, so negative
                // words arrive as negative numbers.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoSkinSofteningCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MovieSkinSofteningCapability.SelectedStateIndex = value;
                    }
                }

                // PortraitImpressionBalance
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoPortraitImpressionBalanceCapability.SelectedStateIndex = value;
                    }
                    else
                    {
                        MoviePortraitImpressionBalanceCapability.SelectedStateIndex = value;
                    }
                }

                // Hue
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoPortraitImpression.Hue = value;
                    }
                    else
                    {
                        MoviePortraitImpression.Hue = value;
                    }
                }

                // Brightness
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        PhotoPortraitImpression.Brightness = value;
                    }
                    else
                    {
                        MoviePortraitImpression.Brightness = value;
                    }
                }

                // Called once all bracketing words are consumed, whether or not any were present;
                // missing or movie-mode values reach it as -1 and the flag as false.
                UpdateBracketing(bracketFlagValue, tempspeedValue, tempvolumeValue, templedValue, templightValue, temphfsValue, tempBracketValue);

                // PixelMappingMode supported after ncc version 1.0.3
                requiredSize += 2;
                // Pixel mapping, guide number, beep volume and the extra pixel setting word are
                // held as a group and handed to UpdatePixelSetting together.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    // PixelMappingValue used pixel mapping execution below, so save it
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        tempPixelMapping = value;
                    }
                }

                // GuideNumber supported after ncc version 1.0.2
                requiredSize += 2;
                // Second word of the pixel setting group, held for UpdatePixelSetting.
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        tempGuideNumber = value;
                    }
                }

                // BeepVolume supported after ncc version 1.0.2
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        tempBeepVolume = value;
                    }
                }

                // further pixel setting value
                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    if (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo)
                    {
                        tempPixelSettingValue = value;
                    }
                }

                // Called after all four words are consumed; each argument is -1 when its word was
                // absent or in movie mode.
                UpdatePixelSetting(tempPixelMapping, tempGuideNumber, tempBeepVolume, tempPixelSettingValue);

                // A fresh instance is filled from the buffer; if the id word is missing, id keeps
                // whatever this constructor gives it.
                PowerZoomType pzType = new PowerZoomType();

                requiredSize += 2;
                if (pdata != null && nSize >= requiredSize)
                {
                    value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                    pzType.id = value;
                }
                // An id of -1 (stored as 0xFFFF) marks a block without power zoom rows; any other
                // id triggers row parsing and ends the method after the rows.
                if (pzType.id != -1)
                {
                    // initialize pzrow
                    pzType.PZRow = new List<PowerZoomRow>();
                    // Loop for 3 power zoom entries
                    for (int index = 0; index < PowerZoomType.RowCount; index++)
                    {
                        // Each row is a length word, that many ASCII bytes of zoom text, then a
                        // focus word. The offset is advanced past the length word before reading
                        // it.
                        requiredSize += 2;

                        if (pdata != null && nSize >= requiredSize)
                        {
                            value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                            // Skips the text bytes so requiredSize marks the end of the string;
                            // the string start is recovered by subtracting the length back.
                            requiredSize += (ulong)value;

                            if (pdata != null && nSize >= requiredSize)
                            {
                                // With the offset at 20 and a length word of 3, requiredSize
                                // becomes 23 and bytes 20 to 22 are decoded, for example "105",
                                // which becomes "105mm" below.
                                var tempZoomValue = System.Text.Encoding.ASCII.GetString(pdata, (Int16)requiredSize - value, (Int32)value);
                                // The literal text "-1" marks an unset row; it is still added, as
                                // uninitialized with "-- mm", so row positions keep matching the
                                // loop index.
                                if (!tempZoomValue.Equals("-1"))
                                {
                                    pzType.PZRow.Add(new PowerZoomRow() { IsInitialized = true, SavedFocusValue = "", SavedZoomValue =  tempZoomValue +"mm"});
                                }
                                else
                                {
                                    // First value is not set
                                    pzType.PZRow.Add(new PowerZoomRow() { IsInitialized = false, SavedFocusValue = "", SavedZoomValue = "-- mm" });
                                }
                            }
                        }

                        requiredSize += 2;
                        // The focus word is read separately from the zoom text and attached to the
                        // row added just above.
                        if (pdata != null && nSize >= requiredSize)
                        {
                            // PZRow[index] assumes the zoom text for this index was read and a row
                            // added; rows are only added when the buffer was long enough for that
                            // text.
                            value = (short)(pdata[(requiredSize + 1) - 2] * 256 + pdata[requiredSize - 2]);
                            // the -1, 0 or number value indicator has already been parsed, here we need to check the actual focus value
                            if (value != (-1))
                            {
                                // A focus word of 50 gives "50mm"; -1 gives "-- mm".
                                pzType.PZRow[index].SavedFocusValue = value.ToString() + "mm";
                            }
                            else
                            {
                                // power zoom value is not set
                                pzType.PZRow[index].SavedFocusValue = "-- mm";
                            }


                        }
                    }
                    // Hands the parsed preset on for display and persistence before returning.
                    UpdatePowerZoomSetting(pzType);
                    // Returning here leaves requiredSize just past the last focus word, skipping
                    // the fixed advances below that apply only to a block with id -1.
                    return;
                }
                else
                {
                    // Next 6 closing value was not set, skip them
                    requiredSize += 6;
                }
                // Reached only when the id is -1, since the other branch returns; together with
                // the else branch this moves the offset eighteen bytes past the id word.
                requiredSize += 6;
                requiredSize += 6;
            }

        }

        /// <summary>
        /// Applies a parsed power zoom preset to the live property and stores it in the user
        /// settings as JSON, one string per id.
        /// </summary>
        private void UpdatePowerZoomSetting(PowerZoomType powerZoom)
        {
            // The current preset is replaced only if one exists and has the same id; a preset for
            // another id is stored in the settings but not shown.
            if (PowerZoomType != null)
            {
                if (PowerZoomType.id == powerZoom.id)
                {
                    PowerZoomType = powerZoom;
                    // Raised so bindings on PowerZoomType refresh after the whole object is
                    // swapped.
                    raisePropertyChange(nameof(PowerZoomType));
                }
            }

            // check if json has string
            var scollection = (StringCollection)Settings.Default["JsonString"];
            // The settings entry is read as a StringCollection of serialized PowerZoomType
            // objects, each identified by its id.
            if (scollection.Count > 0)
            {
                // A one-based count of visited entries; subtracting one gives the index of the
                // current entry, and equality with Count means the last entry was reached.
                Int32 scollectionIndex = 0;
                foreach (var json in scollection)
                {
                    // Each stored string is deserialized only to compare its id with the new
                    // preset.
                    var savedPowerZoom = Newtonsoft.Json.JsonConvert.DeserializeObject<PowerZoomType>(json);
                    scollectionIndex++;
                    // With stored ids [2, 5] and a new id 5, the second entry is overwritten; with
                    // a new id 7, the count reaches 2 at the last entry and the preset is
                    // appended.
                    if (savedPowerZoom.id.Equals(powerZoom.id ))
                    {
                        // The collection is changed during the foreach, and break follows at once,
                        // so enumeration does not continue over the changed collection.
                        scollection[scollectionIndex - 1] = Newtonsoft.Json.JsonConvert.SerializeObject(powerZoom);
                        break;
                    }
                    else if (scollectionIndex.Equals(scollection.Count))
                    {
                        // Appended only after checking the last entry without a match, so each id
                        // has at most one entry as long as the list had no duplicates to begin
                        // with.
                        scollection.Add(Newtonsoft.Json.JsonConvert.SerializeObject(powerZoom));
                        break;
                    }

                }
            }
            else
            {
                // add StringCollection
                scollection.Add(Newtonsoft.Json.JsonConvert.SerializeObject(powerZoom));
            }

            // Writes the changed collection to the user settings store, so the presets are
            // available in later sessions.
            Settings.Default.Save();

        }

        #endregion
    }
}
