namespace NXTether.Model
{
    /// <summary>
    /// State of the memory card slots.
    /// </summary>
    public enum SelectedSlot
    {
        CardError,
        NoCard,
        NoSpace,
        Single,
        Slot1,
        Slot1_NoSpace,
        Slot1_Slot2,
        Slot1_Slot2_NoSpace,
        Slot2,
        Slot2_NoSpace
    }
}
