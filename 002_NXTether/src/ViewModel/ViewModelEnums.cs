/*
 * Groups enums for message box button sets, white balance modes and auto types, notices, focus
 * touch actions, focus state, error severity and spot white balance result and state.
 */
namespace NXTether.ViewModel
{
    public enum MessageBoxButtonCustom
    {
        Ok = 0,
        SkipUpdateDoItLater = 1,
        ExitNXTetherDoItLater = 2,
        GoToDownloadPageClose = 3,
        UpdateClose = 4,
        OkCancel = 5,
    }

    //WB Modes
    public enum EnumWBModeList
    {
        Auto = 0,
        Natural = 1,
        Sunny = 2,
        Cloudy = 3,
        Shade = 4,
        Incandescent = 5,
        Fluorescent = 6,
        ColorTemperature = 7,
        Flash = 8,
        Preset1 = 9,
        Preset2 = 10,
        Preset3 = 11,
        Preset4 = 12,
        Preset5 = 13,
        Preset6 = 14,
        /// <summary>
        /// Has no explicit value, so it takes 15, one past Preset6.
        /// </summary>
        Sameasphotosettings
    }

    //WB Auto
    public enum EnumWBAuto
    {
        /// <summary>
        /// Implicit values follow declaration order: A0 = 0, A1 = 1, A2 = 2.
        /// </summary>
        A0,
        A1,
        A2
    }

    public enum NotificationType
    {
        Connection,
        Disconnection,
        Warning,
        ImageTransfer,
        Error,
    }

    public enum NoticeType
    {
        Info,
        Warning,
        Error,
        Notice
    }

    public enum FocusTouch
    {
        NoAction,
        MoveFocus,
        MoveAndAutoFocus,
        MoveAutoFocusAndCapture
    }

    public enum FocusType
    {
        None,
        UnCertain,
        UnFocused,
        Focused,
    }

    public enum ErrorType
    {
        Info,
        Warning,
        Error,
        Ignore
    }

    public enum SpotWbResult
    {
        None,
        Good,
        NoGood
    }

    public enum SpotWbState
    {
        /// <summary>
        /// Values run from OFF = 0 to Measure_Failure = 4 in declaration order, so inserting a
        /// member renumbers the later ones.
        /// </summary>
        OFF,
        Waiting,
        Meauring,
        Measure_Success,
        Measure_Failure
    }
}
