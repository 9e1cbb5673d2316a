/*
 * Reloads the ISO setting by calling LoadISO with a null argument.
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        private void RefreshISO()
        {
            LoadISO(null);
        }
    }
}
