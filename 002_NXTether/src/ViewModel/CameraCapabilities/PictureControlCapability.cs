using System;
using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    /// <summary>
    /// One Picture Control entry. The camera gives it as "index###name###…###icon": the index
    /// sorts it into the standard, creative or custom group, an entry without a name is an unused
    /// slot, and the icon number picks the icon of a custom entry.
    /// </summary>
    public class PictureControlState : EnumCapabilityState<string>
    {
        public PictureControlState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
            var parts = value?.Split(new[] { "###" }, StringSplitOptions.None) ?? new string[0];
            IsValid = int.TryParse(parts.FirstOrDefault(), out var index) && !string.IsNullOrEmpty(parts.ElementAtOrDefault(1));
            Index = index;
            State = parts.ElementAtOrDefault(1);
            Icon = int.TryParse(parts.ElementAtOrDefault(3), out var icon) ? icon : 0;
        }

        public override string State { get; }

        public int Index { get; }

        public bool IsValid { get; }

        public int Icon { get; }
    }

    public class PictureControlCapability : EnumCapabilityBase<string>
    {
        public PictureControlCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("PictureControl", bellerioManager, capability, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new PictureControlState(value, this);
        }
    }
}
