/*
 * Mirrors the header that arrives with each live-view frame. It is packed to one byte, so no
 * padding separates the fields, and any change in a field's order or type shifts every later field
 * against the layer's data.
 */
using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// Header that the camera layer sends with each live-view frame: image and display areas,
    /// focus and face recognition frames, level angles, audio levels and recording status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NKMAIDLiveViewHeader
    {
        /// <summary>Number of face recognition frames the header has room for.</summary>
        public const int FaceRecogMax = 16;

        public SIZEINFO m_TotalW;
        public SIZEINFO m_TotalH;
        public SIZEINFO m_DispAreaW;
        public SIZEINFO m_DispAreaH;
        public SIZEINFO m_DispCenterW;
        public SIZEINFO m_DispCenterH;
        public SIZEINFO m_AFFrameSizeW;
        public SIZEINFO m_AFFrameSizeH;
        public SIZEINFO m_AFCenterW;
        public SIZEINFO m_AFCenterH;

        /// <summary>
        /// These six single-byte fields follow each other without padding because of Pack = 1.
        /// </summary>
        public sbyte m_cRotation;
        public sbyte m_cFocused;
        public sbyte m_cAFDriveStatus;
        public sbyte m_cFaceRecognition;
        public sbyte m_cFaceRecogNum;
        public sbyte m_cFaceRecogIdx;

        /// <summary>
        /// ByValArray marshals the array inline as exactly FaceRecogMax elements, so each of these
        /// four arrays takes 16 SIZEINFO slots, whatever the number of recognized faces.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FaceRecogMax)]
        public SIZEINFO[] m_FaceRecogAF_FrameW;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FaceRecogMax)]
        public SIZEINFO[] m_FaceRecogAF_FrameH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FaceRecogMax)]
        public SIZEINFO[] m_FaceRecogAF_CenterX;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = FaceRecogMax)]
        public SIZEINFO[] m_FaceRecogAF_CenterY;

        public int m_AngleRollInteger;
        public int m_AngleRollDecimal;
        public int m_AnglePitchInteger;
        public int m_AnglePitchDecimal;
        public int m_AngleYawInteger;
        public int m_AngleYawDecimal;

        public int m_MicrophoneIndicatorL;
        public int m_MicrophoneIndicatorR;
        public int m_MicrophoneIndicatorPeakL;
        public int m_MicrophoneIndicatorPeakR;

        /// <summary>
        /// The remaining movie time is an unsigned 32-bit count of milliseconds, so it can reach
        /// about 49.7 days at most.
        /// </summary>
        public uint m_MovieRemainTimeMSec;
        public uint m_LiveViewWBStatus;
        public sbyte m_cSpotWbState;
        public sbyte m_cTimeCodeStatus;
        public sbyte m_cHDMIRecStatus;
        public sbyte m_cPictureTakingTemperatureStatus;
        /// <summary>
        /// A nested structure laid out inline at the end of the header, so its own layout must
        /// match the layer's as well.
        /// </summary>
        public CTimeCode m_stTimeCode;
    }
}
