/*
 * Holds camera settings fields for exposure, white balance, focus, image and movie in one struct
 * whose byte layout is fixed for marshaling to or from unmanaged memory. Each scalar is a 16-bit
 * integer, signed or unsigned. These are followed by a few fixed-length inline arrays, two
 * fixed-width strings and four one-byte flags. Any change to field order or types changes the byte
 * layout.
 */
using System.Runtime.InteropServices;
using System.Windows;
using NXTether.Model;

namespace NXTether.Model
{
    /// <summary>
    /// Pack = 1 puts each field directly after the previous one with no padding, in declaration
    /// order. Inserting, removing, reordering or retyping a field shifts the offset of every later
    /// field. For example, the four ushorts above m_nShutterSpeed take bytes 0 to 7, so it starts
    /// at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct pCameraControlStruct
    {
        public ushort m_wVersion;
        public ushort m_nCameraModel;
        public ushort m_nCameraType;
        public ushort m_nExposureMode;
        /// <summary>
        /// Signed, unlike most neighbours, so negative values survive marshaling; with the offsets
        /// above it is at 8, m_nAperture at 10 and m_nExposureCompIndex at 12.
        /// </summary>
        public short m_nShutterSpeed;
        public short m_nAperture;
        public short m_nExposureCompIndex;
        public ushort m_nSensitivity;
        public ushort m_nMovieSensitivity;
        public ushort m_nWBMode;
        public ushort m_nMovieWBMode;
        public short m_nFlashCompIndex;
        public ushort m_nWBTemperature;
        public ushort m_nMovieWBTemperature;
        public ushort m_anWBGMdirection;
        public ushort m_anMovieWBGMdirection;
        public ushort m_nShootingMode;
        public ushort m_nWBFluorescent;
        public ushort m_nMovieWBFluorescent;
        public ushort m_nSaveMedia;
        public ushort m_nWBAutoType;
        public ushort m_nMovieWBAutoType;
        public short m_nShootingNum;
        public ushort m_nMeteringMode;
        public ushort m_nImageCompression;
        public ushort m_nFocusAreaMode;
        public ushort m_nImageSize;
        public ushort m_nHispeedCrop;
        public ushort m_nImageColorSpace;
        public ushort m_nRawType;
        public ushort m_nRawBit;
        public ushort m_nPictureControl;
        public ushort m_nActiveDLigting;
        public ushort m_nISOAutoMaxSens;
        public ushort m_nISOAutoMinShutter;
        public ushort m_nSaveMode;
        public ushort m_nMovieScreenSize;
        public ushort m_nMovieRecMicrophone;
        public ushort m_nHDRMode;
        public ushort m_nAFModeAtLiveView;
        public ushort m_nMovieImageQuality;
        public ushort m_nMovieRecMicrophoneValue;
        public ushort m_nLiveViewPhotoShootingMode;
        public ushort m_nSilentMode;
        public ushort m_nMovieWindNoiseReduction;
        public ushort m_nRawImageSize;
        public ushort m_nMovieRecordingZone;
        public ushort m_nMovieISOAutoHiLimit;
        public ushort m_nMoviePictureControl;
        public ushort m_nMovieHispeedCrop;
        public ushort m_nElectronicVR;
        public ushort m_nFlashISOAutoHighLimit;
        public ushort m_nMovieActiveDLighting;
        public ushort m_nMovieFileType;
        public ushort m_nMovieAttenuator;
        public ushort m_nExternalRecordingControl;
        public ushort m_nVibrationReduction;
        public ushort m_nMovieAfAreaMode;
        public ushort m_nMovieVibrationReduction;
        public ushort m_nMovieFocusMode;
        public ushort m_nLiveViewZoomArea;
        public ushort m_nSlot2JpegImageSize;
        public ushort m_nMovieH265ToneMode;
        public ushort m_nMovieProResToneMode;
        public ushort m_nMovieNRaw12bitToneMode;
        public ushort m_nMovieProResRawHq12bitToneMode;
        public ushort m_nAFSubjectDetection;
        public ushort m_nMovieAFSubjectDetection;
        public ushort m_nSkinSoftening;
        public ushort m_nMovieSkinSoftening;
        public ushort m_nPortraitImpressionBalance;
        public ushort m_nMoviePortraitImpressionBalance;
        public ushort m_nToneMode;
        public ushort m_nPictureControlHLG;

        /// <summary>
        /// Each of these four arrays is laid out inline as three shorts (6 bytes). When marshaling
        /// to unmanaged memory, the managed array's length must match SizeConst, or the marshaler
        /// throws.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]  public short[] m_nPIBalanceHue;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]  public short[] m_nPIBalanceBright;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]  public short[] m_nMoviePIBalanceHue;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]  public short[] m_nMoviePIBalanceBright;
        /// <summary>
        /// ByValTStr inlines a fixed 8-character buffer; with the struct's default ANSI character
        /// set that is 8 bytes, and the text is truncated to fit with its terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]   public string shutterSpeedValue;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]   public string apertureValue;
        /// <summary>
        /// U1 marshals each bool as a single byte; without it the default 4-byte BOOL would apply
        /// and move every later offset.
        /// </summary>
        [MarshalAs(UnmanagedType.U1)] public bool m_bAutoSensitivity;
        [MarshalAs(UnmanagedType.U1)] public bool m_bMovieAutoSensitivity;
        [MarshalAs(UnmanagedType.U1)] public bool m_bAELock;
        [MarshalAs(UnmanagedType.U1)] public bool m_bRawJpegTransferStatus;
        /// <summary>
        /// Because of Pack = 1, this ushort follows the four one-byte flags with no alignment gap.
        /// </summary>
        public ushort m_nAFMode;
        public ushort m_nStillFocusAreaMode;

    }
}
