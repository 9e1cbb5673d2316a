/*
 * Exposes the AE bracketing step as an enum capability whose state turns the camera's step text,
 * whole or fractional, into a plain number string.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using System;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class BracketingStepsState : EnumCapabilityState<string>
    {
        public BracketingStepsState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {

        }
        public override string State
        {
            get
            {
                // Lower-cases and splits on '/', so "1/3" gives two parts and "0.7" gives one.
                var fraction = Value.ToLower().Split('/');
                if (fraction.Length == 1)
                {
                    double result;
                    // A single part that parses as a double is returned as written, so "2" stays
                    // "2"; unparseable text becomes "0".
                    return double.TryParse(fraction[0], out result) ? (fraction[0] ?? "") : "0";
                }
                else
                {
                    double numerator, denominator;
                    if (double.TryParse(fraction[0], out numerator) && double.TryParse(fraction[1], out denominator))
                    {
                        // Divides and rounds to one decimal place: "1/3" gives 0.333 and then 0.3,
                        // and "2/3" gives 0.7. A zero denominator returns the numerator, and only
                        // the first two parts are read.
                        return (denominator != 0 ? Math.Round(numerator / denominator, 1) : numerator).ToString();
                    }
                    return "0";
                }
            }
        }
    }
    public class BracketingStepsCapability : EnumCapabilityBase<string>
    {
        public BracketingStepsCapability(BellerioManager bellerioManager) : base("AEBracketingSteps", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_AEBracketingStep, false)
        {

        }
        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new BracketingStepsState(value, this);
        }
    }
}
