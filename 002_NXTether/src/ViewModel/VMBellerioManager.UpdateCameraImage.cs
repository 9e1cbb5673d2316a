/*
 * The camera image update hook takes an image string and does nothing with it.
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
      
        private void UpdateCameraImage(string Image)
        {
        }
    }
}
