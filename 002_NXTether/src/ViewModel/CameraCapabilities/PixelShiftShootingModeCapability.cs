/*
 * Exposes the pixel shift shooting mode as a string enumeration capability and splits it into bool
 * properties for radio-style bindings: On, Off, Once and Continous. It also adds flags telling
 * whether the ON and Continuous options are offered at all. Each setter acts only when asked to
 * become true while not already true. It then marks as active the option whose State matches the
 * fixed name.
 */
using NXTether.Model;
using System.Linq;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftShootingModeCapability : EnumCapabilityBase<string> {

        private const string OnStateName = "ON";
        private const string OffStateName = "OFF";
        private const string ContinousStateName = "Continuous";

        public PixelShiftShootingModeCapability(BellerioManager bellerioManager) : base(
            "PixelShiftMode", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_PixelShiftShootingMode) {
            // The derived properties keep no fields of their own, so all of them are announced
            // again whenever the underlying state changes.
            StateChanged += (s, e) => {
                                OnPropertyChanged(nameof(On));
                                OnPropertyChanged(nameof(Off));
                                OnPropertyChanged(nameof(Once));
                                OnPropertyChanged(nameof(Continous));
                                OnPropertyChanged(nameof(OnceEnabled));
                                OnPropertyChanged(nameof(ContinousEnabled));
                                OnPropertyChanged(nameof(DisplayState));
                            };
        }
        public string DisplayState {
            get {
                // Shows "OFF" only when On is false, so the Continuous mode also displays as "ON".
                if (!On)
                    return OffStateName;
                else
                    return OnStateName;
            }
        }

        public bool On {
            get {
                // On means a current state exists and it is anything other than "OFF", so both
                // "ON" and "Continuous" count; no current state reads as off.
                if (CurrentState != null)
                    return CurrentState?.State != OffStateName;

                return false;
            }
            set {
                // Setting false is ignored, and so is setting true while already on. When the
                // option list is null, the Count test is false, so control goes on and the
                // null-conditional FirstOrDefault gives null, which does nothing.
                if (On || !value || AvailableStates?.Count < 1)
                    return;

                var state = AvailableStates?.FirstOrDefault(x => x.State == OnStateName);
                if (state != null)
                    state.IsActiveState = true;
            }
        }

        public bool Off {
            get => CurrentState?.State == OffStateName;
            set {
                if (Off || !value || AvailableStates?.Count < 1)
                    return;
                var state = AvailableStates?.FirstOrDefault(x => x.State == OffStateName);
                if (state != null)
                    state.IsActiveState = true;
            }
        }

        public bool Once {
            // Compares the raw Value, not State; for PixelShiftShootingModeState the two are the
            // same string. The setter activates the same "ON" option as On.
            get => CurrentState?.Value == OnStateName;
            set {
                if (Once || !value || AvailableStates?.Count < 1)
                    return;
                var state = AvailableStates?.FirstOrDefault(x => x.State == OnStateName);
                if (state != null)
                    state.IsActiveState = true;
            }
        }

        public bool Continous {
            get => CurrentState?.Value == ContinousStateName;
            set {
                if (Continous || !value || AvailableStates?.Count < 1)
                    return;

                var state = AvailableStates?.FirstOrDefault(x => x.State == ContinousStateName);
                if (state != null)
                    state.IsActiveState = true;
            }
        }

        /// <summary>
        /// Reads false when the option list is null, because null == true is false.
        /// </summary>
        public bool OnceEnabled => AvailableStates?.Any(x => x.State == OnStateName) == true;

        public bool ContinousEnabled => AvailableStates?.Any(x => x.State == ContinousStateName)
            == true;

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
                => new PixelShiftShootingModeState(value, this);
    }
}
