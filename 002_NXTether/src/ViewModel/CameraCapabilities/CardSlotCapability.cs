/*
 * Tracks the active memory card slot as an integer capability whose states cast the raw number to
 * ActiveSlot. ActiveSlot reports NoCard when the camera is disconnected or no state exists. The
 * connect and disconnect hooks and StateChanged all raise PropertyChanged for it, so the UI
 * re-reads that result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;


namespace NXTether.ViewModel.CameraCapabilities
{
    public class CardSlotState : IntegerCapabilityState<ActiveSlot>
    {
        public CardSlotState(ICapabilityBase<ActiveSlot, uint> capability, uint value) : base(capability, value)
        {

        }

        public override ActiveSlot State => (ActiveSlot)Value;
    }
    /// <summary>
    /// The Active Card Slot Capability
    /// </summary>
    public class CardSlotCapability : IntegerCapabilityBase<ActiveSlot>
    {
        private readonly VMBellerioManager _manager;
        #region Properties
        public ActiveSlot ActiveSlot
        {
            get
            {
                // Connection is checked first, so any state still held while disconnected is
                // hidden behind NoCard.
                if (!this._manager.cameraConnected || this.CurrentState == null) return ActiveSlot.NoCard;
                return this.CurrentState.State;
            }
        }
        #endregion

        public CardSlotCapability(VMBellerioManager vMBellerioManager, BellerioManager bellerioManager) : base("CardSlot", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ActiveSlot)
        {

            this._manager = vMBellerioManager;
            this.StateChanged += (s, e) =>
            {
                this.OnPropertyChanged(nameof(this.ActiveSlot));
            };
        }

        /// <summary>
        /// Offers one state per ActiveSlot member, each converted to its uint value, so the choices
        /// come from that enum rather than from the camera.
        /// </summary>
        protected override IEnumerable<ICapabilityState<ActiveSlot, uint>> GetAvailableStates()
        {
            foreach (var item in Enum.GetValues(typeof(ActiveSlot)).Cast<ActiveSlot>())
            {
                yield return new CardSlotState(this, (uint)item);
            }
        }

        /// <summary>
        /// Connection state feeds ActiveSlot but raises no event here, so the owner must call these
        /// hooks for the displayed slot to update.
        /// </summary>
        public void OnCamera_Disconnected()
        {
            this.OnPropertyChanged(nameof(this.ActiveSlot));
        }

        public void OnCamera_Connected()
        {
            this.OnPropertyChanged(nameof(this.ActiveSlot));
        }
    }
}
