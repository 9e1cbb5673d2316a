/*
 * Wraps an auto ISO on/off flag as a boolean capability for whichever capability id the caller
 * passes, with a fixed ON/OFF name.
 */
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class AutoISOCapability : BoolCapabilityBase
    {
        public AutoISOCapability(global::NXTether.Model.BellerioManager bellerioManager, global::NXTether.Model.eNkMAIDCapability capability) : base("ISOAuto", bellerioManager, capability)
        {

        }

        public override string CurrentStateName => this.CurrentState == false ? "OFF" : "ON";

        /// <summary>
        /// Picks the photo auto ISO title only when the id is the ISO control capability; any other
        /// id gets the movie M-mode automatic sensitivity title.
        /// </summary>
        public string AutoISOTitle => this._capability == eNkMAIDCapability.kNkMAIDCapability_IsoControl ?
                    BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_AUTO_TITLE) : BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ISOVC_VIDEO_AUTOMATIC_SENSITIVITYCONTROL_MMODE);
    }
}
