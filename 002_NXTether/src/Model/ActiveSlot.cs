/*
 * Lists card slot states 0 to 3, where NoCard is 0 and Slot1_Slot2 is 3.
 */
namespace NXTether.Model
{
    // kNkMAIDActiveSlot
    public enum ActiveSlot
    {
        NoCard,
        Slot1,
        Slot2,
        Slot1_Slot2
    }
}
