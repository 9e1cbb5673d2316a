/*
 * A plain data item that pairs an ISO value's display text with a selection flag and raises no
 * change notification.
 */
namespace NXTether.ViewModel
{
   
    public partial class VMBellerioManager
    {
        public class cISOSetting
        {
            public string ISOvalue { get; set; }
            public bool ISOIsSelected { get; set; }
        }
    }
}
