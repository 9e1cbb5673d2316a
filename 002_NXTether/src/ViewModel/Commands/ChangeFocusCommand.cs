/*
 * Drives manual focus by a signed step count taken from the command parameter. Execution is
 * refused while live view is off, while the camera is capturing, recording or focus-shift
 * shooting, or during spot white balance. Each of these flags has a PropertyChanged subscription
 * that re-runs UpdateExecution, and CheckCapability sets _isOperable from the MFDrive capability
 * check.
 */
using NXTether.Model;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public sealed class ChangeFocusCommand : SdkBaseCommand, ICommand
    {
        public ChangeFocusCommand(LvViewModel viewModel) : base(viewModel)
        {
            RegisterEvents();
        }

        /// <summary>
        /// Runs as async void from the constructor, so the constructor returns at the first await
        /// and the later subscriptions happen afterwards, outside its control.
        /// </summary>
        private async void RegisterEvents()
        {
            _lvViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(LvViewModel.IsLiveViewOn))
                {
                    UpdateExecution();
                }
            };

            _lvViewModel.VMBellerioManager.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(VMBellerioManager.IsCapturing) || e.PropertyName == nameof(VMBellerioManager.IsRecording) || e.PropertyName == nameof(VMBellerioManager.IsFocusShiftShootingFromCamera))
                {
                    UpdateExecution();
                }
            };

            // The TouchNavigation handler is attached only after a one-second delay, so spot white
            // balance changes in that first second raise no update.
            await Task.Delay(1000);
            _lvViewModel.TouchNavigation.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(TouchNavigation.IsSpotWhiteBalance))
                {
                    UpdateExecution();
                }
            };
            // Re-evaluates once every subscription is in place, picking up any state that changed
            // before the handlers existed.
            UpdateExecution();
        }

        public override bool CanExecute(object parameter)
        {
            if (!_lvViewModel.IsLiveViewOn || _lvViewModel.VMBellerioManager.IsCapturing || _lvViewModel.VMBellerioManager.IsRecording || _lvViewModel.VMBellerioManager.IsFocusShiftShootingFromCamera || _lvViewModel.TouchNavigation.IsSpotWhiteBalance)
            {
                return false;
            }

            // A non-int parameter, including null, disables the command before the base check
            // runs.
            return parameter is int value && base.CanExecute(value);

        }

        public override void CheckCapability()
        {
            var result = _bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_MFDrive, eNkMAIDCapOperation.kNkMAIDCapOperation_Set);
            _isOperable = result == eNkMAIDResult.kNkMAIDResult_NoError;
            UpdateExecution();
        }

        public override void Execute(object parameter)
        {
            if (parameter is int i)
            {
                // Sign selects direction and magnitude the step count: -3 gives direction 0, step
                // 3; 5 gives direction 1, step 5; 0 gives direction 0, step 0.
                uint direction = (uint)(i > 0 ? 1 : 0);
                int step = Math.Abs(i);
                _bellerioManager.SetFocusAdjustment(step, direction);
            }
        }
    }
}
