/*
 * Exposes the lens focal length as an ordered list of string values and reports how far the
 * current one sits between the first (minimum) and last (maximum) entries. Each StateChanged
 * re-raises all four properties.
 */
using NXTether.Model;
using System.Linq;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class FocalLengthCapability : EnumCapabilityBase<string>
    {
        public FocalLengthCapability(BellerioManager bellerioManager)
            : base("FocalLength", bellerioManager,
                eNkMAIDCapability.kNkMAIDCapability_FocalLength, true)
        {
            StateChanged += ((s, e) =>
            {
                OnPropertyChanged(nameof(PercentageWT));
                OnPropertyChanged("FocalLength");
                OnPropertyChanged("MinimumFocalLength");
                OnPropertyChanged("MaximumFocalLength");
            });
        }

        #region Properties
        public double PercentageWT
        {
            get
            {
                // Position is the current index scaled to 0–100 across the list. With 5 states and
                // the current one at index 2, the result is 2 / (5 - 1) * 100 = 50. A single state
                // counts as 100 and no states as 0, which also keeps count - 1 from being zero.
                double count = AvailableStates?.Count ?? 0;
                switch (count)
                {
                    case 0:
                        return 0;
                    case 1:
                        return 100;
                    default:
                        return ((double)AvailableStates.IndexOf(CurrentState)) / (count - 1) * 100;
                }
            }
        }

        public string FocalLength => CurrentState?.Value;
        public string MinimumFocalLength => AvailableStates?.FirstOrDefault()?.Value;
        public string MaximumFocalLength => AvailableStates?.LastOrDefault()?.Value;
        #endregion

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new FocalLengthState(value, this);
        }
    }
}
