using NkLoginCLI;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        /// <summary>
        /// The account client that signs the user in and out.
        /// </summary>
        public BellerioIDLoginCLI cBellerioIDLoginCLI = new BellerioIDLoginCLI();
    }
}
