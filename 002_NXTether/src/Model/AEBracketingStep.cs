/*
 * Lists AE bracketing step sizes by position 0 to 11, not by EV amount. For example,
 * AEBracketingStep_1EV has value 3.
 */
namespace NXTether.Model
{
    // kNkMAIDAEBracketingStep
    public enum AEBracketingStep
    {
        AEBracketingStep_1_3EV,
        AEBracketingStep_1_2EV,
        AEBracketingStep_2_3EV,
        AEBracketingStep_1EV,
        AEBracketingStep_4_3EV,
        AEBracketingStep_3_2EV,
        AEBracketingStep_5_3EV,
        AEBracketingStep_2EV,
        AEBracketingStep_3EV,
        AEBracketingStep_7_3EV,
        AEBracketingStep_5_2EV,
        AEBracketingStep_8_3EV
    }
}
