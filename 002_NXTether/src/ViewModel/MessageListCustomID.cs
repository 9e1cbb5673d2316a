namespace NXTether.ViewModel
{
    /// <summary>
    /// Messages of the sign-in and sign-out that CheckDialogBoxCustom shows, named by id; the value
    /// is the id its constructor switches on.
    /// </summary>
    public enum MessageListCustomID
    {
        IDS_LOGOUT_MESSAGE = 7,
        IDS_LOGOUT_COMPLETE_MESSAGE = 8,
        IDS_LOGOUT_CAMERA_ERROR_MESSAGE_RECORDING_SEND = 9,
        IDS_SSP_AUTH_SYS_ERR_MSG_CLICK_CLOSE = 10,
        IDS_SHOW_NIKONID_MESSAGE = 11
    }
}
