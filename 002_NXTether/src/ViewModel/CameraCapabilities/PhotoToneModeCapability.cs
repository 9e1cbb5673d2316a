/*
 * Presents the camera's tone mode as an integer capability that offers every ToneMode member as an
 * option, and mirrors it into an IsHLG flag for the Picture Control selector. Changes flow both
 * ways. Setting IsHLG selects either the HLG option or the StandardTReproduction option. A change
 * to the current or available states recomputes IsHLG from the current state.
 */
using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PhotoToneModeCapability : IntegerCapabilityBase<string>, IPictureControlModeSelector, INotifyPropertyChanged {

        private bool _isHLG;

        /// <summary>
        /// True if the current tone mode is HLG, I.E. Picture Control selector should just switch to HLG.
        /// </summary>
        public bool IsHLG {
            get { return _isHLG; }
            set {
                // The equality check returns before anything is written, which keeps the two
                // directions of the sync from feeding each other in a loop.
                if (_isHLG == value)
                    return;

                _isHLG = value;
                OnPropertyChanged(nameof(IsHLG));

                if (value) {
                    // The ToneMode value is used directly as the state index, and the index is
                    // written only when it differs from the current one.
                    if (SelectedStateIndex != ((int) ToneMode.HLG)) {
                        SelectedStateIndex = ((int) ToneMode.HLG);
                    }
                } else {
                    if (SelectedStateIndex != ((int) ToneMode.StandardTReproduction)) {
                        SelectedStateIndex = ((int) ToneMode.StandardTReproduction);
                    }
                }

            }
        }

        public PhotoToneModeCapability(BellerioManager bellerioManager) : base(
            "PhotoToneMode", bellerioManager, eNkMAIDCapability.
            kNkMAIDCapability_ToneMode)
        {
        }

        protected override IEnumerable<ICapabilityState<string, uint>> GetAvailableStates()
        {
            // Every enum member is offered whatever the camera reports, in the order
            // Enum.GetValues returns them, which is sorted by value.
            foreach (var state in Enum.GetValues(typeof(ToneMode)).Cast<ToneMode>())
            {
                yield return new PhotoToneModeState(this, (uint)state);
            }
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null) {
            base.OnPropertyChanged(propertyName);
            switch (propertyName) {
                case nameof(AvailableStates):
                case nameof(CurrentState):
                    // No current state, or a state that is not a PhotoToneModeState, falls through
                    // and counts as not HLG.
                    if (CurrentState != null) {
                        if (CurrentState is PhotoToneModeState state) {
                            IsHLG = state.Value == (uint)ToneMode.HLG;
                            return;

                        }
                    }

                    IsHLG = false;
                    break;
            }
        }

    }
}
