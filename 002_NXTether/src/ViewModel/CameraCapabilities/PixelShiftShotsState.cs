/*
 * Wraps one pixel shift shot-count option. The camera's value string is parsed into an integer
 * State. StateText turns that number into a localized label by casting it to
 * PixelShiftShootingNumberOfShots and looking up the matching string resource from
 * BellerioManager.
 */
using System.Diagnostics.CodeAnalysis;

using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
    public class PixelShiftShotsState : EnumCapabilityState<int> {

        public PixelShiftShotsState(string value, ICapabilityBase<int, string> capability) :
            base(value, capability) {
        }

        /// <summary>
        /// Text that is not a number gives 0; for example, "abc" becomes 0 rather than throwing.
        /// </summary>
        public override int State =>
            int.TryParse(Value, out var result) == false ? 0 : result;

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "SwitchStatementHandlesSomeKnownEnumValuesWithDefault")]
        public string StateText {

            get {
                // Only the four listed members get a label. Every other number, including the
                // values of enum members not listed, falls to the default branch and yields an
                // empty string.
                switch ((PixelShiftShootingNumberOfShots) State) {

                    case PixelShiftShootingNumberOfShots.Shots_4:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.
                            IDS_PIXELSHFITSHOOTINGVC_NUMBEROFSHOTS_4);

                    case PixelShiftShootingNumberOfShots.Shots_8:
                        return
                            BellerioManager.GetLocalizedString(IDS_ENUM.
                                IDS_PIXELSHFITSHOOTINGVC_NUMBEROFSHOTS_8);

                    case PixelShiftShootingNumberOfShots.Shots_16:
                        return BellerioManager.
                            GetLocalizedString(IDS_ENUM.
                                IDS_PIXELSHFITSHOOTINGVC_NUMBEROFSHOTS_16);

                    case PixelShiftShootingNumberOfShots.Shots_32:
                        return BellerioManager.GetLocalizedString(IDS_ENUM.
                            IDS_PIXELSHFITSHOOTINGVC_NUMBEROFSHOTS_32);

                    default:
                        return string.Empty;

                }
            }
        }
    }
}
