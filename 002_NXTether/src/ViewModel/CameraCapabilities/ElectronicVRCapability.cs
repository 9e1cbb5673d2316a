/*
 * Presents the ElectronicVR on/off capability with localized text: both Title and the current
 * state's name come from BellerioManager's string table.
 */
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class ElectronicVRCapability : BoolCapabilityBase, IBoolCapabilityBase
    {
        public string Title => BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ELECTRONICVRVC_TITLE);

        public ElectronicVRCapability(BellerioManager bellerioManager)
            : base("ElectronicVR", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_ElectronicVR)
        {
        }

        /// <summary>
        /// True maps to the ON string id, and false maps to the OFF one.
        /// </summary>
        public override string CurrentStateName => BellerioManager.GetLocalizedString(CurrentState ? IDS_ENUM.IDS_ELECTRONICVRVC_VALUE_ON : IDS_ENUM.IDS_ELECTRONICVRVC_VALUE_OFF);
    }
}
