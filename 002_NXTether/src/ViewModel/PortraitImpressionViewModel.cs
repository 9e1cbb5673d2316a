/*
 * Brightness and hue of the portrait impression balance, for photo or movie. A new value set by
 * the user, by a command or from a loaded settings file is sent to the camera through the balance
 * data set, together with the live-view mode and the balance mode that is active. When the camera
 * reports a data set for that live-view mode and balance mode, its values are taken over without
 * being sent back.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.ViewModel.Commands;

namespace NXTether.ViewModel
{
    public class PortraitImpressionViewModel : INotifyPropertyChanged
    {
        private readonly uint _liveViewMode;
        private int _brightness;
        private int _hue;

        /// <param name="balanceCapability">The photo or movie balance, whose state gives the mode.</param>
        /// <param name="dataSetCapability">The data set that carries brightness and hue.</param>
        /// <param name="isMovie">True for the movie balance; the data set names it as live-view mode 1.</param>
        public PortraitImpressionViewModel(PortraitImpressionBalanceCapability balanceCapability, PortraitImpressionBalanceDataSetCapability dataSetCapability, bool isMovie)
        {
            BalanceCapability = balanceCapability;
            DataSetCapability = dataSetCapability;
            _liveViewMode = isMovie ? 1u : 0u;
            ChangeBrightnessCommand = new ChangeBrightnessCommand(this);
            ChangeHueCommand = new ChangeHueCommand(this);

            DataSetCapability.StateChanged += (s, e) => TakeCameraValues();
            // Another balance mode has its own brightness and hue, which the camera is asked for.
            BalanceCapability.StateChanged += (s, e) =>
            {
                DataSetCapability.OnCapabilityStateChange();
                TakeCameraValues();
            };
        }

        public PortraitImpressionBalanceCapability BalanceCapability { get; }
        public PortraitImpressionBalanceDataSetCapability DataSetCapability { get; }
        public ChangeBrightnessCommand ChangeBrightnessCommand { get; }
        public ChangeHueCommand ChangeHueCommand { get; }

        public int Brightness
        {
            get => _brightness;
            set
            {
                if (value == _brightness)
                {
                    return;
                }
                _brightness = value;
                OnPropertyChanged();
                SendToCamera();
            }
        }

        public int Hue
        {
            get => _hue;
            set
            {
                if (value == _hue)
                {
                    return;
                }
                _hue = value;
                OnPropertyChanged();
                SendToCamera();
            }
        }

        /// <summary>
        /// The balance mode of the active state, 0 when none is active.
        /// </summary>
        private uint Mode => (BalanceCapability?.CurrentState as PortraitImpressionBalanceState)?.Mode ?? 0;

        private void SendToCamera()
        {
            if (DataSetCapability != null && DataSetCapability.IsFuctional)
            {
                DataSetCapability.SetState($"{_liveViewMode},{Mode},{Brightness},{Hue}", CapabilityChangedSource.UserInteraction);
            }
        }

        private void TakeCameraValues()
        {
            if (!(DataSetCapability.CurrentState is PortraitImpressionBalanceDataSet state)
                || state.LiveViewMode != _liveViewMode || state.Mode != Mode)
            {
                return;
            }
            if (state.Brightness != _brightness)
            {
                _brightness = state.Brightness;
                OnPropertyChanged(nameof(Brightness));
            }
            if (state.Hue != _hue)
            {
                _hue = state.Hue;
                OnPropertyChanged(nameof(Hue));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
