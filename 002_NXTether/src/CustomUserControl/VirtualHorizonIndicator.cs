using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// The roll or pitch indicator of the live view; its look comes from the template it is given.
    /// </summary>
    public class VirtualHorizonIndicator : Control
    {
    }
}
