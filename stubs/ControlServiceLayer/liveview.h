/* Live-view frame of the service-layer stand-in: the same layout as NkMAIDLiveViewData,
 * NKMAIDLiveViewHeader, SIZEINFO and CTimeCode in 002_NXTether/src/Model (all Pack = 1). */
#include <stdint.h>
#include <string.h>

#define FACE_RECOG_MAX 16

#pragma pack(push, 1)
typedef struct { uint32_t uiSize; } SIZEINFO;

typedef struct
{
    SIZEINFO m_TotalW, m_TotalH, m_DispAreaW, m_DispAreaH, m_DispCenterW, m_DispCenterH;
    SIZEINFO m_AFFrameSizeW, m_AFFrameSizeH, m_AFCenterW, m_AFCenterH;
    int8_t m_cRotation, m_cFocused, m_cAFDriveStatus, m_cFaceRecognition, m_cFaceRecogNum, m_cFaceRecogIdx;
    SIZEINFO m_FaceRecogAF_FrameW[FACE_RECOG_MAX], m_FaceRecogAF_FrameH[FACE_RECOG_MAX];
    SIZEINFO m_FaceRecogAF_CenterX[FACE_RECOG_MAX], m_FaceRecogAF_CenterY[FACE_RECOG_MAX];
    int32_t m_AngleRollInteger, m_AngleRollDecimal, m_AnglePitchInteger, m_AnglePitchDecimal;
    int32_t m_AngleYawInteger, m_AngleYawDecimal;
    int32_t m_MicrophoneIndicatorL, m_MicrophoneIndicatorR, m_MicrophoneIndicatorPeakL, m_MicrophoneIndicatorPeakR;
    uint32_t m_MovieRemainTimeMSec, m_LiveViewWBStatus;
    int8_t m_cSpotWbState, m_cTimeCodeStatus, m_cHDMIRecStatus, m_cPictureTakingTemperatureStatus;
    struct { uint8_t m_cHours, m_cMinutes, m_cSeconds, m_cFrame; } m_stTimeCode;
} NKMAIDLiveViewHeader;

typedef struct
{
    NKMAIDLiveViewHeader stLiveViewHeader;
    uint8_t *pImageData;
    uint32_t ulLvImageSize;
} NkMAIDLiveViewData;
#pragma pack(pop)

/* The header of an unzoomed frame of the given size: the whole image is displayed, the AF frame
 * (an eighth of each side) sits in the centre, and the time code counts the frames at 10 a
 * second. */
static void fill_liveview_header(NKMAIDLiveViewHeader *h, int width, int height, uint32_t frame)
{
    memset(h, 0, sizeof *h);
    h->m_TotalW.uiSize = h->m_DispAreaW.uiSize = (uint32_t)width;
    h->m_TotalH.uiSize = h->m_DispAreaH.uiSize = (uint32_t)height;
    h->m_DispCenterW.uiSize = h->m_AFCenterW.uiSize = (uint32_t)width / 2;
    h->m_DispCenterH.uiSize = h->m_AFCenterH.uiSize = (uint32_t)height / 2;
    h->m_AFFrameSizeW.uiSize = (uint32_t)width / 8;
    h->m_AFFrameSizeH.uiSize = (uint32_t)height / 8;
    h->m_stTimeCode.m_cFrame = (uint8_t)(frame % 10);
    h->m_stTimeCode.m_cSeconds = (uint8_t)(frame / 10 % 60);
    h->m_stTimeCode.m_cMinutes = (uint8_t)(frame / 600 % 60);
    h->m_stTimeCode.m_cHours = (uint8_t)(frame / 36000 % 24);
}
