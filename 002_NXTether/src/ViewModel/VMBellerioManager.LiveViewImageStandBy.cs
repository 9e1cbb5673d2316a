/*
 * Still-image standby hook that LiveView_Statechange calls when photo live view is on; it performs
 * no action.
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        public void LiveView_ImageCaptureStandBy()
        {
        }
    }
}
