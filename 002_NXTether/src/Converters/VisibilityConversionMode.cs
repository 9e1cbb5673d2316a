/*
 * Lists four conversion modes, with implicit values 0 through 3 in declared order.
 */
namespace NXTether.Converters
{
    public enum VisibilityConversionMode
    {
        ShowCollapse,
        ShowHide,
        CollapseShow,
        HideShow,
    }
}
