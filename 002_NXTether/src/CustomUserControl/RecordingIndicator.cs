using System.Windows;
using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// The recording mark of the live view; its look comes from the template it is given.
    /// </summary>
    public class RecordingIndicator : Control
    {
        static RecordingIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RecordingIndicator), new FrameworkPropertyMetadata(typeof(RecordingIndicator)));
        }
    }
}
