/*
 * Splits a focus-mode value of the form index###label into a display label and a numeric index. It
 * then maps that index through the FocusMode enum to a localized short subtitle.
 */
using System;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FocusModeState : EnumCapabilityState<string>
    {
        public FocusModeState(string value, ICapabilityBase<string, string> capability, bool isMovieFocusMode)
            : base(value, capability)
        {
            IsMovieFocusMode = isMovieFocusMode;

            // Null, empty or whitespace input yields an empty label and index -1, which makes
            // SubState null.
            if (string.IsNullOrWhiteSpace(value))
            {
                State = string.Empty;
                StateIndex = -1;
                return;

            }

            // StringSplitOptions.None keeps empty pieces, so "3###" gives index 3 and an empty
            // label, and a value with no separator gives an empty label.
            var split = value.Split(new[] { "###" }, StringSplitOptions.None);
            State = split.Length > 1 ? split[1] : string.Empty;
            // A non-numeric first piece falls back to -1.
            StateIndex = int.TryParse(split[0], out var stateIndex) ? stateIndex : -1;
        }
        
        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State { get; }

        private bool IsMovieFocusMode { get; }

        public int StateIndex { get; } 

        public string SubState
        {
            get
            {
                // Any index that matches none of the listed FocusMode members, including -1,
                // returns null.
                switch ((FocusMode)StateIndex)
                {
                    case FocusMode.AF_S:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSMODEVC_S);
                    case FocusMode.AF_C:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSMODEVC_C);
                    case FocusMode.AF_F:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSMODEVC_F);
                    // Both manual-focus members return the same manual-focus string.
                    case FocusMode.AF_M_FIX:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSMODEVC_TITLE_MF);
                    case FocusMode.AF_M_SEL:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSMODEVC_TITLE_MF);
                    case FocusMode.AF_A:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUSMODEVC_A_);
                    default:
                        return null;
                }
            }
        }

       
    }
}
