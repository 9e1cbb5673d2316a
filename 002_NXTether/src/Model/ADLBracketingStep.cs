/*
 * Lists ADL bracketing steps with implicit values 0 to 6, starting at Auto.
 */
namespace NXTether.Model
{
    // kNkMAIDADLBracketingStep
    public enum ADLBracketingStep
    {
        Auto,
        Low,
        Normal,
        High,
        ExtraHigh_Plus,
        ExtraHigh_1,
        ExtraHigh_2
    }
}
