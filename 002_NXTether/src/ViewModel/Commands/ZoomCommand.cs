/*
 * Steps the live view zoom through the list of zoom areas read from the camera. LoadCapability
 * fetches the current index and the valid-range strings, and CheckCapability records whether the
 * zoom can be set. CanExecute uses both together with the live view, capture, recording and
 * focus-shift flags. Execute converts a step parameter into a target index through ToggleIndex,
 * clamps it and writes it to the camera; on success it updates CurrentIndex, the view model's zoom
 * text and the manager's zoom area. Property changes on the view model and the manager re-run
 * UpdateExecution, so command availability follows those flags.
 */
namespace NXTether.ViewModel.Commands
{
    using System;

    public sealed class ZoomCommand : SdkBaseCommand, System.Windows.Input.ICommand
    {
        private string[] _availableZooms;

        #region ctor
        public ZoomCommand(LvViewModel lvViewModel) : base(lvViewModel)
        {
            // Re-evaluates availability when live view turns on or off; together with the handler
            // below, this covers every flag CanExecute reads from outside the command.
            lvViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(lvViewModel.IsLiveViewOn))
                {
                    UpdateExecution();
                }
            };
            lvViewModel.VMBellerioManager.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(lvViewModel.VMBellerioManager.IsCapturing)
                    || e.PropertyName == nameof(lvViewModel.VMBellerioManager.IsRecording) 
                    || e.PropertyName == nameof(lvViewModel.VMBellerioManager.IsFocusShiftShootingFromCamera))
                {
                    UpdateExecution();
                }
            };
        }
        #endregion
        /// <summary>
        /// Zoom.
        /// </summary>
        public int CurrentIndex { get; private set; }

        /// <summary>
        /// load the capability.
        /// </summary>
        public override void LoadCapability()
        {
            int currentZoom;
            string[] zoomValidRanages;
            // On success the list and index replace the old ones, and availability requires the
            // index to fall inside that list: with four entries, indices 0 to 3 are valid and 4 is
            // not.
            if (_bellerioManager.GetCapability(out currentZoom, out zoomValidRanages, "LiveViewZoomArea") == Model.eNkMAIDResult.kNkMAIDResult_NoError)
            {
                CurrentIndex = currentZoom;
                int length = zoomValidRanages.Length;
                _availableZooms = zoomValidRanages;
                _isAvailable = CurrentIndex >= 0 && CurrentIndex < zoomValidRanages.Length;
            }
            else
            {
                // On failure the list is cleared, and CanExecute then returns false for any int
                // parameter.
                _isAvailable = false;
                _availableZooms = null;
                CurrentIndex = 0;
            }

            UpdateExecution();
        }
        /// <summary>
        /// Check the capability
        /// </summary>
        public override void CheckCapability()
        {
            // Only a NoError result marks the zoom as operable; any other result disables setting
            // it.
            var res = _bellerioManager.CheckCapability(Model.eNkMAIDCapability.kNkMAIDCapability_LiveViewZoomArea, Model.eNkMAIDCapOperation.kNkMAIDCapOperation_Set);
            _isOperable = res == Model.eNkMAIDResult.kNkMAIDResult_NoError;
            UpdateExecution();
        }
        /// <summary>
        /// CanExecute.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (!base.CanExecute(parameter) || 
                !_lvViewModel.IsLiveViewOn ||
                _lvViewModel.VMBellerioManager.IsCapturing ||
                _lvViewModel.VMBellerioManager.IsRecording ||
                _lvViewModel.VMBellerioManager.IsFocusShiftShootingFromCamera)
            {
                return false;
            }

            if (parameter is int)
            {
                var toCompute = (int)parameter;
                if (_availableZooms == null) return false;
                // The camera index is mapped through ToggleIndex before the step is added, so
                // steps move in the mirrored order; a parameter of 0 means reset and skips the
                // range check.
                var requestedIndex = this.ToggleIndex(this.CurrentIndex) + toCompute;
                if (toCompute != 0)
                {
                    if (requestedIndex < 0 || requestedIndex >= this._availableZooms.Length) return false;
                }
                return base.CanExecute(parameter);
            }

            throw new InvalidOperationException("Command parameter should be an integer value");
        }
        /// <summary>
        /// Execute.
        /// </summary>
        public override void Execute(object parameter)
        {
            int newIndex;
            try
            {
                if (parameter is int)
                {
                    var toCompute = (int)parameter;
                    // A parameter of 0 jumps straight to index 0. Otherwise the step is added in
                    // toggled order: with five zooms and CurrentIndex 2, ToggleIndex gives 3,
                    // adding 1 gives 4, and that maps back to index 1.
                    newIndex = toCompute == 0 ? 0 : this.ToggleIndex(this.CurrentIndex) + toCompute;

                    // Clamping holds out-of-range steps at the ends of the list instead of
                    // failing.
                    if (newIndex < 0) newIndex = 0;
                    else if (newIndex >= this._availableZooms.Length) newIndex = this._availableZooms.Length - 1;
                    newIndex = this.ToggleIndex(newIndex);

                    // CurrentIndex and the zoom text change only after the camera accepts the new
                    // index. Any exception is swallowed below and leaves them as they were, and
                    // finally still refreshes availability.
                    var result = _bellerioManager.SetCapability("LiveViewZoomArea", (uint)newIndex, (double)0);
                    if (result == Model.eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        CurrentIndex = newIndex;
                        _lvViewModel.CurrentZoom = this._availableZooms[this.CurrentIndex];
                        _lvViewModel.VMBellerioManager.GetLiveViewZoomArea();
                    }
                }
            }
            catch (Exception)
            {
                //Don't do anything
            }
            finally
            {
                UpdateExecution();
            }
            return;
        }

        #region helperMethod

        /// <summary>
        /// Keeps 0 fixed and mirrors every other index as Length minus index, so with five entries
        /// 1 and 4 swap, as do 2 and 3. Applying it twice returns the original index, which Execute
        /// uses to convert back.
        /// </summary>
        private int ToggleIndex(int index)
        {
            if (index == 0)
            {
                return 0;
            }
            else
            {
                return this._availableZooms.Length - index;
            }
        }

        #endregion
    }
}
