using System.Windows.Input;

namespace NXTether.ViewModel
{
    /// <summary>
    /// Provides properties for the UI to user settings for Shortcut key bindings 
    /// </summary>
    public interface IShortCutSettings
    {
        bool UseShortCutKey { get; set; }
        bool UseAltModifier { get; set; }
        bool UseCtrlModifier { get; set; }
        bool UseShiftModifier { get; set; }
        ModifierKeys Modifier { get; }
        string Key { get; set; } 

        /// <summary>
        /// Used to load settings from a previously saved copy of the object
        /// </summary>
        /// <param name="settings"></param>
        void LoadSettings(IShortCutSettings settings);
    }
}
