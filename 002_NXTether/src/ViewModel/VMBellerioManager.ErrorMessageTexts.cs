/*
 * Maps a numeric MID from connection, shooting and transfer events to status-bar text and popup
 * boxes, and turns combo box indices from the options UI into the strings they stand for.
 * ShowErrorMessage clears the per-category message fields, picks a case by MID, and acts only when
 * the errorType and noticeType pair matches the one that case expects. A matching case writes one
 * category field and then copies it into txt_StatusMessage, shows a modal box, or both. The
 * remaining members read the language from the registry, look up the live view image size
 * capability, rebuild Installedsoftwares after the user picks an executable, and fill the shortcut
 * key list. All of them work through fields of this partial class, such as txt_StatusMessage,
 * Installedsoftwares, SoftwareIndex and _shortcut, that other parts of the class also read.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using NXTether.Common;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Win32;
using System.IO;
using System;
using System.Linq;
using NXTether.Model;
using BellerioManager = NXTether.Model.BellerioManager;

namespace NXTether.ViewModel
{
    /** @brief Bellerio Manager View Model class. 
    * This class contains the Properties and Methods for the Bellerio Manager View Model operations.
    **/
    public partial class VMBellerioManager: INotifyPropertyChanged,IPopupHost
    {
        #region Public Methods and functions

        /// <summary>
        /// Error message implementation for shooting operation
        /// </summary>
        /// <param name="MID"></param>
        /// <param name="errorType"></param>
        /// <param name="noticeType"></param>
        /// <param name="strErrorMsg"></param>
        public void ShowErrorMessage(object MID, ErrorType errorType, NoticeType noticeType, string strErrorMsg = "")
        {
            // The category fields are blanked on every call, so after the switch each one holds
            // either the text set by this call or an empty string. strTakePictureErrorMsg is not
            // blanked here, so it keeps whatever an earlier call wrote until a shooting case sets
            // it again.
            strForwardingErrorMsg = string.Empty; 
            strConnectionErrorMsg = string.Empty; 
            strForwardingErrorMsg = string.Empty; 
            strOthersErrorMsg = string.Empty;
            // Convert.ToInt32 accepts a boxed number or a numeric string. A null MID converts to 0
            // and reaches the default branch, while a non-numeric string throws FormatException
            // before any case runs.
            switch (Convert.ToInt32(MID))
            {
                // Cases 1 to 8 write strConnectionErrorMsg. Each case checks for one exact
                // errorType and noticeType pair. For example, MID 1 sent with Error and Warning
                // instead of Ignore and Notice matches no branch and leaves the status text
                // unchanged.
                case 1:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            // Notice-level connection cases only update the status bar and show no
                            // popup.
                            strConnectionErrorMsg = "Camera not detected";
                            txt_StatusMessage = strConnectionErrorMsg;
                        }
                        break;
                    }
                case 2:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            strConnectionErrorMsg = "Please connect the camera";
                            txt_StatusMessage = strConnectionErrorMsg;
                        }
                        break;
                    }
                case 3:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            // strErrorMsg is spliced into the text. A value of "Z" gives "Camera
                            // (Z) connection completed", and the default empty argument gives
                            // empty parentheses.
                            strConnectionErrorMsg = "Camera (" + strErrorMsg + ") connection completed";
                            txt_StatusMessage = strConnectionErrorMsg;

                        }
                        break;
                    }
                case 4:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            strConnectionErrorMsg = "DeviceNotAvailable";
                            txt_StatusMessage = strConnectionErrorMsg;
                            // Of all the cases, only MID 4 makes the message panel visible and
                            // fills txt_WarningMessage. These are in addition to the status bar
                            // and the popup.
                            IsVisible_MessagePanel = Visibility.Visible;
                            txt_WarningMessage = strConnectionErrorMsg;
                           // The plain WPF MessageBox has no owner window here and blocks the
                           // calling thread until the user presses OK.
                           MessageBox.Show(strConnectionErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }                            
                        break;
                    }
                case 5:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            // Text from getLocalizedString goes only into the popup.
                            // txt_StatusMessage keeps its previous value for this MID.
                            strConnectionErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_ERROR_Camera_INFORMATION);
                            // CustomMessageBox gets MainWindow._instance as its owner, so the box
                            // is tied to the main window instead of standing alone like the
                            // MessageBox calls.
                            CustomMessageBox.Show(MainWindow._instance, strConnectionErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 6:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strConnectionErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_Camera_BATTERY_LEVEL);
                            CustomMessageBox.Show(MainWindow._instance, strConnectionErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 7:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Error))
                        {
                            // MID 7 is a fixed English text that goes both to the status bar and
                            // to a blocking box.
                            strConnectionErrorMsg = "An error has occurred in the connection with the camera.";
                            txt_StatusMessage = strConnectionErrorMsg;
                            MessageBox.Show(strConnectionErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }                            
                        break;
                    }
                case 8:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Error))
                        {
                            // As with MID 5 and 6, this localized text appears only in the owned
                            // popup and not in the status bar.
                            strConnectionErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_ERROR_Camera_BATTERY_DEAD);
                            CustomMessageBox.Show(MainWindow._instance, strConnectionErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                // Cases 9 to 24, and MID 45 further down, write strTakePictureErrorMsg instead of
                // the connection field.
                case 9:

                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Error))
                        {
                            strTakePictureErrorMsg = "The trouble was detected in the main body of the camera.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                           
                        break;
                    }
                case 10:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Error))
                        {
                            strTakePictureErrorMsg = "An unexpected error has occurred. Please turn off the camera and restart the app.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 11:
                    {
                        // MIDs 11 to 15 expect the Warning and Error pair, not the Error and Error
                        // pair used by 9 and 10.
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            strTakePictureErrorMsg = "Can't release the shutter. Set the exposure mode dial of the camera to M(manual).";
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 12:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            // Localized shooting warnings 12 and 13 still use the plain MessageBox
                            // and also set the status bar, unlike the localized cases that use
                            // CustomMessageBox.
                            strTakePictureErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_SHOOTING_LENS);
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }                            
                        break;
                    }
                case 13:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            strTakePictureErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_SHOOTING_RETRACT_STATE);
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 14:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            // MID 14 shows only an owned popup and leaves the status bar as it
                            // was.
                            strTakePictureErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_ERROR_INVALID_SHOOTING);
                            CustomMessageBox.Show(MainWindow._instance, strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 15:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            strTakePictureErrorMsg = "AF is out of focus.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 16:
                    {
                        // Status-only shooting cases such as 16, 17, 22, 23 and 45 show no popup,
                        // so they never interrupt the user.
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strTakePictureErrorMsg = "Camera shooting not possible";
                            txt_StatusMessage = strTakePictureErrorMsg;
                        }
                        break;
                    }
                case 17:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Notice))
                        {
                            strTakePictureErrorMsg = "Shooting completed.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                        }
                        break;
                    }
                case 18:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            // strErrorMsg carries the remaining count as text. A value of "3"
                            // gives "Continuous shooting 3 shots remain."
                            strTakePictureErrorMsg = "Continuous shooting " + strErrorMsg + " shots remain.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                        }
                        break;
                    }
                case 19:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strTakePictureErrorMsg = "The number of frames for low-speed continuous shooting has exceeded the maximum number of frames.";
                            // MIDs 19 to 21 report limits that were exceeded. Each puts the text
                            // in the status bar and also shows a blocking box.
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 20:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strTakePictureErrorMsg = "The number of frames for high-speed continuous shooting has exceeded the maximum number of frames.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 21:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strTakePictureErrorMsg = "The start time for self-timer shooting has exceeded the maximum value.";
                            txt_StatusMessage = strTakePictureErrorMsg;
                            MessageBox.Show(strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 22:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            strTakePictureErrorMsg = "Bulb shooting mode";
                            txt_StatusMessage = strTakePictureErrorMsg;
                        }
                        break;
                    }
                case 23:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            strTakePictureErrorMsg = "Interval timer shooting mode";
                            txt_StatusMessage = strTakePictureErrorMsg;
                        }
                        break;
                    }
                case 24:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            // MID 24 shows a localized text in an owned popup only.
                            strTakePictureErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_SHOOTING_STOP_INTERVAL);
                            CustomMessageBox.Show(MainWindow._instance, strTakePictureErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                // Cases 25 to 36, together with 46 and 53, write strForwardingErrorMsg.
                case 25:
                    {
                        // MID 25 is the only status-only case that expects the Ignore and Warning
                        // pair.
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Warning))
                        {
                            strForwardingErrorMsg = "Image file transfer …";
                            txt_StatusMessage = strForwardingErrorMsg;
                        }
                        break;
                    }
                case 26:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            strForwardingErrorMsg = "Image file transfer completed";
                            txt_StatusMessage = strForwardingErrorMsg;
                        }
                        break;
                    }
                case 27:
                    {
                        // MID 27 builds progress text in one of three ways, chosen by the UI check
                        // boxes and shootingType.
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            // When either the shoot-until-cancelled or the interval check box is
                            // set, the caller's text is shown unchanged.
                            if (Ischecked_Shootuntilcancelled)
                                strForwardingErrorMsg = strErrorMsg;
                            else if (Ischecked_RdiBtn_Interval_ON)
                                strForwardingErrorMsg = strErrorMsg;
                            else
                            {
                                // For interval and bulb interval shooting types, the caller's text
                                // is used unchanged, and a null value becomes an empty string.
                                if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeInterval || shootingType == eNkMAIDShootingType.kNkSDKShootingTypeBULBInterval)
                                    strForwardingErrorMsg = string.IsNullOrEmpty(strErrorMsg) ? "" : strErrorMsg;
                                else
                                    strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_INFO_TRANSFER) + (!string.IsNullOrEmpty(strErrorMsg) ? strErrorMsg : "") + bellerioManager.getLocalizedString(IDS_ENUM.IDS_INFO_REMAINING);
                            }
                            // In every branch the status bar receives the field just built, even
                            // when it is empty.
                            txt_StatusMessage = strForwardingErrorMsg;
                        }
                        break;
                    }
                case 28:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {                           
                            // In focus shift mode MID 28 shows a progress counter instead of a
                            // completion text. iFocusShiftShootCnt 3 and FocusShift_Numberofshots
                            // 10 give "3/10", and strForwardingErrorMsg stays empty.
                            if (shootingType == eNkMAIDShootingType.kNkSDKShootingTypeFocusShift)
                            {
                                txt_StatusMessage = iFocusShiftShootCnt.ToString() + "/" + FocusShift_Numberofshots.ToString();                               
                            }
                           else
                            {
                                // NumberOfshots is concatenated directly. A value of 4 gives
                                // "Image file transfer completed (4 sheets)".
                                strForwardingErrorMsg = "Image file transfer completed" + " (" + NumberOfshots + " sheets)";
                                txt_StatusMessage = strForwardingErrorMsg;
                            }
                        }
                        break;
                    }
                case 29:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            // MIDs 29 to 33 report transfer storage and location problems. All
                            // except 33 expect the Error and Warning pair, while 33 expects
                            // Warning and Error.
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_FILE_FAILED);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 30:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_NO_FREE_SPACE_PC);
                            // MID 30 is the only case that uses CustomMessageBox and also sets
                            // txt_StatusMessage.
                            txt_StatusMessage = strForwardingErrorMsg;
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 31:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_FILE_INSUFFICIENT_CARD);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 32:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_CARD_NOT_INSERT);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 33:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_LOCATION_NOT_FOUND);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 35:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            // strErrorMsg carries whatever remaining amount the caller formatted,
                            // placed between "Transferring: " and " remaining".
                            strForwardingErrorMsg = "Transferring: " + strErrorMsg + " remaining";
                            txt_StatusMessage = strForwardingErrorMsg;
                        }
                        break;
                    }
                case 36:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_FILE_TRANSFER_PATH_TOO_LONG);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                // Cases 38 to 44 and 47 to 49 write strOthersErrorMsg.
                case 38:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strOthersErrorMsg = "The shooting setting value (xxxx) cannot be set because it is different from the camera body.";
                            txt_StatusMessage = strOthersErrorMsg;
                            MessageBox.Show(strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 39:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Error))
                        {
                            strOthersErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_TRANSFER_FILE_INSUFFICIENT_PC);
                            CustomMessageBox.Show(MainWindow._instance, strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 40:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strOthersErrorMsg = "The free space on the card is less than (100MB).";
                            txt_StatusMessage = strOthersErrorMsg;
                            MessageBox.Show(strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                // MIDs 41 and 42 are accepted but do nothing apart from the reset above.
                case 41:
                case 42:
                    {
                        break;
                    }
                case 43:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strOthersErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_ERROR_DUPLICATE_SHORTCUTKEY);
                            // MID 43 uses Options._instance as the owner, so the popup belongs to
                            // the options window rather than the main window.
                            CustomMessageBox.Show(Options._instance, strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 44:
                    {
                        if ((errorType == ErrorType.Warning) && (noticeType == NoticeType.Warning))
                        {
                            strOthersErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_SHOOTING_INTERVAL_SHUTTER_TIMER_ERROR);
                            CustomMessageBox.Show(MainWindow._instance, strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 45:
                    {
                        if ((errorType == ErrorType.Ignore) && (noticeType == NoticeType.Notice))
                        {
                            strTakePictureErrorMsg = "Self Timer shooting mode";
                            txt_StatusMessage = strTakePictureErrorMsg;
                        }
                        break;
                    }
                case 46:
                    {
                        // MID 46 writes the forwarding field even though its neighbours 43, 44 and
                        // 47 write strOthersErrorMsg.
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_FILE_FOLDER_PATH_TOO_LONG);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 47:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            // MID 47 uses the same localized key as MID 36 but writes
                            // strOthersErrorMsg and expects the Error and Warning pair.
                            strOthersErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_FILE_TRANSFER_PATH_TOO_LONG);
                            CustomMessageBox.Show(MainWindow._instance, strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                case 48:
                    {
                        // MIDs 48 and 49 have no errorType or noticeType check, so they show their
                        // popup for any pair passed in.
                        strOthersErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_NOT_SUPPORT_FIRM_VERSION);
                        CustomMessageBox.Show(MainWindow._instance, strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        break;
                    }
                case 49:
                    {
                        strOthersErrorMsg = "No space in external device";
                        CustomMessageBox.Show(MainWindow._instance, strOthersErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        break;
                    }
                case 53:
                    {
                        if ((errorType == ErrorType.Error) && (noticeType == NoticeType.Warning))
                        {
                            // MID 53 shows a localized text in an owned popup and does not touch
                            // the status bar.
                            strForwardingErrorMsg = bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_VIDEO_RECORDING_INTERRUPTED_MID53);
                            CustomMessageBox.Show(MainWindow._instance, strForwardingErrorMsg, "Bellerio", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }
                        break;
                    }
                // MIDs 34, 37 and 50 to 52, and any value not listed, fall through to default and
                // do nothing beyond the initial reset.
                case 34:
                case 37:
                case 50:
                case 51:
                case 52:
                default:
                    {
                        break;
                    }

            }
        }



        /// <summary>
        /// Get the notigification text as per the index
        /// </summary>
        /// <param name="notificationindex">Integer type as per the notification index selection</param>
        /// <returns>Returns the notification string </returns>
        private string GetNotificationtext(int notificationindex)
        {
            // Only 1 and 2 map to a sound name. Every other index, including 0 and negative
            // values, gives "Mute".
            string strnotification = string.Empty;

            if (notificationindex == 1)
            {
                strnotification = "Sound1";
            }
            else if (notificationindex == 2)
            {
                strnotification = "Sound2";
            }
            else
            {
                strnotification = "Mute";
            }


            return strnotification;
        }

        /// <summary>
        ///  This function will get all the string value for images time selections.
        /// </summary>
        /// <param name="timeindex">Integer value for the image time combobox item index</param>
        /// <returns>The index string value will return.</returns>
        private string GetTimetext(int timeindex)
        {
            // Indices 0 to 2 give hour, minute and second patterns, and 3 to 5 give hour and
            // minute only. Within each group the separators are underscore, hyphen and none, in
            // that order. Any other index returns an empty string.
            string strTime = string.Empty;

            try
            {
                if (timeindex == 0)
                {
                    // The pattern text itself is returned, not a formatted time, so callers
                    // receive the letters "hh_mm_ss" as written.
                    strTime = "hh_mm_ss";
                }
                else if (timeindex == 1)
                {
                    strTime = "hh-mm-ss";
                }
                else if (timeindex == 2)
                {
                    strTime = "hhmmss";
                }
                else if (timeindex == 3)
                {
                    strTime = "hh_mm";
                }
                else if (timeindex == 4)
                {
                    strTime = "hh-mm";
                }
                else if (timeindex == 5)
                {
                    strTime = "hhmm";
                }



            }
            catch
            {


            }

            return strTime;
        }

        /// <summary>
        /// Return the string value for the date combo index.
        /// </summary>
        /// <param name="dateindex">integer type for date combobox index</param>
        /// <returns>Returns the string value of date index </returns>
        private string GetDatetext(int dateindex)
        {
            // Unlike the other index helpers, an out-of-range index returns null rather than an
            // empty string, so callers must handle null.
            string date = string.Empty;
            try
            {
                // Indices 0 to 5 put the year first, with four digits for 0 to 2 and two digits
                // for 3 to 5. Indices 6 to 11 put the month first in the same way, and 12 to 14
                // give month and day only. Within each group of three the separators are
                // underscore, hyphen and none.
                switch (dateindex)
                {
                    case 0:
                        {
                            // DateTime.Now is the local clock, read separately on every call.
                            // Underscores and hyphens in these custom format strings are copied
                            // literally, and MM is the zero-padded month number.
                            date = DateTime.Now.ToString("yyyy_MM_dd");
                            break;
                        }


                    case 1:
                        {
                            date = DateTime.Now.ToString("yyyy-MM-dd");
                            break;
                        }

                    case 2:
                        {
                            date = DateTime.Now.ToString("yyyyMMdd");
                            break;
                        }
                    case 3:
                        {
                            date = DateTime.Now.ToString("yy_MM_dd");
                            break;
                        }
                    case 4:
                        {
                            date = DateTime.Now.ToString("yy-MM-dd");
                            break;
                        }
                    case 5:
                        {
                            date = DateTime.Now.ToString("yyMMdd");
                            break;
                        }
                    case 6:
                        {
                            date = DateTime.Now.ToString("MM_dd_yyyy");
                            break;
                        }
                    case 7:
                        {
                            date = DateTime.Now.ToString("MM-dd-yyyy");
                            break;
                        }
                    case 8:
                        {
                            date = DateTime.Now.ToString("MMddyyyy");
                            break;
                        }
                    case 9:
                        {
                            date = DateTime.Now.ToString("MM_dd_yy");
                            break;
                        }
                    case 10:
                        {
                            date = DateTime.Now.ToString("MM-dd-yy");
                            break;
                        }
                    case 11:
                        {
                            date = DateTime.Now.ToString("MMddyy");
                            break;
                        }
                    case 12:
                        {
                            date = DateTime.Now.ToString("MM_dd");
                            break;
                        }
                    case 13:
                        {
                            date = DateTime.Now.ToString("MM-dd");
                            break;
                        }
                    case 14:
                        {
                            date = DateTime.Now.ToString("MMdd");
                            break;
                        }
                    default:
                        {
                            // This return leaves the method before the final return, so the null
                            // reaches the caller directly.
                            return null;
                        }


                }
            }
            catch
            {


            }
            return date;
        }

        /// <summary>
        /// Returns the Naming type string value based on the convention index value.
        /// </summary>
        /// <param name="conventionIndex">Integer value for Naming convention index</param>
        /// <returns>Return the Naming convention string value.</returns>
        private string GetNamingConventionType(int conventionIndex)
        {
            // Indices 0 to 4 map to localized option labels, in the language getLocalizedString
            // currently uses. Any other index yields an empty string.
            string strnamingConvention = string.Empty;
            if (conventionIndex == 0)
            {
                strnamingConvention = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SERIAL_NUMBER_LABEL_TITLE);
            }
            else if (conventionIndex == 1)
            {
                strnamingConvention = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_LABEL_TITLE);
            }
            else if (conventionIndex == 2)
            {
                strnamingConvention = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_DATE_AND_TIME_LABEL_TITLE);
            }
            else if (conventionIndex == 3)
            {
                strnamingConvention = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_SAME_AS_CAMERA_LABEL_TITLE);
            }
            else if (conventionIndex == 4)
            {
                strnamingConvention = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_NONE_TITLE);
            }

            return strnamingConvention;
        }

        /// <summary>
        /// Get the UI theme string
        /// </summary>
        /// <param name="Themeindex">Cobobox integer value for UI theme index</param>
        /// <returns>Return UI theme string </returns>
        internal string GetThemetext(int Themeindex)
        {
            // Index 0 gives "Dark" and index 1 gives "Bright". Every other index gives an empty
            // string, which no branch here maps to a theme.
            string strTheme = string.Empty;

            if (Themeindex == 0)
            {
                strTheme = "Dark";
            }
            else if (Themeindex == 1)
            {
                strTheme = "Bright";
            }


            return strTheme;

        }

        /// <summary>
        /// Get the Icon resolution string
        /// </summary>
        /// <param name="Iconsizeindex">Cobobox integer value for icon size index </param>
        /// <returns>Return Icon size string value</returns>
        private string GetIconsizetext(int Iconsizeindex)
        {
            // Indices 1 to 3 map to named sizes. Every other index, including 0, gives
            // "Automatic".
            string strIcon = string.Empty;

            if (Iconsizeindex == 1)
            {
                strIcon = "Standard";
            }
            else if (Iconsizeindex == 2)
            {
                strIcon = "Big";
            }
            else if (Iconsizeindex == 3)
            {
                strIcon = "Oversized";
            }
            else
            {
                strIcon = "Automatic";
            }

            return strIcon;
        }

        /// <summary>
        /// Get iclient languages
        /// </summary>
        /// <remarks>
        /// Reads the language and region from the registry; falls back to EN / INT.
        /// </remarks>
        private void GetLanguageKey()
        {
            // OpenSubKey returns null when the key is absent, and that case selects the EN and INT
            // defaults below.
            RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Bellerio\NXTether");
            if (rootKey != null)
            {
                // Convert.ToString turns a missing registry value into an empty string. A key that
                // exists without a "language" value therefore yields an empty Language, not "EN".
                Language = Convert.ToString(rootKey.GetValue("language"));
                Region = Convert.ToString(rootKey.GetValue("region"));
                // The key is closed as soon as both values have been read.
                rootKey.Close();
            }
            else
            {
                Language = "EN";
                Region = "INT";
            }

            // sLanguage is copied from Language after either branch, so the two always hold the
            // same value when this method returns.
            sLanguage = Language;
        }

        /// <summary>
        /// Get Live view Display size
        /// </summary>
        /// <remarks>
        /// After getting data ,it will update image display area in liveview.
        /// </remarks>
        /// <param name="obj"></param>
        public string GetLiveViewDisplayareaSize(object obj = null)
        {
            string Imagesize = string.Empty;
            string[] Capabilitydesc;
            // GetCapability fills CurrentIndex and the description array for the
            // "LiveViewImageSize" capability. getCapResult is a field, so the status stays
            // available to other members after this returns.
            getCapResult = bellerioManager.GetCapability(out CurrentIndex, out Capabilitydesc, "LiveViewImageSize");
            if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                // The current index selects one description. With CurrentIndex 1 and descriptions
                // {"a","b"}, the method returns "b".
                int imageindex = CurrentIndex;

                return Imagesize = Capabilitydesc[imageindex];


            }

            // Reached only when GetCapability does not report kNkMAIDResult_NoError, so the caller
            // receives an empty string.
            return Imagesize;

        }

        #endregion
        #region Private methods 

        /// <summary>
        /// Select software with set the path to transfer selection parameter.
        /// </summary>
        /// <remarks>
        /// When user choose the new software  from the link: Select software..,It will add new software information and  display the image wiith the selected software in Software collection with Instaled softwares and and remaining standard. The selected sofware will display in the image  display dropdown
        /// </remarks>        
        /// <param name="obj">Object type for input parameter</param>        
        private void SelectSoftware(object obj)
        {
            // The picker opens only when the list already holds at least one entry. With an empty
            // list this method does nothing.
            if (Installedsoftwares.Count > 0)
            {

                // The using block disposes the WinForms dialog after it closes, and the filter
                // lists only .exe files.
                using (System.Windows.Forms.OpenFileDialog objFileDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    objFileDialog.Title = bellerioManager.getLocalizedString(IDS_ENUM.IDS_OPTIONWINDOW_TRANSFER_OPTION_SELECTAPP);
                    objFileDialog.DefaultExt = "exe";
                    objFileDialog.Filter = "Application files (*.exe)|*.exe;*.exe";

                    // Cancelling the dialog leaves the list, SoftwareIndex and
                    // DrpDown_ImageDisplay untouched.
                    if (objFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        SelectedSoftwarePath = objFileDialog.FileName;
                        SelectedSoftwareName = Path.GetFileNameWithoutExtension(SelectedSoftwarePath);
                        // A copy of the current entries is taken before Clear. The loop further
                        // down re-adds old entries from this copy, and without it they would be
                        // lost.
                        ObservableCollection<Installedsoftware> installedsoftwares = new ObservableCollection<Installedsoftware>(Installedsoftwares);
                        Installedsoftwares.Clear();

                        // The rebuilt list always starts with the Txt_DoNothing entry. Next comes
                        // the Nxstudio entry when NXStudioInstalled is true, then possibly the
                        // newly selected program, then the remaining old entries.
                        Installedsoftwares.Add(new Installedsoftware { SofwareName = this.Txt_DoNothing, SofwarePath = string.Empty });


                        if (NXStudioInstalled == true)
                        {
                            Installedsoftwares.Add(new Installedsoftware { SofwareName = Nxstudio, SofwarePath = string.Empty });
                        }

                        if (NXStudioInstalled == true)
                        {
                            // Names are compared with spaces removed, so two names that differ
                            // only in spacing count as the same program.
                            if (SelectedSoftwareName.Replace(" ", "") != Nxstudio.Replace(" ", ""))
                            {
                                // To check whether NXStudio installed but not listed, if Yes no need to add again
                                if (Installedsoftwares.Any(item => item.SofwareName.Replace(" ", "") != "NXStudio") && SelectedSoftwareName.Replace(" ", "") != "NXStudio")
                                {
                                    // The picked program is added right after the fixed entries
                                    // only when its space-free name differs from both the Nxstudio
                                    // field and the literal spelling tested alongside it.
                                    Installedsoftwares.Add(new Installedsoftware { SofwareName = SelectedSoftwareName, SofwarePath = SelectedSoftwarePath });
                                }
                            }
                        }
                        else if ((!Installedsoftwares.Any(item => item.SofwareName.Replace(" ", "") == "NXStudio")) && (!Installedsoftwares.Any(item => item.SofwareName.Replace(" ", "") == Nxstudio)))
                        {
                            Installedsoftwares.Add(new Installedsoftware { SofwareName = SelectedSoftwareName, SofwarePath = SelectedSoftwarePath });
                        }

                        // Old entries are re-added in their original order. Entries with an empty
                        // name, the Txt_DoNothing entry and the newly selected name are skipped,
                        // and when NXStudioInstalled is true so is either spelling of Nxstudio,
                        // because earlier steps already placed those entries.
                        foreach (Installedsoftware installedsoftware in installedsoftwares)
                        {
                            if (!string.IsNullOrEmpty(installedsoftware.SofwareName))
                            {
                                if (NXStudioInstalled == true)
                                {

                                    if (installedsoftware.SofwareName.Replace(" ", "") != Nxstudio.Replace(" ", ""))
                                    {
                                        if (installedsoftware.SofwareName != this.Txt_DoNothing)
                                        {
                                            if (installedsoftware.SofwareName != SelectedSoftwareName)
                                            {
                                                if ((installedsoftware.SofwareName.Replace(" ", "") != Nxstudio.Replace(" ", ""))
                                                    && (installedsoftware.SofwareName.Replace(" ", "") != "NXStudio"))
                                                {
                                                    Installedsoftwares.Add(new Installedsoftware { SofwareName = installedsoftware.SofwareName, SofwarePath = installedsoftware.SofwarePath });
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Example: old list [DoNothing, AppA, AppB], not installed,
                                    // user picks AppB. The rebuilt list is [DoNothing, AppB,
                                    // AppA].
                                    if (installedsoftware.SofwareName != this.Txt_DoNothing)
                                    {
                                        if (installedsoftware.SofwareName != SelectedSoftwareName)
                                        {
                                            Installedsoftwares.Add(new Installedsoftware { SofwareName = installedsoftware.SofwareName, SofwarePath = installedsoftware.SofwarePath });
                                        }
                                    }
                                }
                            }
                        }

                        // This notifies bindings of the Installedsoftwares property as a whole.
                        // The collection also raised its own change events during Clear and each
                        // Add.
                        raisePropertyChange("Installedsoftwares");

                        // Scans for the row of the picked program, also treating the Nxstudio
                        // entry as a match when the picked name is the literal spelling. In the
                        // example above it stops at row 1, so SoftwareIndex becomes 1.
                        int selectedsoftwareRow = 0;
                        foreach (var selectedSoftware in this.Installedsoftwares)
                        {
                            if ((SelectedSoftwareName.Replace(" ", "") == selectedSoftware.SofwareName.Replace(" ", ""))
                                || ((selectedSoftware.SofwareName.Replace(" ", "") == Nxstudio.Replace(" ", ""))
                                    && (SelectedSoftwareName.Replace(" ", "") == "NXStudio")))
                            {
                                this.SoftwareIndex = selectedsoftwareRow;
                                break;
                            }
                            // When nothing matches, the counter ends equal to Count and
                            // SoftwareIndex keeps its previous value.
                            selectedsoftwareRow++;
                        }

                        if (Installedsoftwares != null)
                        {
                            // The bounds check stops the no-match case, where the row equals
                            // Count, from indexing past the end. The dropdown text then stays as
                            // it was.
                            if (selectedsoftwareRow >= 0 && this.Installedsoftwares.Count > 0 && (this.Installedsoftwares.Count - 1 >= selectedsoftwareRow))
                            {
                                this.DrpDown_ImageDisplay = Installedsoftwares[selectedsoftwareRow].SofwareName;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get List of Shortcuts Supported
        /// </summary>
        private IList<string> GetShortcuts()
        {
            // Each call appends 38 entries to _shortcut, in this order: SPACE, ENTER, the letters
            // A to Z, then the digits 0 to 9. The same list object is returned, so calling this
            // again adds the whole set a second time.
            _shortcut.Add("SPACE");
            _shortcut.Add("ENTER");
            _shortcut.Add("A");
            _shortcut.Add("B");
            _shortcut.Add("C");
            _shortcut.Add("D");
            _shortcut.Add("E");
            _shortcut.Add("F");
            _shortcut.Add("G");
            _shortcut.Add("H");
            _shortcut.Add("I");
            _shortcut.Add("J");
            _shortcut.Add("K");
            _shortcut.Add("L");
            _shortcut.Add("M");
            _shortcut.Add("N");
            _shortcut.Add("O");
            _shortcut.Add("P");
            _shortcut.Add("Q");
            _shortcut.Add("R");
            _shortcut.Add("S");
            _shortcut.Add("T");
            _shortcut.Add("U");
            _shortcut.Add("V");
            _shortcut.Add("W");
            _shortcut.Add("X");
            _shortcut.Add("Y");
            _shortcut.Add("Z");
            _shortcut.Add("0");
            _shortcut.Add("1");
            _shortcut.Add("2");
            _shortcut.Add("3");
            _shortcut.Add("4");
            _shortcut.Add("5");
            _shortcut.Add("6");
            _shortcut.Add("7");
            _shortcut.Add("8");
            _shortcut.Add("9");
            return _shortcut;
        }

        #endregion
    }
}
