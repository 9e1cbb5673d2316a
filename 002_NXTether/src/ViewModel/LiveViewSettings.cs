/*
 * Holds an editable copy of the live view grid overlay and touch-focus settings. GetSettings
 * copies the current values from the manager's live view model and snapshots them into a private
 * backup. While ShowPreview is on, each grid setter also pushes its new value into the live image
 * properties, so the change shows at once. ApplySettings writes everything back, and
 * RevertSettings reloads the backup. GetSettings must run before RevertSettings or before preview
 * is turned off, because both rely on the backup it fills.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using NXTether.ViewModel.Commands;

namespace NXTether.ViewModel
{
    /// <inheritdoc />
    public class LiveViewSettings : IGridSettings, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults apply until LoadSettings or GetSettings overwrites them: a light grey of
        /// 200,200,200, a thickness of 1 and three lines each way.
        /// </summary>
        private Color _gridDrawColor = Color.FromRgb(200, 200, 200);
        private double _gridDrawThickness = 1;
        private int _gridHorizontalLines = 3;
        private int _gridVerticalLines = 3;
        private bool _showDiagonals;

        /// <summary>
        ///     Controls the preview of the settings on the LiveView.
        /// </summary>
        private bool _showPreview = true;

        /// <summary>
        /// Only stored and notified. Unlike the grid setters, it never forwards to the live image
        /// properties, so a change reaches the live view only through a later full LoadSettings.
        /// </summary>
        private bool _showGuidelines = true;

        public LiveViewSettings(LiveImageProps liveImageProps)
        {
            _settings = liveImageProps;
            if (liveImageProps != null)
            {
                // The backup is a detached instance built with null, so its setters change only
                // its own fields. It has no backup of its own, and neither does any instance
                // created with null.
                _backup = new LiveViewSettings(null);
            }

            ChangeGridColorCommand = new ChangeGridColorCommand(this);
        }

        /// <summary>
        ///     A collection of the possible list options for FocusTouch.
        /// </summary>
        public IEnumerable<FocusTouch> FocusTouchList
        {
            get
            {
                yield return FocusTouch.MoveFocus;
                yield return FocusTouch.MoveAndAutoFocus;
                yield return FocusTouch.MoveAutoFocusAndCapture;
                yield return FocusTouch.NoAction;
            }
        }

        /// <summary>
        ///     A collection of the possible numbers of grid lines that exist in the GUI.
        /// </summary>
        public IEnumerable<int> GridLinesList => Enumerable.Range(0, 13);

        /// <summary>
        ///     A collection of the possible grid line thicknesses that exist in the GUI.
        /// </summary>
        public IEnumerable<double> GridThicknessList => Enumerable.Range(1, 10).Select(x => (double)x);

        public ChangeGridColorCommand ChangeGridColorCommand { get; }

        public FocusTouch FocusTouch
        {
            get => _focusTouch;
            set
            {
                // The early return stops PropertyChanged from firing on writes that change
                // nothing. FocusTouch is never previewed and is written back only by
                // ApplySettings.
                if (value == _focusTouch) return;
                _focusTouch = value;
                OnPropertyChanged();
            }
        }

        public Color GridDrawColor
        {
            get => _gridDrawColor;
            set
            {
                if (value == _gridDrawColor) return;
                _gridDrawColor = value;
                OnPropertyChanged();
                // The value is forwarded only after the notification and only while preview is on;
                // with preview off the edit stays local until ApplySettings. The other grid
                // setters follow the same pattern.
                if (ShowPreview && _settings != null) _settings.GridDrawColor = GridDrawColor;
            }
        }

        public double GridDrawThickness
        {
            get => _gridDrawThickness;
            set
            {
                if (value == _gridDrawThickness) return;
                _gridDrawThickness = value;
                OnPropertyChanged();
                if (ShowPreview && _settings != null) _settings.GridDrawThickness = GridDrawThickness;
            }
        }

        public int GridHorizontalLines
        {
            get => _gridHorizontalLines;
            set
            {
                if (value == _gridHorizontalLines) return;
                _gridHorizontalLines = value;
                OnPropertyChanged();
                if (ShowPreview && _settings != null) _settings.GridHorizontalLines = GridHorizontalLines;
            }
        }

        public int GridVerticalLines
        {
            get => _gridVerticalLines;
            set
            {
                if (value == _gridVerticalLines) return;
                _gridVerticalLines = value;
                OnPropertyChanged();
                if (ShowPreview && _settings != null) _settings.GridVerticalLines = GridVerticalLines;
            }
        }

        public bool ShowDiagonals
        {
            get => _showDiagonals;
            set
            {
                if (value == _showDiagonals) return;
                _showDiagonals = value;
                OnPropertyChanged();
                if (ShowPreview && _settings != null) _settings.ShowDiagonals = ShowDiagonals;
            }
        }

        public bool ShowPreview
        {
            get => _showPreview;
            set
            {
                if (value == _showPreview) return;
                _showPreview = value;
                OnPropertyChanged();
                // Null is a valid settings object
                if (_settings != null)
                {
                    // Turning preview on pushes all the current edits at once. Turning it off
                    // shows the backup, so the live view drops back to the values it had before
                    // editing.
                    if (value == true)
                        _settings.LoadSettings(this);
                    else
                        _settings.LoadSettings(_backup);
                }
            }
        }

        public bool ShowGuidelines
        {
            get => _showGuidelines;
            set
            {
                if (value == _showGuidelines) return;
                _showGuidelines = value;
                OnPropertyChanged();
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies the six grid values through the setters, so each one notifies and, with preview
        /// on, is also forwarded. FocusTouch and ShowPreview are not copied.
        /// </summary>
        public void LoadSettings(IGridSettings settings)
        {
            GridDrawColor = settings.GridDrawColor;
            GridDrawThickness = settings.GridDrawThickness;
            GridHorizontalLines = settings.GridHorizontalLines;
            GridVerticalLines = settings.GridVerticalLines;
            ShowDiagonals = settings.ShowDiagonals;
            ShowGuidelines = settings.ShowGuidelines;
        }

        public void GetSettings(VMBellerioManager manager)
        {
            // Loading goes through the setters, so with preview on these same values are also
            // written to the live image properties.
            LoadSettings(manager.LvViewModel.LiveImageProps);
            FocusTouch = manager.LvViewModel.FocusTouch;

            // The snapshot is taken after loading, so the backup and the saved preview flag hold
            // the live view's values from before any edits.
            previewAtLvBackup = ShowPreview;
            _backup.LoadSettings(this);
        }

        public void ApplySettings(VMBellerioManager manager)
        {
            manager.LvViewModel.LiveImageProps.LoadSettings(this);
            manager.LvViewModel.FocusTouch = FocusTouch;
        }

        public void RevertSettings()
        {
            // Restoring the flag may itself load this instance or the backup into the live image
            // properties. The next line then loads the backup regardless, so the live view always
            // ends on the snapshot.
            ShowPreview = previewAtLvBackup;
            _settings.LoadSettings(_backup);
        }

        #region privates
        private bool previewAtLvBackup;

        /// <summary>
        ///     Given as a backup before any changes are made if <see cref="ShowPreview" /> is enabled.
        /// </summary>
        private readonly IGridSettings _backup;

        /// <summary>
        ///     For us to update the LiveView. This is is used when <see cref="ShowPreview" /> is enabled. Clicking cancel will
        ///     revert this back to backup.
        /// </summary>
        private readonly IGridSettings _settings;
        /// <summary>
        /// This touch-focus mode is the default until GetSettings copies the live view model's
        /// value.
        /// </summary>
        private FocusTouch _focusTouch = FocusTouch.MoveAndAutoFocus;
        #endregion
    }
}
