/*
 * Groups the photo or the movie AF-area settings for the focus-area popup: the AF-area mode, the
 * subject detection and the focus point lock.
 */
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    public class FocusAreaSettingsViewModel
    {
        public FocusAreaSettingsViewModel(FocusAreaModeCapability focusAreaModeCapability,
                                          FocusAreaSubjectCapability focusAreaSubjectCapability,
                                          FocusPointLockCapability focusPointLockCapability)
        {
            FocusAreaModeCapability = focusAreaModeCapability;
            FocusAreaSubjectCapability = focusAreaSubjectCapability;
            FocusPointLockCapability = focusPointLockCapability;
        }

        public FocusAreaModeCapability FocusAreaModeCapability { get; }
        public FocusAreaSubjectCapability FocusAreaSubjectCapability { get; }
        public FocusPointLockCapability FocusPointLockCapability { get; }
    }
}
