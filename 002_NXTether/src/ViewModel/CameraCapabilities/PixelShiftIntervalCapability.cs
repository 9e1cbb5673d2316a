/*
 * Exposes the pixel shift shooting interval as an enumeration capability that can also be edited
 * as text, where the text is simply the index of the selected option.
 */
using System.Linq;

using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {
public class PixelShiftIntervalCapability : EnumCapabilityBase<int>
{

    public PixelShiftIntervalCapability(BellerioManager bellerioManager) : base(
        "PixelShiftInterval", bellerioManager, eNkMAIDCapability.
        kNkMAIDCapability_PixelShiftShootingInterval,  true)
    {
        // State changes driven by the camera also refresh the bound Interval text.
        StateChanged += (s, e) => OnPropertyChanged(nameof(Interval));
    }

    protected override ICapabilityState<int, string> GetCapabilityFromState(string value)
    {
        return new PixelShiftIntervalState(value, this);
    }

    /// <summary>
    /// Gets or sets the interval as the text of the selected state index.
    /// </summary>
    public string Interval
    {
        get => SelectedStateIndex.ToString();
        set
        {
            if (value == Interval)
                return;

            // Empty text selects the first option, and a number from 0 to count-1 selects that
            // index. Anything else, or a null option list, leaves the index as it was. For
            // example, "9" with 5 options is ignored, but the notification below still refreshes
            // the bound text to the current index.
            if (value == "")
            {
                SelectedStateIndex = 0;
            }
            else if (int.TryParse(value, out int result) && result >= 0 && result < AvailableStates?.Count)
            {
                SelectedStateIndex = result;
            }

            OnPropertyChanged(nameof(Interval));
        }
    }

    public void ChangeValue(int value)
    {
        // Moves the index by a signed step such as -1 or +1; the range is not checked here.
        SelectedStateIndex += value;
        OnPropertyChanged(nameof(Interval));

    }

}
}
