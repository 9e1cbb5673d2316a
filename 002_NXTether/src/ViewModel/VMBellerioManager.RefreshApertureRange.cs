/*
 * When aperture mode is checked, the dialog title becomes the localized aperture title plus the
 * range, for example Title (Min - Max).
 */
namespace NXTether.ViewModel
{
   
    public partial class VMBellerioManager
    {
        private void RefreshApertureRange()
        {
            if (IscheckedAperature)
            {
                sModeDlg.txt_SettingModeName.Text = bellerioManager.getLocalizedString(NXTether.Model.IDS_ENUM.IDS_APERTUREVC_TITLE) + " (" + MinAperture + " - " + MaxAperture + ")";
            }
        }
    }
}
