/*
 * Small view-model helpers that show notices and tidy UI state. Two error notices go through
 * ShowErrorMessage with fixed codes, and three localized message boxes titled "Bellerio" go
 * through MessageController. Other helpers hide the connection-mode and setting dialogs, reload
 * camera availability, and switch shootingType to continuous from the release image. None returns
 * a value; they work only through fields and properties of the partial class.
 */
namespace NXTether.ViewModel
{
    using System;
    using System.IO;
    using System.Windows;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using NXTether.Common;
    using NXTether.Model;
    using Microsoft.Win32;
    using System.Windows.Threading;
    using NXTether.CustomUserControl;
    using NXTether;
    using NXTether.Properties;
    using Application = System.Windows.Application;

    public partial class VMBellerioManager
    {
        private void ShowNoCameraError()
        {
            // The only difference from ShowMultiSelectionError is the message code, 29 here and 53
            // there; both pass an empty detail string.
            ShowErrorMessage(29, ErrorType.Error, NoticeType.Warning, "");
        }

        private void ShowMultiSelectionError()
        {
            ShowErrorMessage(53, ErrorType.Error, NoticeType.Warning, "");
        }


        private void HideSettingDialogs()
        {
            // Both dialogs are null-checked, so this can be called before either one has been
            // created.
            if ((connModeDlg != null) && (connModeDlg.Visibility == Visibility.Visible))
            {
                // When the camera panel is showing, at most one toggle is cleared: Camera if it is
                // checked, otherwise SaveMedia. If both are checked, SaveMedia stays on.
                if (connModeDlg.CameraPanel.Visibility == Visibility.Visible)
                {
                    if (Ischecked_TglBtn_Camera)
                        Ischecked_TglBtn_Camera = false;
                    else if (Ischecked_TglBtn_SaveMedia)
                        Ischecked_TglBtn_SaveMedia = false;
                }
                // Collapsed hides the dialog and frees its layout space, but keeps the object, so
                // it can be made visible again later.
                connModeDlg.Visibility = Visibility.Collapsed;
            }
            if ((sModeDlg != null))
            {
                if ((sModeDlg.Visibility == Visibility.Visible))
                {
                    sModeDlg.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void RefreshCameraAvailability()
        {
            LoadCameraAvailability(null);
        }

        private void SetContinuousShootingType()
        {
            // ".png" is removed before GetFileName, then "_Black" is removed, so the plain and
            // black icon variants match the same case. For a string form ending in
            // "Images/ReleaseH_Black.png", this gives "ReleaseH_Black" and then "ReleaseH". A null
            // ReleaseImage converts to an empty string, which matches no case. Replace is
            // case-sensitive.
            string strName = Path.GetFileName(Convert.ToString(ReleaseImage).Replace(".png", ""));
            strName = strName.Replace("_Black", "");
            switch (strName)
            {
                case "ReleaseL":
                case "ReleaseH":
                    // shootingType becomes continuous only when bulb is unchecked, the camera is
                    // shooting, and focus shift is not already set. Every other release image, and
                    // every failed condition, leaves shootingType as it was.
                    if (!Ischecked_chk_Bulb && Iscamerashooting && shootingType != NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeFocusShift)
                    {
                        shootingType = NXTether.Common.eNkMAIDShootingType.kNkSDKShootingTypeContinuous;
                    }
                    break;
            }
        }

        private void ShowInsufficientPcSpaceWarning()
        {
            string ErrorMessageTransferPathInvalid = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_FILE_INSUFFICIENT_PC);
            // The title is a literal and does not come from localized resources; only the message
            // body is localized.
            MessageController.ShowMessageBox("Bellerio", ErrorMessageTransferPathInvalid, MessageBoxImage.Exclamation, null);
        }

        private void ShowUnknownError()
        {
            string ErrorMessageUnknown = bellerioManager.getLocalizedString(IDS_ENUM.IDS_ERROR_UNKNOWN);
            MessageController.ShowMessageBox("Bellerio", ErrorMessageUnknown, MessageBoxImage.Exclamation, null);
        }

        private void ShowTransferPathTooLongWarning()
        {
            string ErrorMessageTransferPathInvalid = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_FILE_TRANSFER_PATH_TOO_LONG);
            MessageController.ShowMessageBox("Bellerio", ErrorMessageTransferPathInvalid, MessageBoxImage.Exclamation, null);
        }

    }
}
