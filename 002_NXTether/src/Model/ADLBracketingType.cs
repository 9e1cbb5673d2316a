/*
 * Lists ADL bracketing types with implicit values in declared order, so ADLBracketingType_0 is 5,
 * not 0.
 */
namespace NXTether.Model
{
    // kNkMAIDADLBracketingType
    public enum ADLBracketingType
    {
        ADLBracketingType_2,
        ADLBracketingType_3,
        ADLBracketingType_4,
        ADLBracketingType_5,
        ADLBracketingType_5_Max_ExHi2,
        ADLBracketingType_0
    }
}
