using System.Windows.Controls;

namespace NXTether.CustomUserControl
{
    /// <summary>
    /// The slider of the compensation popups; its users set only what Slider has.
    /// </summary>
    public class LazySlider : Slider
    {
    }
}
