/*
 * Groups the movie sound settings for the recording-settings popup: microphone sensitivity and its
 * manual level, attenuator, recording band, wind noise reduction and audio input.
 */
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    /// <summary>
    /// The popup reaches each setting through these properties, which are fixed at construction and
    /// keep the same capability objects for this view model's whole life.
    /// </summary>
    public class RecordingSettingsViewModel
    {
        /// <summary>
        /// Stores the six capabilities as given without checking them or making copies, so a null
        /// argument leaves its property null. The settings shown in the popup therefore change
        /// through the caller's capability objects.
        /// </summary>
        public RecordingSettingsViewModel(MicroPhoneSensitivityCapability microPhoneSensitivityCapability,
                                          ManualMicroPhoneCapability manualMicroPhoneCapability,
                                          AttenuatorCapability attenuatorCapability,
                                          RecordingBandCapability recordingBandCapability,
                                          WindNoiseReductionCapability windNoiseReductionCapability,
                                          VoiceInputCapability voiceInputCapability)
        {
            MicroPhoneSensitivityCapability = microPhoneSensitivityCapability;
            ManualMicroPhoneCapability = manualMicroPhoneCapability;
            AttenuatorCapability = attenuatorCapability;
            RecordingBandCapability = recordingBandCapability;
            WindNoiseReductionCapability = windNoiseReductionCapability;
            VoiceInputCapability = voiceInputCapability;
        }

        /// <summary>
        /// The properties are read-only, so a different set of capabilities needs a new view model.
        /// </summary>
        public MicroPhoneSensitivityCapability MicroPhoneSensitivityCapability { get; }
        public ManualMicroPhoneCapability ManualMicroPhoneCapability { get; }
        public AttenuatorCapability AttenuatorCapability { get; }
        public RecordingBandCapability RecordingBandCapability { get; }
        public WindNoiseReductionCapability WindNoiseReductionCapability { get; }
        public VoiceInputCapability VoiceInputCapability { get; }
    }
}
