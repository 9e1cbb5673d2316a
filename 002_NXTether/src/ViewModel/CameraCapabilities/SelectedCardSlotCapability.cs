/*
 * Models the card slot the camera records to as an integer capability. The state list holds one
 * SelectedCardSlotState per SelectedSlot member, and each state casts its stored number back to
 * that enum for display and comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class SelectedCardSlotState : IntegerCapabilityState<SelectedSlot>
    {
        public SelectedCardSlotState(ICapabilityBase<SelectedSlot, uint> capability, uint value) : base(capability, value)
        {
        }

        /// <summary>
        /// The cast is unchecked, so a number the enum lacks still yields a SelectedSlot value,
        /// just without a name.
        /// </summary>
        public override SelectedSlot State => (SelectedSlot)Value;
    }

    /// <summary>
    /// The card slot the camera records to, with its card and free-space condition.
    /// </summary>
    public class SelectedCardSlotCapability : IntegerCapabilityBase<SelectedSlot>
    {
        public SelectedCardSlotCapability(BellerioManager bellerioManager) : base("SelectedCardSlot", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_SelectedSlot)
        {
        }

        protected override IEnumerable<ICapabilityState<SelectedSlot, uint>> GetAvailableStates()
        {
            // Every enum member is offered, in ascending value order.
            foreach (var slot in Enum.GetValues(typeof(SelectedSlot)).Cast<SelectedSlot>())
            {
                yield return new SelectedCardSlotState(this, (uint)slot);
            }
        }
    }
}
