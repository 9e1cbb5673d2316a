/*
 * Names the camera shooting types with explicit codes 1 through 10. No member has value 0, so a
 * default-initialized variable of this type matches none of them.
 */
namespace NXTether.Common
{
    public enum eNkMAIDShootingType
    {
        kNkSDKShootingTypeSingle = 1,
        kNkSDKShootingTypeContinuous = 2,
        kNkSDKShootingTypeInterval = 3,
        kNkSDKShootingTypeSelfTimer = 4,
        kNkSDKShootingTypeBULB = 5,
        kNkSDKShootingTypeBULBInterval = 6,
        kNkSDKShootingTypeFocusShift = 7,
        kNkSDKShootingTypePixelShift = 8,
        kNkSDKShootingTypeTimeLaspe = 9,
        kNkSDKShootingTypeTimeLaspeBulb = 10,
    }
}
