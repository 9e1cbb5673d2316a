/*
 * Exposes the window's WPF commands as ICommand properties and holds the handlers for the
 * save-media panel, the PC/camera mode toggle, the camera-select panel and the message area. Each
 * property only passes a private backing field through. When a save-media option is chosen, the
 * matching index (0 card, 1 PC, 2 both) goes to bellerioManager.SetCapability. On success the
 * label and the "SaveMedia" app setting are synced; on failure ReselectSaveMedia reads the
 * camera's current value back and re-checks the matching radio button. The panel-open handlers
 * clear the other toolbar toggles, show connModeDlg, and set the shared isCloseSettingPanel and
 * isCloseConnectionPanel flags, which the Unchecked handlers reset.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Interop;
using System.Linq;
using System.Security.Principal;
using System.Windows.Media;

using NXTether.Views;
using NXTether.Model;
using System.Drawing;
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, NXTether.ViewModel.IPopupHost
    {
        #region Property declaration이벤트 바인딩

        /// <summary>
        /// Plain pass-through to the backing field. The setter raises no PropertyChanged, so a
        /// command swapped in after a binding has read this property is not seen by that binding
        /// unless PropertyChanged is raised for this name. The same holds for every ICommand
        /// property in this region.
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RotateImge_Button1_click
        {
            get { return _Cmd_RotateImge_Button1_click; }
            set { _Cmd_RotateImge_Button1_click = value; }
        }

        /// <summary>
        /// Companion to the Button1 rotate command. Each rotate button gets its own property, so
        /// each can be bound and replaced on its own.
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RotateImge_Button2_click
        {
            get { return _Cmd_RotateImge_Button2_click; }
            set { _Cmd_RotateImge_Button2_click = value; }
        }

        /// <summary>
        /// [WB]ホワイトバランス
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_WB_Checked
        {
            get { return _Cmd_TglBtn_WB_Checked; }
            set { _Cmd_TglBtn_WB_Checked = value; }
        }
        /// <summary>
        /// [WB]ホワイトバランス
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_WB_Unchecked
        {
            get { return _Cmd_TglBtn_WB_Unchecked; }
            set { _Cmd_TglBtn_WB_Unchecked = value; }
        }

        /// <summary>
        /// [EvAdjDecease]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnExposure1_Click
        {
            get { return _Cmd_BtnExposure1_Click; }
            set { _Cmd_BtnExposure1_Click = value; }
        }
        /// <summary>
        /// [EvAdjDecease2]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnExposure2_Click
        {
            get { return _Cmd_BtnExposure2_Click; }
            set { _Cmd_BtnExposure2_Click = value; }
        }
        /// <summary>
        /// [EvAdjIncrease1]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnExposure3_Click
        {
            get { return _Cmd_BtnExposure3_Click; }
            set { _Cmd_BtnExposure3_Click = value; }
        }
        /// <summary>
        /// [EvAdjIncrease2]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnExposure4_Click
        {
            get { return _Cmd_BtnExposure4_Click; }
            set { _Cmd_BtnExposure4_Click = value; }
        }

        /// <summary>
        /// [LightAdjDecease]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnLightAdj1_Click
        {
            get { return _Cmd_BtnLightAdj1_Click; }
            set { _Cmd_BtnLightAdj1_Click = value; }
        }
        /// <summary>
        /// [LightAdjDecease2]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnLightAdj2_Click
        {
            get { return _Cmd_BtnLightAdj2_Click; }
            set { _Cmd_BtnLightAdj2_Click = value; }
        }

        /// <summary>
        /// [LightAdjIncrease]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnLightAdj3_Click
        {
            get { return _Cmd_BtnLightAdj3_Click; }
            set { _Cmd_BtnLightAdj3_Click = value; }
        }
        /// <summary>
        /// [LightAdjIncrease2]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BtnLightAdj4_Click
        {
            get { return _Cmd_BtnLightAdj4_Click; }
            set { _Cmd_BtnLightAdj4_Click = value; }
        }

        /// <summary>
        /// [露出補正] 絞り、ISO感度[AD_Years]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_ExposureAdj_Checked
        {
            get { return _Cmd_TglBtn_ExposureAdj_Checked; }
            set { _Cmd_TglBtn_ExposureAdj_Checked = value; }
        }
        /// <summary>
        /// [露出補正] 絞り、ISO感度[AD_NOT_Years]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_ExposureAdj_Unchecked
        {
            get { return _Cmd_TglBtn_ExposureAdj_Unchecked; }
            set { _Cmd_TglBtn_ExposureAdj_Unchecked = value; }
        }

        /// <summary>
        /// The exposure-adjust toggle has a Click command besides its Checked and Unchecked
        /// commands. A view binding all three gets a Click call as well as the state-change call
        /// for one user click.
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_ExposureAdj_Click
        {
            get { return _Cmd_TglBtn_ExposureAdj_Click; }
            set { _Cmd_TglBtn_ExposureAdj_Click = value; }
        }

        /// <summary>
        /// 色温度[WB_YesNo]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_WBMode_Checked
        {
            get { return _Cmd_WBMode_Checked; }
            set { _Cmd_WBMode_Checked = value; }
        }
        /// <summary>
        /// 光量調整値[LIGHT_ADJ_YesNo]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_LightAdj_Checked
        {
            get { return _Cmd_TglBtn_LightAdj_Checked; }
            set { _Cmd_TglBtn_LightAdj_Checked = value; }
        }
        /// <summary>
        /// 光量調整値[LIGHT_ADJ_NONE]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_LightAdj_Unchecked
        {
            get { return _Cmd_TglBtn_LightAdj_Unchecked; }
            set { _Cmd_TglBtn_LightAdj_Unchecked = value; }
        }
        /// <summary>
        /// アイドリング [Capture.IdlingMode]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_AEL_Checked
        {
            get { return _Cmd_TglBtn_AEL_Checked; }
            set { _Cmd_TglBtn_AEL_Checked = value; }
        }
        /// <summary>
        /// アイドリング [Capture.IdlingMode]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_AEL_Unchecked
        {
            get { return _Cmd_TglBtn_AEL_Unchecked; }
            set { _Cmd_TglBtn_AEL_Unchecked = value; }
        }

        /// <summary>
        /// AEL_OFF [CapIdlingModeOFF]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_AEL_OFF_Checked
        {
            get { return _Cmd_RdiBtn_AEL_OFF_Checked; }
            set { _Cmd_RdiBtn_AEL_OFF_Checked = value; }
        }

        /// <summary>
        /// AEL_ON [CapIdlingModeON]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_AEL_ON_Checked
        {
            get { return _Cmd_RdiBtn_AEL_ON_Checked; }
            set { _Cmd_RdiBtn_AEL_ON_Checked = value; }
        }

        /// <summary>
        /// AEL_OFF [CapIdlingModeOFF]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_AEL_OFF_unchecked
        {
            get { return _Cmd_RdiBtn_AEL_OFF_unchecked; }
            set { _Cmd_RdiBtn_AEL_OFF_unchecked = value; }
        }

        /// <summary>
        /// Returns a named element from the main window rather than a command. The name looked up
        /// depends on IsFullFuctionSupported. FindName returns null when no element of that name is
        /// registered in the window's namescope, so callers must cast the result and handle null.
        /// </summary>
        public object AltReleaseMode
        {
            get
            {
                // When full function is supported, "ReleaseModeButton" is looked up; otherwise
                // "TglBtn_ReleaseMode". If Application.Current.MainWindow is not yet set, either
                // call throws a NullReferenceException.
                if (IsFullFuctionSupported)
                    return System.Windows.Application.Current.MainWindow.FindName("ReleaseModeButton");

                return System.Windows.Application.Current.MainWindow.FindName("TglBtn_ReleaseMode");
            }
        }

        /// <summary>
        /// モード [TglBtn_ReleaseMode_Checked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_ReleaseMode_Checked
        {
            get { return _Cmd_TglBtn_ReleaseMode_Checked; }
            set { _Cmd_TglBtn_ReleaseMode_Checked = value; }
        }

        /// <summary>
        /// モード [TglBtn_ReleaseMode_Unchecked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_ReleaseMode_Unchecked
        {
            get { return _Cmd_TglBtn_ReleaseMode_Unchecked; }
            set { _Cmd_TglBtn_ReleaseMode_Unchecked = value; }
        }

        /// <summary>
        ///アイドリング/UFC [RdiBtn_AEL_ON_Checked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_AEL_ON_Click
        {
            get { return _Cmd_RdiBtn_AEL_ON_Click; }
            set { _Cmd_RdiBtn_AEL_ON_Click = value; }
        }

        /// <summary>
        /// Bulb撮影有効[Chk_Bulb_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Chk_Bulb_Click
        {
            get { return _Cmd_Chk_Bulb_Click; }
            set { _Cmd_Chk_Bulb_Click = value; }
        }

        /// <summary>
        /// ヘルプメニュー[MenuHelp_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MenuHelp_Click
        {
            get { return _Cmd_MenuHelp_Click; }
            set { _Cmd_MenuHelp_Click = value; }
        }
        /// <summary>
        /// バージョン情報メニュー[MenuVersion_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MenuVersion_Click
        {
            get { return _Cmd_MenuVersion_Click; }
            set { _Cmd_MenuVersion_Click = value; }
        }

        /// <summary>
        /// 更新情報確認メニュー[Cmd_MenuCheckUpdate_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MenuCheckUpdate_Click
        {
            get { return _Cmd_MenuCheckUpdate_Click; }
            set { _Cmd_MenuCheckUpdate_Click = value; }
        }

        /// <summary>
        /// 終了メニュー[Cmd_MenuEnd_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MenuEnd_Click
        {
            get { return _Cmd_MenuEnd_Click; }
            set { _Cmd_MenuEnd_Click = value; }
        }

        /// <summary>
        /// インターバル[TglBtn_Interval_Checked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_Interval_Checked
        {
            get { return _Cmd_TglBtn_Interval_Checked; }
            set { _Cmd_TglBtn_Interval_Checked = value; }
        }
        /// <summary>
        /// インターバル[TglBtn_Interval_Unchecked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_Interval_Unchecked
        {
            get { return _Cmd_TglBtn_Interval_Unchecked; }
            set { _Cmd_TglBtn_Interval_Unchecked = value; }
        }


        /// <summary>
        /// タイムラプスムービー 無効[RdiBtn_Timelapme_OFF_Checked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_Timelapme_OFF_Checked
        {
            get { return _Cmd_RdiBtn_Timelapme_OFF_Checked; }
            set { _Cmd_RdiBtn_Timelapme_OFF_Checked = value; }
        }
        /// <summary>
        /// インターバル撮影 有効[RdiBtn_Interval_ON_Checked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_Interval_ON_Checked
        {
            get { return _Cmd_RdiBtn_Interval_ON_Checked; }
            set { _Cmd_RdiBtn_Interval_ON_Checked = value; }
        }

        /// <summary>
        /// 撮影時間の+[Btn_HoursUp_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_HoursUp_Click
        {
            get { return _Cmd_Btn_HoursUp_Click; }
            set { _Cmd_Btn_HoursUp_Click = value; }
        }
        /// <summary>
        /// 撮影時間の-[Btn_HoursDown_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_HoursDown_Click
        {
            get { return _Cmd_Btn_HoursDown_Click; }
            set { _Cmd_Btn_HoursDown_Click = value; }
        }

        /// <summary>
        /// 撮影回数の+[Btn_NumberofShotsUp_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_NumberofShotsUp_Click
        {
            get { return _Cmd_Btn_NumberofShotsUp_Click; }
            set { _Cmd_Btn_NumberofShotsUp_Click = value; }
        }
        /// <summary>
        /// 撮影回数の-[Btn_NumberofShotsDown_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_NumberofShotsDown_Click
        {
            get { return _Cmd_Btn_NumberofShotsDown_Click; }
            set { _Cmd_Btn_NumberofShotsDown_Click = value; }
        }

        /// <summary>
        /// 終了[Cmd_MainWindow_Closing]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MainWindow_Closing
        {
            get { return _Cmd_MainWindow_Closing; }
            set { _Cmd_MainWindow_Closing = value; }
        }

        /// <summary>
        /// アイドリング [Capture.IdlingMode]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_RelaseMode_Checked
        {
            get { return _Cmd_RdiBtn_RelaseMode_Checked; }
            set { _Cmd_RdiBtn_RelaseMode_Checked = value; }
        }
        /// <summary>
        /// NM_IDLING_MODE押下
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_ReleaseMode_Pressed
        {
            get { return _Cmd_RdiBtn_ReleaseMode_Pressed; }
            set { _Cmd_RdiBtn_ReleaseMode_Pressed = value; }
        }

        /// <summary>
        /// NM_IDLING_MODE押下解除
        /// </summary>
        public System.Windows.Input.ICommand Cmd_RdiBtn_ReleaseMode_UnChecked
        {
            get { return _Cmd_RdiBtn_ReleaseMode_UnChecked; }
            set { _Cmd_RdiBtn_ReleaseMode_UnChecked = value; }
        }

        /// <summary>
        /// 色温度1
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperature1_Click
        {
            get { return _Cmd_Btn_ColorTemperature1_Click; }
            set { _Cmd_Btn_ColorTemperature1_Click = value; }
        }

        /// <summary>
        /// 色温度2
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperature2_Click
        {
            get { return _Cmd_Btn_ColorTemperature2_Click; }
            set { _Cmd_Btn_ColorTemperature2_Click = value; }
        }

        /// <summary>
        /// 色温度3
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperature3_Click
        {
            get { return _Cmd_Btn_ColorTemperature3_Click; }
            set { _Cmd_Btn_ColorTemperature3_Click = value; }
        }
        /// <summary>
        /// 色温度4
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperature4_Click
        {
            get { return _Cmd_Btn_ColorTemperature4_Click; }
            set { _Cmd_Btn_ColorTemperature4_Click = value; }
        }
        /// <summary>
        /// GM +++から
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperatureGM1_Click
        {
            get { return _Cmd_Btn_ColorTemperatureGM1_Click; }
            set { _Cmd_Btn_ColorTemperatureGM1_Click = value; }
        }

        /// <summary>
        /// GM ++から
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperatureGM2_Click
        {
            get { return _Cmd_Btn_ColorTemperatureGM2_Click; }
            set { _Cmd_Btn_ColorTemperatureGM2_Click = value; }
        }

        /// <summary>
        /// GM +から
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperatureGM3_Click
        {
            get { return _Cmd_Btn_ColorTemperatureGM3_Click; }
            set { _Cmd_Btn_ColorTemperatureGM3_Click = value; }
        }
        /// <summary>
        /// GM GM0から
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_ColorTemperatureGM4_Click
        {
            get { return _Cmd_Btn_ColorTemperatureGM4_Click; }
            set { _Cmd_Btn_ColorTemperatureGM4_Click = value; }
        }

        /// <summary>
        /// LiveView Open
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Open_LiveView_Window
        {
            get { return _Cmd_Open_LiveView_Window; }
            set { _Cmd_Open_LiveView_Window = value; }
        }

        /// <summary>
        /// Receives mouse-wheel input for the window. What the wheel changes is decided by the
        /// command assigned to this property.
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MouseWheelCommand
        {
            get { return _Cmd_MouseWheelCommand; }
            set { _Cmd_MouseWheelCommand = value; }
        }

        /// <summary>
        /// PreviewKeyDown is a tunneling event, so a command bound here sees key presses before the
        /// focused control does.
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MainWindow_PreviewKeyDown
        {
            get { return _Cmd_MainWindow_PreviewKeyDown; }
            set { _Cmd_MainWindow_PreviewKeyDown = value; }
        }

        /// <summary>
        /// The digit up and down commands come as a pair. Each one only returns its own field.
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_NumberofDigits_Up
        {
            get { return _Cmd_Btn_NumberofDigits_Up; }
            set { _Cmd_Btn_NumberofDigits_Up = value; }
        }

        public System.Windows.Input.ICommand Cmd_Btn_NumberofDigits_Down
        {
            get { return _Cmd_Btn_NumberofDigits_Down; }
            set { _Cmd_Btn_NumberofDigits_Down = value; }
        }
        #endregion<Property declaration>
        #region event handler/commands

        /// <summary>
        /// [2015.11.02] #NT0096 HVT Import from Clipboard Feature added
        /// オムニバス対応　HVT情報のインポートコマンド
        /// </summary>
        public System.Windows.Input.ICommand Cmd_ReadFile
        {
            get { return _Cmd_ReadFile; }
            set { _Cmd_ReadFile = value; }
        }
        /// <summary>
        /// [2015.11.02] #NT0096 HVT Import from Clipboard Feature added
        /// オムニバス対応　HVT情報のエクスポートコマンド
        /// </summary>
        public System.Windows.Input.ICommand Cmd_WriteFile
        {
            get { return _Cmd_WriteFile; }
            set { _Cmd_WriteFile = value; }
        }
        /// <summary>
        /// Select Software Command
        /// </summary>
        public System.Windows.Input.ICommand Cmd_SelectSoftware
        {
            get { return _Cmd_SelectSoftware; }
            set { _Cmd_SelectSoftware = value; }
        }

        /// <summary>
        /// [SaveMecdia] [HotKeys]Photography
        /// </summary>
        public System.Windows.Input.ICommand Cmd_HotKeysPhotography
        {
            get { return _Cmd_HotKeysPhotography; }
            set { _Cmd_HotKeysPhotography = value; }
        }
        /// <summary>
        /// [SaveMecda] [HotKeys] AF Photography
        /// </summary>
        public System.Windows.Input.ICommand Cmd_HotKeysAFPhotography
        {
            get { return _Cmd_HotKeysAFPhotography; }
            set { _Cmd_HotKeysAFPhotography = value; }
        }
        /// <summary>
        /// [SaveMecdia] [HotKeys] Video Recording
        /// </summary>
        public System.Windows.Input.ICommand Cmd_HotKeysVideoRecording
        {
            get { return _Cmd_HotKeysVideoRecording; }
            set { _Cmd_HotKeysVideoRecording = value; }
        }
        /// <summary>
        /// [SaveMecdia] [HotKeys] SpinControl
        /// </summary>
        public System.Windows.Input.ICommand Cmd_SpinControlKeyPress
        {
            get { return _Cmd_SpinControlKeyPress; }
            set { _Cmd_SpinControlKeyPress = value; }
        }

        /// <summary>
        /// [Sensitivity] 感度を「自動」にする
        /// </summary>
        public System.Windows.Input.ICommand Cmd_EnableISOAutoSensitivity
        {
            get { return _Cmd_EnableISOAutoSensitivity; }
            set { _Cmd_EnableISOAutoSensitivity = value; }
        }

        /// <summary>
        /// [ISOオート]ISOオートを無効にする
        /// </summary>
        public System.Windows.Input.ICommand Cmd_DisableISOAutoSensitivity
        {
            get { return _Cmd_DisableISOAutoSensitivity; }
            set { _Cmd_DisableISOAutoSensitivity = value; }
        }

        /// <summary>
        /// [ReleaseMode] 動画を記録
        /// </summary>
        public System.Windows.Input.ICommand Cmd_MovieRecording
        {
            get { return _Cmd_MovieRecording; }
            set { _Cmd_MovieRecording = value; }
        }
        /// <summary>
        /// [ReleaseMode] 動画記録停止
        /// </summary>
        public System.Windows.Input.ICommand Cmd_StopMovieRecording
        {
            get { return _Cmd_StopMovieRecording; }
            set { _Cmd_StopMovieRecording = value; }
        }

        /// <summary>
        /// 音量有効[Mute_Checked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Mute_Checked
        {
            get { return _Cmd_Mute_Checked; }
            set { _Cmd_Mute_Checked = value; }
        }
        /// <summary>
        /// 音量無効[Mute_Unchecked]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Mute_Unchecked
        {
            get { return _Cmd_Mute_Unchecked; }
            set { _Cmd_Mute_Unchecked = value; }
        }

        /// <summary>
        ///  保存連番入力[StartNum_TextChanged]
        /// </summary>
        public System.Windows.Input.ICommand cmd_StartNum_TextChanged
        {
            get { return _cmd_StartNum_TextChanged; }
            set { _cmd_StartNum_TextChanged = value; }
        }

        /// <summary>
        ///  接頭辞、接尾辞[ImgPrefixSuffix_TextChanged]
        /// </summary>
        public System.Windows.Input.ICommand cmd_ImgPrefixSuffix_TextChanged
        {
            get { return _cmd_ImgPrefixSuffix_TextChanged; }
            set { _cmd_ImgPrefixSuffix_TextChanged = value; }
        }



        /// <summary>
        /// 絞り値立ち上げ[TglBtn_Apeture_BtnClick]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_TglBtn_Apeture_BtnClick
        {
            get { return _Cmd_TglBtn_Apeture_BtnClick; }
            set { _Cmd_TglBtn_Apeture_BtnClick = value; }
        }


        /// <summary>
        /// 枚数入力用のテキストボックスからフォーカスを外す
        /// </summary>
        public System.Windows.Input.ICommand Cmd_ReleaseNoOfShots_MouseLeave
        {
            get { return _Cmd_ReleaseNoOfShots_MouseLeave; }
            set { _Cmd_ReleaseNoOfShots_MouseLeave = value; }
        }

        /// <summary>
        /// Bulb最低シャッター速度値[BulbMin_TextChanged]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_BulbMin_TextChanged
        {
            get { return _Cmd_BulbMin_TextChanged; }
            set { _Cmd_BulbMin_TextChanged = value; }
        }


        /// <summary>
        /// 情報ボタンクリック[Btn_InfoBtn_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_InfoBtn_Click
        {
            get { return _Cmd_Btn_InfoBtn_Click; }
            set { _Cmd_Btn_InfoBtn_Click = value; }
        }
        /// <summary>
        /// ピント送り[Btn_FocusShift_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_FocusShift_Click
        {
            get { return _Cmd_Btn_FocusShift_Click; }
            set { _Cmd_Btn_FocusShift_Click = value; }
        }
        /// <summary>
        /// パワーズーム＋[Btn_PowerZoomPlus_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_PowerZoomPlus_Click
        {
            get { return _Cmd_Btn_PowerZoomPlus_Click; }
            set { _Cmd_Btn_PowerZoomPlus_Click = value; }
        }

        /// <summary>
        /// パワーズームリセット[Btn_PowerZoomDelete_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_PowerZoomDelete_Click
        {
            get { return _Cmd_Btn_PowerZoomDelete_Click; }
            set { _Cmd_Btn_PowerZoomDelete_Click = value; }
        }
        /// <summary>
        /// パワーズームトグルボタン [Btn_PowerZoomToggleButton_Click]
        /// </summary>
        public System.Windows.Input.ICommand Cmd_Btn_PowerZoomToggleButton_Click
        {
            get { return _Cmd_Btn_PowerZoomToggleButton_Click; }
            set { _Cmd_Btn_PowerZoomToggleButton_Click = value; }
        }
        #endregion



        #region [Communication mode][SaveMedia]Handler

        // SaveMediaパネル
        private void SaveMediaSelectPanel_Checked(object obj)
        {
            if (CheckPanelVisibility("Connection"))
                PopupPosition("ConnectionPanel");
            // The enum value is cast to object before it is passed to ShowSettingPanel.
            ShowSettingPanel((object)CurrentEditToggleStatus.SaveMediaSelectPanel);
            // Button exclusion is switched on for the media-select button kind before the dialog
            // is made visible.
            Comm_ButtonExclusionON(NXTether.ViewModel.VMBellerioManager.ButtonKind.MediaSelect);
            showSettingsMode(CurrentEditToggleStatus.SaveMediaSelectPanel);
            sModeDlg.ShowInTaskbar = false;
            // The save-media toggle is set and every other toolbar toggle listed here is cleared,
            // along with ExposureAdj below. This keeps one settings toggle checked at a time.
            // Unlike TglBtn_Camera_Checked, this handler also clears the camera toggle.
            Ischecked_TglBtn_SaveMedia = true;
            Ischecked_TglBtn_Camera = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_Mode = false;
            Ischecked_TglBtn_LightAdj = false;
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_ReleaseMode = false;
            Ischecked_TglBtn_WB = false;
            Ischecked_TglBtn_Interval = false;
            Ischecked_TglBtn_AEL = false;

            // connModeDlg is shown only after the toggle flags have been updated.
            connModeDlg.Visibility = Visibility.Visible;
            Ischecked_TglBtn_ExposureAdj = false;
            // These two flags record that the connection dialog is now open.
            // SaveMediaSelectPanel_Unchecked and TglBtn_Camera_Unchecked set
            // isCloseConnectionPanel back to true.
            isCloseSettingPanel = true;
            isCloseConnectionPanel = false;

        }

        private void SaveMediaSelectPanel_Unchecked(object obj)
        {
            // Unchecking only hides the dialog and marks the connection panel closed. The other
            // toggles cleared on open stay cleared.
            connModeDlg.Visibility = Visibility.Hidden;
            isCloseConnectionPanel = true;
        }

        private void btn_Close_SaveMediaSelectPanel_Click(object obj)
        {
            // In each chained assignment the backing field is written first, and the same value is
            // then passed to the property setter.
            IsVisible_ConnectPanel = _IsVisible_ConnectPanel = Visibility.Hidden;
            IsVisible_SaveMediaSelectPanel = _IsVisible_SaveMediaSelectPanel = Visibility.Hidden;
            Ischecked_TglBtn_SaveMedia = _Ischecked_TglBtn_SaveMedia = false;
        }

        // Save Media PCボタンがクリック
        // #NT0138： オムニバスバージョンアップ対応
        private void btn_PC_Checked(object obj = null)
        {

            // The usage counter is bumped only when the handler is called with no parameter. Any
            // call that passes an object skips the count.
            if (obj == null)
            {
                BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_SAVEMEDIA));
            }
            // The dialog is hidden and the toggle unchecked before the camera is contacted. The
            // panel therefore closes even when no camera is connected or the set call fails.
            connModeDlg.Visibility = Visibility.Hidden;
            Ischecked_TglBtn_SaveMedia = false;

            // With no camera connected, nothing is sent and the radio-button flags and label are
            // left as they were.
            if (cameraConnected)
            {
                // setProperty is raised to true before SetCapability and is not reset in this
                // handler.
                if (!bellerioManager.setProperty)
                    bellerioManager.setProperty = true;
                // Index 1 selects PC. The same index picks the label from SaveMediaValue and
                // matches case 1 in ReselectSaveMedia.
                setCapResult = bellerioManager.SetCapability("SaveMedia", 1u, 0);
                if (setCapResult == Bellerio.NMRESULT.NCR_OK)
                {
                    TxtBlk_SaveMedia = SaveMediaValue[1];
                    // The config file is written only when the "SaveMedia" key exists and holds a
                    // different value. A missing key is not added, and an unchanged value is not
                    // rewritten.
                    if (IsContainsKey("SaveMedia"))
                    {
                        if (xconfiguration.AppSettings.Settings["SaveMedia"].Value.ToString() != SaveMediaValue[1])
                            UpdateSetting("SaveMedia", SaveMediaValue[1]);

                    }
                    // Both other radio flags are cleared in one chained assignment, leaving PC as
                    // the only selected save-media option.
                    IsChecked_RdiBtn_Pc_Card = IsChecked_RdiBtn_Card = false;

                }
                else
                {
                    // On a failed set, the camera's current value is read back so the radio
                    // buttons show what the camera actually uses.
                    ReselectSaveMedia();
                }
            }
        }

        // Save Media CFCARDボタンがクリック
        // #NT0138： オムニバスバージョンアップ対応
        private void btn_Card_Checked(object obj = null)
        {
            if (obj == null)
            {
                BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_SAVEMEDIA));
            }
            // The dialog is hidden only when a non-null parameter is passed whose text is not
            // "CameraFocusShiftShoot". A call with null, or from the focus-shift shot path, leaves
            // connModeDlg as it is; btn_PC_Checked always hides it. The null check comes first, so
            // ToString is never called on null.
            if (connModeDlg != null && obj != null && !obj.ToString().Equals("CameraFocusShiftShoot"))
            {
                connModeDlg.Visibility = Visibility.Hidden;
            }
            Ischecked_TglBtn_SaveMedia = false;
            if (cameraConnected)
            {
                if (!bellerioManager.setProperty)
                    bellerioManager.setProperty = true;
                // Index 0 selects the card. The label from SaveMediaValue[0] and case 0 in
                // ReselectSaveMedia use the same index.
                setCapResult = bellerioManager.SetCapability("SaveMedia", 0u, 0);
                if (setCapResult == Bellerio.NMRESULT.NCR_OK)
                {
                    TxtBlk_SaveMedia = SaveMediaValue[0];
                    if (IsContainsKey("SaveMedia"))
                    {
                        if (xconfiguration.AppSettings.Settings["SaveMedia"].Value.ToString() != SaveMediaValue[0])
                            UpdateSetting("SaveMedia", SaveMediaValue[0]);

                    }

                    // Clears the PC-plus-card and PC flags so that only the card option remains
                    // selected.
                    IsChecked_RdiBtn_Pc_Card = IsChecked_RdiBtn_Pc = false;


                }
                else
                {
                    ReselectSaveMedia();
                }

            }
            // This runs after the connection block whether or not the camera was reached or the
            // set succeeded. In movie mode, choosing the card always turns PC transfer off.
            if (IsMovieMode)
                VideoSettings.IsPcTransfer = false;
        }

        // Save Media Both_CF_PC(PC take priority)ON
        // #NT0138： オムニバスバージョンアップ対応
        private void btn_PC_Card_Checked(object obj = null)
        {
            if (obj == null)
            {
                BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_SAVEMEDIA));
            }
            // Unlike the card handler, the dialog is hidden for any parameter as long as
            // connModeDlg exists.
            if (connModeDlg != null)
            {
                connModeDlg.Visibility = Visibility.Hidden;
            }
            Ischecked_TglBtn_SaveMedia = false;
            if (cameraConnected)
            {
                if (!bellerioManager.setProperty)
                    bellerioManager.setProperty = true;
                // Index 2 selects both PC and card, matching SaveMediaValue[2] and case 2 in
                // ReselectSaveMedia.
                setCapResult = bellerioManager.SetCapability("SaveMedia", 2u, 0);
                if (setCapResult == Bellerio.NMRESULT.NCR_OK)
                {
                    // Both branches set the same label text. The setting is saved only when the
                    // key exists and its stored value differs from SaveMediaValue[2].
                    if (IsContainsKey("SaveMedia") && xconfiguration.AppSettings.Settings["SaveMedia"].Value.ToString() != SaveMediaValue[2])
                    {
                        TxtBlk_SaveMedia = SaveMediaValue[2];
                        UpdateSetting("SaveMedia", SaveMediaValue[2]);
                    }
                    else
                    {
                        TxtBlk_SaveMedia = SaveMediaValue[2];
                    }
                    IsChecked_RdiBtn_Pc = IsChecked_RdiBtn_Card = false;
                }
                else
                {
                    ReselectSaveMedia();
                }

            }
            // In movie mode, PC-plus-card turns PC transfer on, again regardless of whether the
            // set call succeeded. btn_PC_Checked does not change IsPcTransfer.
            if (IsMovieMode)
                VideoSettings.IsPcTransfer = true;
        }

        /// <summary>
        /// Reads the camera's current "SaveMedia" value and checks the matching radio button. It
        /// only sets one flag to true and clears none. If the read fails, or the value is outside 0
        /// to 2, no radio flag changes.
        /// </summary>
        private void ReselectSaveMedia()
        {
            int lPresentValue;
            string[] stringEnum;
            getCapResult = bellerioManager.GetCapability(out lPresentValue, out stringEnum, "SaveMedia");
            if (getCapResult == Bellerio.NMRESULT.NCR_OK)
            {
                // 0 maps to card, 1 to PC and 2 to PC plus card, the same indices the three
                // setters pass to SetCapability.
                switch (lPresentValue)
                {
                    case 0:
                        IsChecked_RdiBtn_Card = true;
                        break;
                    case 1:
                        IsChecked_RdiBtn_Pc = true;
                        break;
                    case 2:
                        IsChecked_RdiBtn_Pc_Card = true;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion <Save Media>

        #region [Communication mode][カメラ本体]Handler

        /// <summary>
        /// Communication modeのカメラ本体イベントハンドラー
        /// </summary>
        /// <param name="obj"></param>
        private void PcCameraMode_Checked(object obj)
        {
            // The mode panel is closed first, even when the menu is disabled or no camera is
            // connected.
            btn_Close_ModePanel_Click(null);
            // Any exception thrown inside is caught and discarded, so this handler always returns
            // normally to its caller.
            try
            {
                if ((IsEnabled_Menu == true) && (this.cameraConnected == true))
                {
                    // The usage count is taken only for a call with no parameter while
                    // IsEnabled_Connected_Camera is true.
                    if (obj == null)
                    {
                        if (IsEnabled_Connected_Camera == true)
                        {
                            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_PCHOSTMODE));
                        }
                    }
                    // ValidateMode runs before CheckReleaseMode, which receives null as its
                    // parameter.
                    ValidateMode();
                    CheckReleaseMode(null);
                }
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Communication modeのカメラ本体解除ハンドラー
        /// </summary>
        /// <param name="obj"></param>
        private void PcCameraMode_Unchecked(object obj)
        {
            try
            {
                // Unlike the Checked handler, this validates without checking IsEnabled_Menu or
                // the connection, and closes no panel.
                ValidateMode();
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// [Shortcutkey] communication modeのカメラ本体　(PC Transferに切り替えた場合　CF Pc transferに切り替える）
        /// </summary>
        /// <param name="obj"></param>
        private void CameraModeChange_Shortcutkey(object obj)
        {
            // The shortcut does nothing unless the menu is enabled and a camera is connected. It
            // then flips the mode based on CheckEnablecamerabody: when it is true, the toggle is
            // unchecked and the Unchecked handler runs; otherwise the toggle is checked and the
            // Checked handler runs.
            if ((IsEnabled_Menu == true) && (this.cameraConnected == true)) { 
                if (CheckEnablecamerabody == true)
                {
                    Ischecked_bln_PcCameraMode = false;
                    PcCameraMode_Unchecked(null);
                }
                else
                {
                    Ischecked_bln_PcCameraMode = true;
                    // Passing null here means the Checked handler also takes its usage count,
                    // provided IsEnabled_Connected_Camera is true.
                    PcCameraMode_Checked(null);
                }
            }
        }
        #endregion <Commucincation mode>

        #region [Communication mode][カメラ本体情報]Handler

        /// <summary>
        /// Communication modeのカメラ本体情報イベントハンドラー[TglBtn_Camera_Checked]
        /// </summary>
        /// <param name="parameter"></param>
        private void TglBtn_Camera_Checked(object parameter)
        {
            // Same popup repositioning as the save-media handler, done before the camera list is
            // built.
            if (CheckPanelVisibility("Connection"))
                PopupPosition("ConnectionPanel");
            string[] cameraNames;
            uint[] cameraTypes;
            // Devices are enumerated each time the panel opens, so the list reflects the cameras
            // present at that moment. PreviousCameraSelection is passed along with the names.
            bellerioManager.EnumDevices(out cameraNames, out cameraTypes);
            LoadCameraavailability(cameraNames, PreviousCameraSelection);
            // The grid height is computed only after the camera list has been loaded.
            CameraGridHeight = SetCameraPanelHeight();
            ShowSettingPanel((object)CurrentEditToggleStatus.CameraPanel);
            Comm_ButtonExclusionON(NXTether.ViewModel.VMBellerioManager.ButtonKind.CameraSelect);
            showSettingsMode(CurrentEditToggleStatus.CameraPanel);
            // An eight-digit hex string is parsed as ARGB. ColorConverter.ConvertFromString
            // returns object, hence the cast to Color; a malformed string would throw a
            // FormatException.
            TxtBlk_ConnectedCName_fgColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF3C3333"));
            // The other toggles are cleared, but Ischecked_TglBtn_Camera is not set here; its
            // value comes from the toggle that raised this command.
            Ischecked_TglBtn_SaveMedia = false;
            Ischecked_TglBtn_ISO = false;
            Ischecked_TglBtn_Apeture = false;
            Ischecked_TglBtn_Mode = false;
            Ischecked_TglBtn_LightAdj = false;
            Ischecked_TglBtn_ShutterSpeed = false;
            Ischecked_TglBtn_ReleaseMode = false;
            Ischecked_TglBtn_WB = false;
            Ischecked_TglBtn_Interval = false;
            Ischecked_TglBtn_AEL = false;

            sModeDlg.ShowInTaskbar = false;

            // As with the save-media panel, the dialog is shown after the flags are cleared, and
            // the two close flags mark the connection dialog open.
            connModeDlg.Visibility = Visibility.Visible;
            Ischecked_TglBtn_ExposureAdj = false;
            isCloseSettingPanel = true;
            isCloseConnectionPanel = false;

        }

        /// <summary>
        /// Communication modeのカメラ本体情報イベントハンドラー[TglBtn_Camera_Unchecked]
        /// </summary>
        /// <param name="parameter"></param>
        private void TglBtn_Camera_Unchecked(object parameter)
        {
            // Unchecking clears the camera flag, hides the dialog, restores the six-digit RGB
            // color (full opacity) and marks both panels closed.
            Ischecked_TglBtn_Camera = false;
            connModeDlg.Visibility = Visibility.Hidden;
            TxtBlk_ConnectedCName_fgColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#D8D8D8"));
            isCloseSettingPanel = true;
            isCloseConnectionPanel = true;

        }

        private void btnCloseCameraSelectPanel_Click(object obj)
        {
            // Closing the camera-select panel writes field and property for each value. This hides
            // the connection panel and the camera grid and unchecks the camera toggle, but it
            // leaves isCloseConnectionPanel unchanged.
            IsVisible_ConnectPanel = _IsVisible_ConnectPanel = Visibility.Hidden;
            IsVisible_GridCameraSelectPanel = _IsVisible_GridCameraSelectPanel = Visibility.Hidden;
            Ischecked_TglBtn_Camera = _Ischecked_TglBtn_Camera = false;

        }
        #endregion <Commucincation mode>

        #region [Parameter check][Communication modeのメッセージ]Handler
        /// <summary>
        /// Communication modeのメッセージのイベントハンドラー
        /// </summary>
        /// <param name="obj"></param>
        public void btn_Close_Click(object obj)
        {
            // IsVisible_MessageArea, IsVisible_MessagePanel, IsVisible_butClose and
            // IsVisible_BtnWarningClose are set through their properties only. The panels below
            // set the field and then the property through a chained assignment.
            IsVisible_MessageArea = Visibility.Collapsed;
            IsVisible_MessagePanel = Visibility.Collapsed;
            IsVisible_DisabledMsgPanel = _IsVisible_DisabledMsgPanel = Visibility.Collapsed;
            IsVisible_InfoPanel = _IsVisible_InfoPanel = Visibility.Collapsed;
            IsVisible_WarningPanel = _IsVisible_WarningPanel = Visibility.Collapsed;
            IsVisible_ErrorPanel = _IsVisible_ErrorPanel = Visibility.Collapsed;
            IsVisible_vb_Info = _IsVisible_vb_Info = Visibility.Collapsed;
            IsVisible_vb_WarningError = _IsVisible_vb_WarningError = Visibility.Collapsed;
            IsVisible_butClose = Visibility.Collapsed;
            IsVisible_BtnWarningClose = Visibility.Collapsed;
            // Only the field is assigned here, so no property setter is involved in this change.
            _IsVisible_BtnInfoMsgClose = Visibility.Collapsed;
            // "#D9FFFFFF" is ARGB with alpha D9, so this is a partly transparent white, unlike the
            // opaque colors set by the camera toggle handlers.
            TxtBlk_ConnectedCName_fgColor = new System.Windows.Media.SolidColorBrush((System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#D9FFFFFF"));
            Ischecked_TglBtn_Camera = _Ischecked_TglBtn_Camera = false;
            // The release and AF release buttons are re-enabled by writing their fields directly,
            // so no property setter runs for these two values.
            _IsEnabled_btn_Release = true;
            _IsEnabled_btn_AFRelease = true;

        }
        #endregion <Parameter check>
    }
}
