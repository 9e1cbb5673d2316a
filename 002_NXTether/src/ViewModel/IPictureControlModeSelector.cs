/*
 * Exposes a read-only HLG flag whose changes observers follow through INotifyPropertyChanged.
 */
using System.ComponentModel;

namespace NXTether.ViewModel
{
    public interface IPictureControlModeSelector : INotifyPropertyChanged
    {
        bool IsHLG { get; }
    }
}
