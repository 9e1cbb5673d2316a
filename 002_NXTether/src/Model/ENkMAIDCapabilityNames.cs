/*
 * CapabilityName strips the kNkMAIDCapability_ prefix from a member's name, so each member must
 * spell its dictionary key exactly, as in WhiteBalance.
 */
namespace NXTether.Model
{
    /// <summary>
    /// Capabilities addressed by their CapabilityDictionary names.
    /// </summary>
    public enum ENkMAIDCapability
    {
        kNkMAIDCapability_ExposureComp,
        kNkMAIDCapability_LiveViewImageSize,
        kNkMAIDCapability_LiveViewZoomArea,
        kNkMAIDCapability_SettingMode,
        kNkMAIDCapability_ShutterSpeed,
        kNkMAIDCapability_WhiteBalance,
        kNkMAIDCapability_WhiteBalanceFluorescent
    }
}
