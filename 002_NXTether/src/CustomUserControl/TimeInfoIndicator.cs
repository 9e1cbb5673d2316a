using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// The time display of the live-view info bar; the info bar hides it through
    /// Extensions.Apperance.TertiaryVisible when the bar is narrow.
    /// </summary>
    public class TimeInfoIndicator : Control
    {
    }
}
