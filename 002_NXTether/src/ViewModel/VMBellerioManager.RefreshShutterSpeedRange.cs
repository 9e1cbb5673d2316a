/*
 * Reloads flicker reduction together with shutter speed. Then, if the shutter speed toggle is
 * checked, it sets the dialog title to the localized name and range, for example Title (Min -
 * Max).
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        private void RefreshShutterSpeedRange()
        {
            LoadFlickerReductionwithShutterSpeed(null);

            if (Ischecked_TglBtn_ShutterSpeed)
                sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_SHUTTERSPEEDVC_TITLE) + " (" + MinShutterspeed + " - " + MaxShutterspeed + ")";
        }
    }
}
