using System.ComponentModel;
using System.Windows.Media;

namespace NXTether.ViewModel
{
    /// <summary>
    /// Provides properties for the UI to user settings for showing focus finder parameters 
    /// </summary>
    public interface IGridSettings : INotifyPropertyChanged
    {
        Color GridDrawColor { get; set; }
        double GridDrawThickness { get; set; }
        int GridHorizontalLines { get; set; }
        int GridVerticalLines { get; set; }
        bool ShowDiagonals { get; set; }
        bool ShowGuidelines { get; set; }

        /// <summary>
        /// Loads the user's last setting
        /// </summary>
        /// <param name="settings"></param>
        void LoadSettings(IGridSettings settings);
    }
}
