/*
 * Starts contrast autofocus on the camera. CheckCapability marks the command operable only when
 * the manager reports the ContrastAF capability as settable, and Execute sets that capability.
 */
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public sealed class AutoFocusCommand : SdkBaseCommand, ICommand
    {
        public AutoFocusCommand(LvViewModel viewModel) : base(viewModel)
        {

        }

        public override void CheckCapability()
        {
            var result = _bellerioManager.CheckCapability(NXTether.Model.eNkMAIDCapability.kNkMAIDCapability_ContrastAF, Model.eNkMAIDCapOperation.kNkMAIDCapOperation_Set);
            _isOperable = result == Model.eNkMAIDResult.kNkMAIDResult_NoError;
            UpdateExecution();
        }

        /// <summary>
        /// The parameter is ignored, and both numeric arguments are zero.
        /// </summary>
        public override void Execute(object parameter) => _bellerioManager.SetCapability("ContrastAF", 0, 0);
    }
}
