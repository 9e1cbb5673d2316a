/*
 * Reloads the automatic ISO state by calling LoadAutomaticIso with a null argument.
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        private void RefreshAutomaticIso()
        {
            LoadAutomaticIso(null);
        }
    }
}
