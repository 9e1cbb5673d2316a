/*
 * Ends autofocus tracking. The command counts as operable only when the TrackingAFArea capability
 * can be set, and executing calls SetAFTracking with all-zero arguments.
 */
using NXTether.Model;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public sealed class EndAutoFocusCommand : SdkBaseCommand, ICommand
    {
        public EndAutoFocusCommand(LvViewModel lvViewModel) : base(lvViewModel)
        {
        }

        public override void CheckCapability()
        {
            eNkMAIDResult result = _bellerioManager.CheckCapability(eNkMAIDCapability.kNkMAIDCapability_TrackingAFArea, eNkMAIDCapOperation.kNkMAIDCapOperation_Set);
            _isOperable = result == eNkMAIDResult.kNkMAIDResult_NoError;
            UpdateExecution();
        }

        /// <summary>
        /// The parameter is ignored.
        /// </summary>
        public override void Execute(object parameter) => _bellerioManager.SetAFTracking(0, 0, 0);
    }
}
