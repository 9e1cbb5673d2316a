/*
 * Presents a camera's still-image settings for binding. It holds one capability object per setting
 * and offers localized labels for each. Raw image quality and recording bit depth are shown as a
 * single combined list. In that list the position of an entry is the raw index plus the bit index
 * times the number of raw states. The two combined properties are re-raised whenever either
 * capability's AvailableStates changes, so the combined list and selection always reflect both.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel
{
    public class PhotoSettingsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The capabilities are stored without null checks. RawImageQualityCapability and
        /// RecordingBitCapability are dereferenced right away to subscribe, so these two must be
        /// non-null.
        /// </summary>
        public PhotoSettingsViewModel(
            CameraCapabilities.RawPCTransferCapability rawPCTransferCapability,
            CameraCapabilities.ImagingRangeCapability imagingRangeCapability,
            CameraCapabilities.RecordingTypeCapability recordingTypeCapability,
            CameraCapabilities.ColorSpaceCapability colorSpaceCapability,
            CameraCapabilities.JpgImageSizeCapability jpgImageSizeCapability,
            CameraCapabilities.RawImageSizeCapability rawImageSizeCapability,
            CameraCapabilities.CompressionLevelCapability compressionLevelCapability,
            CameraCapabilities.RawImageQualityCapability rawImageQualityCapability,
            CameraCapabilities.RecordingBitCapability recordingBitCapability,
            CameraCapabilities.JpgSlotTwoSizeCapability jpgSlotTwoSizeCapability,
            VMBellerioManager vMBellerioManager)
        {
            RawPCTransferCapability = rawPCTransferCapability;
            PhotoImagingRangeCapability = imagingRangeCapability;
            RecordingTypeCapability = recordingTypeCapability;
            ColorSpaceCapability = colorSpaceCapability;
            JpgImageSizeCapability = jpgImageSizeCapability;
            RawImageSizeCapability = rawImageSizeCapability;
            CompressionLevelCapability = compressionLevelCapability;
            RawImageQualityCapability = rawImageQualityCapability;
            RecordingBitCapability = recordingBitCapability;
            JpgSlotTwoSizeCapability = jpgSlotTwoSizeCapability;
            VMBellerioManager = vMBellerioManager;

            // The list and the selected index are raised together, so a bound list control refills
            // and then reselects against the new combination.
            RawImageQualityCapability.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(RawImageQualityCapability.AvailableStates))
                {
                    OnPropertyChanged(nameof(AvailableImageQualityAndBit));
                    OnPropertyChanged(nameof(SelectedImageQualityAndBitIndex));
                }
            };

            RecordingBitCapability.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(RecordingBitCapability.AvailableStates))
                {
                    OnPropertyChanged(nameof(AvailableImageQualityAndBit));
                    OnPropertyChanged(nameof(SelectedImageQualityAndBitIndex));
                }
            };
        }

        public VMBellerioManager VMBellerioManager { get; }
        public CameraCapabilities.RawPCTransferCapability RawPCTransferCapability { get; }
        public CameraCapabilities.ImagingRangeCapability PhotoImagingRangeCapability { get; }
        public CameraCapabilities.RecordingTypeCapability RecordingTypeCapability { get; }
        public CameraCapabilities.ColorSpaceCapability ColorSpaceCapability { get; }
        public CameraCapabilities.JpgImageSizeCapability JpgImageSizeCapability { get; }
        public CameraCapabilities.RawImageSizeCapability RawImageSizeCapability { get; }
        public CameraCapabilities.CompressionLevelCapability CompressionLevelCapability { get; }
        public CameraCapabilities.RawImageQualityCapability RawImageQualityCapability { get; }
        public CameraCapabilities.RecordingBitCapability RecordingBitCapability { get; }
        public CameraCapabilities.JpgSlotTwoSizeCapability JpgSlotTwoSizeCapability { get; }

        /// <summary>
        /// Each label is looked up again on every read, so nothing is cached here. Both image-size
        /// labels use the same string ID.
        /// </summary>
        public string PhotoSettingAreaTitle => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGS_TITLE);
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_STILLIMAGE_TITLE);
        public string CompressionLevelLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_TITLE);
        public string RawImageSizeLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGESIZE_TITLE);
        public string RawPCTransferLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_JPEGTRANSFERTOPC_TITLE);
        public string ImageQualityAndBitLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITY_TITLE);
        public string JpgImageSizeLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGESIZE_TITLE);
        public string JpgImageSizeSlot2Label => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGESIZE_SLOT2_TITLE);
        public string RecordingTypeLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_RECORDING_METHOD_TITLE);
        public string ImageRangeLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_TITLE);
        public string ColorSpaceLabel => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_IMAGESETTINGVC_COLORSPACE);

        /// <summary>
        /// Yields nothing unless both state lists are non-null and non-empty. Bit depth is the
        /// outer loop, so with bits b0,b1 and raws r0,r1,r2 the order is "b0 r0", "b0 r1", "b0 r2",
        /// "b1 r0", and so on.
        /// </summary>
        public IEnumerable<string> AvailableImageQualityAndBit
        {
            get
            {
                if (RawImageQualityCapability.AvailableStates?.Count > 0)
                {
                    if (RecordingBitCapability.AvailableStates?.Count > 0)
                    {
                        foreach (var bitState in RecordingBitCapability.AvailableStates)
                        {
                            foreach (var rawState in RawImageQualityCapability.AvailableStates)
                            {
                                yield return bitState.State + " " + rawState.State;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of the setter's split, following the same bit-major order as
        /// AvailableImageQualityAndBit. With 3 raw states, raw index 1 and bit index 1 give 1 + 1*3
        /// = 4, which is "b1 r1".
        /// </summary>
        public int SelectedImageQualityAndBitIndex
        {
            get
            {
                // -1 means no selection when either list is missing.
                if ((RawImageQualityCapability.AvailableStates == null) || (RecordingBitCapability.AvailableStates == null))
                {
                    return -1;
                }

                int rawIndex = RawImageQualityCapability.SelectedStateIndex;
                // The bit position is found by looking CurrentState up in the list, and a state
                // not in the list gives -1.
                int bitIndex = RecordingBitCapability.AvailableStates.IndexOf(RecordingBitCapability.CurrentState);
                if (bitIndex < 0)
                {
                    return -1;
                }
                return rawIndex + bitIndex * RawImageQualityCapability.AvailableStates.Count;
            }
            set
            {
                // When there is nothing to map the value onto, only the change is raised, so the
                // binding reads the getter back and shows its value again.
                if ((RawImageQualityCapability.AvailableStates == null) || (RecordingBitCapability.AvailableStates == null)
                    || (RawImageQualityCapability?.AvailableStates?.Count <= 0) || (value < 0))
                {
                    OnPropertyChanged();
                    return;
                }

                // With 3 raw states, value 4 splits into bit index 4/3 = 1 and raw index 4%3 = 1.
                int bitIndex = value / RawImageQualityCapability.AvailableStates.Count;
                int rawIndex = value % RawImageQualityCapability.AvailableStates.Count;

                RawImageQualityCapability.SelectedStateIndex = rawIndex;
                // The bit depth is chosen by marking that state active rather than through a
                // selected index.
                RecordingBitCapability.AvailableStates[bitIndex].IsActiveState = true;

                OnPropertyChanged();
            }
        }




        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so other code can also raise changes for this object's properties.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
