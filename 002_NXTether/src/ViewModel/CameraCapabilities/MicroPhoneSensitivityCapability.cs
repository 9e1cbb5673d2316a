/*
 * Exposes the movie microphone sensitivity mode as an integer capability whose available states
 * are built from every member of the MovRecMicrophone enum.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MicroPhoneSensitivityCapability : IntegerCapabilityBase<string>
    {
        public MicroPhoneSensitivityCapability(BellerioManager bellerioManager)
            : base("Microphone", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieRecMicrophone)
        {
        }

        protected override IEnumerable<ICapabilityState<string, uint>> GetAvailableStates()
        {
            // States are yielded lazily, one per enum member, in the order Enum.GetValues returns
            // them, which is sorted by underlying value.
            foreach (MovRecMicrophone value in Enum.GetValues(typeof(MovRecMicrophone)))
            {
                yield return new MicroPhoneSensitivityState(this, (uint)value);
            }
        }
    }
}
