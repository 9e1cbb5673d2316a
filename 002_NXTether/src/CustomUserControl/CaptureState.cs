/*
 * Lists capture states with implicit values 0 through 11. CameraDisconnected is 0, so it is the
 * default of an uninitialized CaptureState.
 */
namespace NXTether.CustomUserControl
{
    public enum CaptureState
    {
        CameraDisconnected,
        PhotoStandby,
        MovieStandBy,
        SingleShooting,
        ContinousShooting,
        IntervalShooting,
        BracketingShooting,
        BracketingWaiting,
        PixelShiftShooting,
        PixelShiftWaiting,
        FocusShiftShooting,
        Recording
    }
}
