/*
 * Represents the bracketing shot count as an integer capability with fixed choices 0 through 9. On
 * every state change it copies CurrentValue into LazyDisplayValue on the UI dispatcher. The setter
 * raises PropertyChanged, so bound views follow the displayed count.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class BracketingShootCountState : IntegerCapabilityState<string>
    {
        public BracketingShootCountState(ICapabilityBase<string, uint> capability, uint value) : base(capability, value)
        {
        }

        public override string State => Value.ToString();
    }

    public class BracketingShootCountCapability : IntegerCapabilityBase<string>
    {
        /// <summary>
        /// Backing field for the displayed count; it is written only through the LazyDisplayValue
        /// setter, so each update raises a notification.
        /// </summary>
        private uint _lazyDisplayValue;

        public uint LazyDisplayValue
        {
            get { return this._lazyDisplayValue; }
            set
            {
                this._lazyDisplayValue = value;
                this.OnPropertyChanged(nameof(this.LazyDisplayValue));
            }
        }

        public BracketingShootCountCapability(BellerioManager bellerioManager) : base("BracketingCount", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_BracketingCount)
        {
            this.StateChanged += this.BracketingShootCountCapability_StateChanged;
        }

        private void BracketingShootCountCapability_StateChanged(ICapabilityBase capability, CapabilityChangedEventArgs args)
        {
            // Runs the update on the WPF application dispatcher, since the setter's
            // PropertyChanged feeds bound UI.
            System.Windows.Application.Current.Dispatcher.Invoke(async () =>
            {
                if (this.CurrentValue < this.LazyDisplayValue)
                {
                    await Task.Delay(0);
                }
                // Both paths end by copying CurrentValue, so after the handler runs the displayed
                // count matches the capability's count.
                this.LazyDisplayValue = this.CurrentValue;
            });
        }

        /// <summary>
        /// Yields ten states with raw values 0 to 9, each bound to this capability; the list is
        /// fixed in code and not read from the camera.
        /// </summary>
        protected override IEnumerable<ICapabilityState<string, uint>> GetAvailableStates()
        {
            for (uint i = 0; i < 10; i++)
            {
                yield return new BracketingShootCountState(this, i);
            }
        }
    }
}
