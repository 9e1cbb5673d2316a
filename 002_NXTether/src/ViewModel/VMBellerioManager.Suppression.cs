/*
 * Turns the camera's shooting, recording, saving and spot white balance state into lock flags that
 * the UI binds to, shows the white balance mode with its preset comment, turns model and subtype
 * codes into camera names, and saves or loads camera settings files. The Suppress properties are
 * computed on every read, so bindings see a change only after UpdateSuppression raises
 * notifications for them. The isMirrorUp and ActualRecording setters call it. UpdateSuppression
 * also closes the option window while recording. White balance text and icon follow either the
 * photo setting or the movie mode's own value, and the preset comment is refreshed when a comments
 * capability reports new states. The settings file holds the camera's data blob followed by the
 * save path text, and loading checks the Gui_Id header to choose how that blob is sent back to the
 * camera.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.IO;
using System.Collections;
using System.Windows.Threading;
using System.Threading.Tasks;
using System.Text;
using Microsoft.Win32;
using NXTether.Model;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Net.NetworkInformation;
using NXTether;
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        public bool IsOptionWindowVisible => option != null && option.IsVisible;
        /// <summary>
        /// The setter runs UpdateSuppression on every assignment, even when the value does not
        /// change, and raises no notification for isMirrorUp itself.
        /// </summary>
        public bool isMirrorUp
        {
            get => _isMirrorUp;
            set
            {
                _isMirrorUp = value;
                UpdateSuppression();
            }

        }

        #region Shortcut
        /// <summary>
        /// Both this setter and the LviewGridRowCol setter raise a change even when the same
        /// collection is assigned again, so bound lists always rebind.
        /// </summary>
        public IList<string> Shortcut
        {
            get
            {
                return _shortcut;
            }

            set
            {
                _shortcut = value;
                raisePropertyChange("Shortcut");
            }
        }


        public ObservableCollection<string> LviewGridRowCol
        {
            get
            {
                return _lviewGridRowCol;
            }

            set
            {
                _lviewGridRowCol = value;
                raisePropertyChange("LviewGridRowCol");
            }
        }

        public string SelectedShortcut { get; set; }
        public string SelectedShortcut_AF_Photography { get; set; }
        public string SelectedShortcut_Videography { get; set; }
        #endregion

        /// <summary>
        /// These two read other state directly and raise no notification of their own. A change to
        /// SavingMovie or to the touch navigation spot white balance flag reaches the bindings only
        /// when UpdateSuppression runs.
        /// </summary>
        private bool SavingCapturedRecording => SavingMovie;
        private bool SpotWhiteBalanceAccuititionStandBy => LvViewModel.TouchNavigation.IsSpotWhiteBalance;
        public bool ActualRecording
        {
            get
            {
                return _actualRecording;
            }

            set
            {
                // The equality guard means a repeated value raises no notifications and makes no
                // dispatcher call from UpdateSuppression.
                if (value == _actualRecording)
                {
                    return;
                }

                _actualRecording = value;
                raisePropertyChange("ActualRecording");
                UpdateSuppression();
            }
        }

        /// <summary>
        /// Any one busy flag locks all controls. Spot white balance standby counts here but not in
        /// SuppressMenu, so the menu stays usable while the camera waits for a spot white balance
        /// point.
        /// </summary>
        public bool SuppressAllControls => IsMirrorShooting || Shooting || ActualRecording || SavingCapturedImages || SavingCapturedRecording || SpotWhiteBalanceAccuititionStandBy;
        /// <summary>
        /// Mirror shooting turns this flag off even while Shooting or Recording is true. For
        /// example, IsMirrorShooting=true with Shooting=true gives false, while
        /// IsMirrorShooting=false with Recording=true gives true.
        /// </summary>
        public bool SuppressShutter => !IsMirrorShooting && (Shooting || Recording || SpotWhiteBalanceAccuititionStandBy);
        /// <summary>
        /// This is true while saving a movie, or when ActualRecording is set but IsRecording is
        /// not. With IsRecording=true and ActualRecording=true it is false unless SavingMovie is
        /// true.
        /// </summary>
        public bool SupressRecording => (!IsRecording && ActualRecording) || SavingMovie;
        /// <summary>
        /// Spot white balance standby on its own sets SuppressAllControls, but it clears this flag,
        /// so the live view button stays enabled during standby.
        /// </summary>
        public bool SuppressLvButton => SuppressAllControls && !SpotWhiteBalanceAccuititionStandBy;
        public bool SuppressMenu => IsMirrorShooting || Shooting || ActualRecording || SavingCapturedImages || SavingCapturedRecording;
        public bool SuppressLvOnRecording => IsRecording || ActualRecording;
        public bool SuppressLvOnShooting => Shooting || SavingCapturedImages;
        public bool SuppressOnSpotWBStandBy => SpotWhiteBalanceAccuititionStandBy;

        /// <summary>
        /// Every computed lock flag is renamed here, and IsFocusShiftShooting is included too. A
        /// new Suppress property must be added to this list, or its bindings will never refresh.
        /// </summary>
        public void UpdateSuppression()
        {
            raisePropertyChange(nameof(SuppressAllControls));
            raisePropertyChange(nameof(SuppressShutter));
            raisePropertyChange(nameof(IsFocusShiftShooting));
            raisePropertyChange(nameof(SupressRecording));
            raisePropertyChange(nameof(SuppressLvOnRecording));
            raisePropertyChange(nameof(SuppressLvOnShooting));
            raisePropertyChange(nameof(SuppressLvButton));
            raisePropertyChange(nameof(SuppressMenu));
            raisePropertyChange(nameof(SuppressOnSpotWBStandBy));

            // Dispatcher.Invoke blocks the caller until the UI thread has run the check. The
            // window's IsVisible is read inside it because a WPF window may only be touched on its
            // own thread. The cancel handler is passed null as its sender.
            if (Recording)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (option != null && option.IsVisible) { Env_CancelButton_Click(null); }
                }));
            }
        }

        /// <summary>
        /// The entry is found by comparing its tooltip with the localized photo setting string, so
        /// WBToolTipName must come from the same string table. A null list or no matching entry
        /// gives false.
        /// </summary>
        public bool IsWhiteBlananceSameAsPhoto => WBModeList?.FirstOrDefault(x => x.WBToolTipName == BellerioManager.GetLocalizedString(IDS_ENUM.IDS_WHITEBALANCE_PHOTOSETTING))?.Ischecked ?? false;

        public string WhiteBalanceDisplayText
        {
            get
            {
                if (IsWhiteBlananceSameAsPhoto)
                {
                    // All whitespace is stripped before the mode text is looked up. For example,
                    // "A 5000" becomes "A5000". The icon below is given the unstripped string.
                    return GetWBModeText(Regex.Replace(bellerioManager.GetPhotoWB(), @"\s+", string.Empty, RegexOptions.Singleline));
                }
                return Txt_WBModeText;
            }
        }

        public Geometry WhiteBalanceDisplayIcon
        {
            get
            {
                if (IsWhiteBlananceSameAsPhoto)
                {
                    return GetWhiteBalanceIcon(bellerioManager.GetPhotoWB());
                }
                return WhiteBalanceIcon;
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it. The 100 ms delay runs inside the
        /// dispatcher call, and the continuation after Task.Delay resumes on the UI thread, so both
        /// notifications are raised there about 100 ms after the call.
        /// </summary>
        private async void UpdateWhiteBalanceDisplay()
        {
            await Application.Current.Dispatcher.InvokeAsync(async () =>
            {
                await Task.Delay(100);
                raisePropertyChange(nameof(WhiteBalanceDisplayIcon));
                raisePropertyChange(nameof(WhiteBalanceDisplayText));
            });
        }

        public WBPresetCommentsCapability PhotoWBPresetCommentsCapability { get; }
        public WBPresetCommentsCapability MovieWBPresetCommentsCapability { get; }

        /// <summary>
        /// This runs for both the photo and the movie comments capability. Only a change to
        /// AvailableStates refreshes the comment, and ShowWhiteBalanceComment is not renamed here.
        /// </summary>
        private void WBPresetCommentsCapability_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WBPresetCommentsCapability.AvailableStates))
            {
                raisePropertyChange(nameof(this.WhiteBalanceComment));
            }
        }

        /// <summary>
        /// The pattern has no anchors, so any lowercased text containing "pre1" through "pre6"
        /// matches, for example "PRE2". WhiteBalanceComment needs the whole text to equal one of
        /// those values, so this can be true while the comment is empty.
        /// </summary>
        public bool ShowWhiteBalanceComment => Regex.IsMatch(Txt_WBModeText?.ToLower() ?? string.Empty, @"pre[1-6]");
        public string WhiteBalanceComment
        {
            get
            {
                // The movie mode decides which capability is read, so the same "pre" text can give
                // different comments in photo and movie mode.
                var c = IsMovieMode? MovieWBPresetCommentsCapability : PhotoWBPresetCommentsCapability;
                if (c?.AvailableStates != null)
                {
                    // "preN" maps to AvailableStates[N-1], and each case checks the count first.
                    // For example, "Pre3" with only two states skips the return and falls through
                    // to the empty result below.
                    switch (Txt_WBModeText?.ToLower())
                    {
                        case "pre1":
                            if (c.AvailableStates.Count > 0)
                                return c.AvailableStates[0].State;
                            break;
                        case "pre2":
                            if (c.AvailableStates.Count > 1)
                                return c.AvailableStates[1].State;
                            break;
                        case "pre3":
                            if (c.AvailableStates.Count > 2)
                                return c.AvailableStates[2].State;
                            break;
                        case "pre4":
                            if (c.AvailableStates.Count > 3)
                                return c.AvailableStates[3].State;
                            break;
                        case "pre5":
                            if (c.AvailableStates.Count > 4)
                                return c.AvailableStates[4].State;
                            break;
                        case "pre6":
                            if (c.AvailableStates.Count > 5)
                                return c.AvailableStates[5].State;
                            break;
                    }
                    //D6のプリセットマニュアルの名称が''を返してくるので
                    //直前選択しているプリセットマニュアルが修正するまでは空白扱いにしておく
                    return string.Empty;
                }
                // A null capability, or one with no AvailableStates list, also gives an empty
                // comment.
                return string.Empty;
            }
        }

        public LvViewModel LvViewModel { get; }

        public PowerZoomType PowerZoomType { get; set; }

        public event CreateRectEventAction RectEvent;

        /// <summary>
        /// A code outside the cases listed gives an empty string, whether the model code or the
        /// subtype under kCameraModel_D3 is unknown. Under kCameraModel_D2 an unknown subtype falls
        /// back to "D2H".
        /// </summary>
        public string GetCameraName(short nCamera, short nSubType)
        {
            var CameraName = String.Empty;

            switch ((eCameraModel)nCamera)
            {
                case eCameraModel.kCameraModel_D1:
                    CameraName = "D1";
                    break;
                case eCameraModel.kCameraModel_D1H:
                    CameraName = "D1H";
                    break;
                case eCameraModel.kCameraModel_D1X:
                    CameraName = "D1X";
                    break;
                case eCameraModel.kCameraModel_D100:
                    CameraName = "D100";
                    break;
                case eCameraModel.kCameraModel_D200:
                    CameraName = "D200";
                    break;
                case eCameraModel.kCameraModel_D2:
                    switch ((eSrcD2CameraType)nSubType)
                    {
                        case eSrcD2CameraType.kSrcD2CameraType_D2X:
                        case eSrcD2CameraType.kSrcD2CameraType_D2X_VER2:
                            CameraName = "D2X";
                            break;
                        case eSrcD2CameraType.kSrcD2CameraType_D2XS:
                            CameraName = "D2Xs";
                            break;
                        case eSrcD2CameraType.kSrcD2CameraType_D2HS:
                        case eSrcD2CameraType.kSrcD2CameraType_D2HS_VER2:
                            CameraName = "D2Hs";
                            break;
                        default:
                            CameraName = "D2H";
                            break;
                    }
                    break;
                case eCameraModel.kCameraModel_D80:
                    CameraName = "D80";
                    break;
                case eCameraModel.kCameraModel_D70:
                    CameraName = "D70/D70s";
                    break;
                case eCameraModel.kCameraModel_D50:
                    CameraName = "D50";
                    break;
                case eCameraModel.kCameraModel_D40:
                    // This branch compares the subtype against the two eSrcD2CameraType members
                    // shown. They give "D60" and "D40X", and any other subtype gives "D40".
                    if ((eSrcD2CameraType)nSubType == eSrcD2CameraType.kSrcD3CameraType_D5000)
                    {
                        CameraName = "D60";
                    }
                    else if ((eSrcD2CameraType)nSubType == eSrcD2CameraType.kSrcD3CameraType_D5100)
                    {
                        CameraName = "D40X";
                    }
                    else
                    {
                        CameraName = "D40";
                    }
                    break;
                case eCameraModel.kCameraModel_D3:
                    // Several subtype codes can give one name. For example, four codes all give
                    // "D3", and the code for kSrcD3CameraType_Q1990 together with four others all
                    // give "Z 9".
                    switch ((eSrcD3CameraType)nSubType)
                    {
                        case eSrcD3CameraType.kSrcD3CameraType_D3:
                        case eSrcD3CameraType.kSrcD3CameraType_D3_FU1:
                        case eSrcD3CameraType.kSrcD3CameraType_D3_FU2:
                        case eSrcD3CameraType.kSrcD3CameraType_D3_FU3:
                            CameraName = "D3";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D300:
                        case eSrcD3CameraType.kSrcD3CameraType_D300_FU:
                            CameraName = "D300";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D700:
                        case eSrcD3CameraType.kSrcD3CameraType_D700_FU1:
                            CameraName = "D700";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D90:
                            CameraName = "D90";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5000:
                            CameraName = "D5000";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D300S:
                            CameraName = "D300S";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D3S:
                            CameraName = "D3S";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D7000:
                            CameraName = "D7000";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5100:
                            CameraName = "D5100";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D800:
                            CameraName = "D800";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D800E:
                            CameraName = "D800E";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D4:
                            CameraName = "D4";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D600:
                            CameraName = "D600";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5200:
                            CameraName = "D5200";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D7100:
                            CameraName = "D7100";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5300:
                            CameraName = "D5300";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Df:
                            CameraName = "Df";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D610:
                            CameraName = "D610";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D4S:
                            CameraName = "D4S";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D810:
                            CameraName = "D810";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D750:
                            CameraName = "D750";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5500:
                            CameraName = "D5500";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D7200:
                            CameraName = "D7200";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Bellerio1:
                            CameraName = "V3";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D810A:
                            CameraName = "D810A";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5:
                        case eSrcD3CameraType.kSrcD3CameraType_D5_FU1:
                        case eSrcD3CameraType.kSrcD3CameraType_D5_FU2:
                            CameraName = "D5";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D500:
                            CameraName = "D500";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D5600:
                            CameraName = "D5600";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1450:
                            CameraName = "D7500";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1330:
                            CameraName = "D850";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Z_7:
                            CameraName = "Z 7";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Z_6:
                            CameraName = "Z 6";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Z_50:
                            CameraName = "Z 50";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_D780:
                            CameraName = "D780";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1340:
                            CameraName = "D6";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1650:
                            CameraName = "Z 5";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1850:
                            CameraName = "Z 6_2";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1840:
                            CameraName = "Z 7_2";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q1990:
                            CameraName = "Z 9";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Z_9_FU1:
                        case eSrcD3CameraType.kSrcD3CameraType_Z_9_FU2:
                        case eSrcD3CameraType.kSrcD3CameraType_Z_9_FU3:
                        case eSrcD3CameraType.kSrcD3CameraType_Z_9_FU4:
                            CameraName = "Z 9";
                            break;
                        case eSrcD3CameraType.kSrcD3CameraType_Q2070:
                        case eSrcD3CameraType.kSrcD3CameraType_Z_8_FU1:
                            CameraName = "Z 8";
                            break;
                    }
                    break;
                default:
                    break;
            }
            return CameraName;
        }

        /// <summary>
        /// getCameraData is called twice. The first call, with a null buffer and length 0, returns
        /// the size needed, and the second fills a buffer of that size.
        /// </summary>
        public void saveSettingFile(string Configfile)
        {
            //カメラの設定値を取得
            ulong size = getCameraData(null, 0);
            byte[] data = new byte[size];
            getCameraData(data, size);

            // FileMode.OpenOrCreate does not shorten a file that already exists, so the old file
            // is deleted first. Without this, a new file shorter than the old one would keep the
            // old file's tail bytes after the save path.
            if (File.Exists(Configfile))
            {
                File.Delete(Configfile);
            }
            // The file holds the camera blob followed by the save path characters, encoded by the
            // writer's UTF-8 default. Write(char[]) adds no length prefix, so the path simply runs
            // to the end of the file.
            using (BinaryWriter writer = new BinaryWriter(File.Open(Configfile, FileMode.OpenOrCreate)))
            {
                //設定したファイルが再度読み込む際に機種判定を場してファイルを読み込む
                writer.Write(data, 0, (int)size);
                //TextBlockの内容を読み込んだ時に保持するようにする
                writer.Write(Encoding.UTF8.GetChars(Encoding.UTF8.GetBytes(TxtBlk_PcSavePath)));
                writer.Close();
            }
            //設定ファイルの保存実行回数処理
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_SAVEFILE));
        }

        /// <summary>
        /// The whole file is read, including any header and trailing text, and all of it is passed
        /// on with its full length. If the file does not exist, FileInfo.Length throws before
        /// anything is read, and the counter is not incremented.
        /// </summary>
        public void loadSettingFile(string configFile)
        {
            FileInfo finfo = new FileInfo(configFile);
            byte[] dataIn = new byte[finfo.Length];

            using (BinaryReader reader = new BinaryReader(File.Open(configFile, FileMode.Open)))
            {
                dataIn = reader.ReadBytes((int)finfo.Length);

                // A file shorter than Gui_Id is read but never applied to the camera. The load
                // counter below is still incremented.
                if (finfo.Length >= Gui_Id.Length)
                {
                    // 設定ファイルがGUI用の場合/
                    if (Gui_Id.Equals(Encoding.Default.GetString(dataIn, 0, Gui_Id.Length)))
                    {
                        // カメラのファンクション関数に設定位置
                        setCameraData(dataIn, (ulong)finfo.Length);
                    }
                    else
                    {
                        // 他プラットフォームの場合
                        setCameraDataCCP(dataIn, (ulong)finfo.Length);
                    }
                }
            }

            //設定ファイルのロード実行回数処理
            BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_LOADFILE));
        }
    }
}
