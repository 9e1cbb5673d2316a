/*
 * Holds the not-connected hook and the image-capture live-view-off hook, and both have empty
 * bodies.
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        public void LiveView_NotConnected()
        {
        }

        public void LiveView_ImageCaptureLVoff()
        {
        }
       
    }
}
