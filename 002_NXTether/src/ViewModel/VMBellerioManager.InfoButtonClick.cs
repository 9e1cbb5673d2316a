/*
 * Handles the info button click; it receives the command parameter and performs no action.
 */
namespace NXTether.ViewModel
{
   public partial class VMBellerioManager
    {
        private void Btn_InfoBtn_Click(object obj)
        {
        }
    }
}
