/*
 * Reloads the AE lock state by calling LoadAELock with a null argument.
 */
namespace NXTether.ViewModel
{
   
    public partial class VMBellerioManager
    {
        private void RefreshAELock()
        {
            LoadAELock(null);
        }
      
    }
}
