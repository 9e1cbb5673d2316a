/*
 * Holds one keyboard shortcut choice: an on/off switch, three modifier flags and a key name.
 * Modifier is derived from the switch and the flags rather than stored. Every flag setter raises
 * change notification for itself and for Modifier, so bindings to the combined value stay current.
 * LoadSettings copies another IShortCutSettings into this one through the same setters, so loaded
 * values notify the view just as user edits do.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using NXTether.Model;
using NXTether.ViewModel;

namespace NXTether.ViewModel
{
    public class ShortCutSettings : IShortCutSettings, INotifyPropertyChanged {
        private bool _useShortCutKey;
        private bool _useAltModifier;
        private bool _useCtrlModifier;
        private bool _useShiftModifier;
        private string _key;

        /// <summary>
        /// Turning the shortcut off does not clear the modifier flags or the key. Modifier just
        /// reports None while it is off, so turning it back on restores the earlier combination.
        /// </summary>
        public bool UseShortCutKey
        {
            get { return _useShortCutKey; }
            set
            {
                if (value == _useShortCutKey)
                {
                    return;
                }

                _useShortCutKey = value;
                OnPropertyChanged();
                // Modifier has no setter or field of its own, so it must be announced by name here
                // whenever one of its inputs changes.
                OnPropertyChanged(nameof(Modifier));
            }
        }

        public bool UseAltModifier
        {
            get { return _useAltModifier; }
            set
            {
                if (value == _useAltModifier)
                {
                    return;
                }

                _useAltModifier = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Modifier));
            }
        }

        public bool UseCtrlModifier
        {
            get { return _useCtrlModifier; }
            set
            {
                if (value == _useCtrlModifier)
                {
                    return;
                }

                _useCtrlModifier = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Modifier));
            }
        }

        public bool UseShiftModifier
        {
            get { return _useShiftModifier; }
            set
            {
                if (value == _useShiftModifier)
                {
                    return;
                }

                _useShiftModifier = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(Modifier));
            }
        }

        /// <summary>
        /// Combines the three flags into one ModifierKeys value, giving None whenever the shortcut
        /// is off. For example, Ctrl and Shift on with Alt off fails the first two tests, matches
        /// the third and gives Control | Shift. Each of the eight flag combinations lands in
        /// exactly one branch or the final None.
        /// </summary>
        public ModifierKeys Modifier
        {
            get
            {
                if (!UseShortCutKey)
                {
                    return ModifierKeys.None;
                }
                if (UseCtrlModifier && UseAltModifier && UseShiftModifier)
                {
                    return ModifierKeys.Alt | ModifierKeys.Control | ModifierKeys.Shift;
                }
                if (UseCtrlModifier && UseAltModifier && !UseShiftModifier)
                {
                    return ModifierKeys.Alt | ModifierKeys.Control;
                }
                if (UseCtrlModifier && !UseAltModifier && UseShiftModifier)
                {
                    return ModifierKeys.Control | ModifierKeys.Shift;
                }
                if (!UseCtrlModifier && UseAltModifier && UseShiftModifier)
                {
                    return ModifierKeys.Alt | ModifierKeys.Shift;
                }
                if (UseCtrlModifier && !UseAltModifier && !UseShiftModifier)
                {
                    return ModifierKeys.Control;
                }
                if (!UseCtrlModifier && UseAltModifier && !UseShiftModifier)
                {
                    return ModifierKeys.Alt;
                }
                if (!UseCtrlModifier && !UseAltModifier && UseShiftModifier)
                {
                    return ModifierKeys.Shift;
                }
                // Reached only when the shortcut is on but no modifier flag is set.
                return ModifierKeys.None;
            }
        }

        /// <summary>
        /// Held as plain text and not checked against any list of key names, so null, empty or
        /// unknown names are stored as given.
        /// </summary>
        public string Key
        {
            get { return _key; }
            set
            {
                if (value == _key)
                {
                    return;
                }

                _key = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Copies each value through the public setters, so unchanged values raise nothing and
        /// changed ones notify as usual. Order does not affect the final Modifier, since it is
        /// computed on read. A null argument throws NullReferenceException on the first line,
        /// before anything is copied.
        /// </summary>
        public void LoadSettings(IShortCutSettings settings)
        {
            UseShortCutKey = settings.UseShortCutKey;
            UseCtrlModifier = settings.UseCtrlModifier;
            UseAltModifier = settings.UseAltModifier;
            UseShiftModifier = settings.UseShiftModifier;
            Key = settings.Key;
        }
    }
}
