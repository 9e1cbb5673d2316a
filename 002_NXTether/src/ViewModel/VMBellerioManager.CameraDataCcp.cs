/*
 * Applies a saved camera-control settings block to the connected camera, and serializes the
 * current settings back into a byte buffer. setCameraDataCCP parses the incoming bytes into a
 * pCameraControlStruct, checks that the stored camera model matches the selected device, then
 * pushes each setting through bellerioManager.SetCapability and mirrors each accepted value into
 * the bound view-model properties. getCameraData walks the same settings in a fixed order and
 * appends each one as fixed-width fields after the GUI id and camera name. A running offset lets a
 * caller ask for the required size first and fill the buffer on a second call. The binding
 * properties further down hold the option lists and selections that both methods index into, so a
 * list position is also the index sent to the camera.
 */
using NXTether.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
    {
        #region APP for client set camera control parameters

        /// <summary>
        /// Returns the running size counter: it starts at the GUI id length and is then advanced by
        /// SetCameraDataCCPFullSupport. Returns 0 when the stored camera does not match the
        /// selected device. Photo and movie settings are kept apart: in movie view the m_nMovie*
        /// fields are applied, otherwise the photo fields.
        /// </summary>
        public async Task<ulong> setCameraDataCCP(byte[] pdata, ulong nSize)
        {
            bool isCameraLocked = false;
            // When PC camera mode is checked, PCHostMode is switched on for the whole apply
            // sequence and switched back off in the finally block, tracked by isCameraLocked.
            if (Ischecked_bln_PcCameraMode)
            {
                bellerioManager.SetCapability("PCHostMode", 1U);
                isCameraLocked = true;
            }

            // The GUI stays locked across the awaited delay below, and UnlockGui in finally
            // releases it on every exit path, including the early return and exceptions.
            IntPtr ipApp = IntPtr.Zero;
            LockGui();
            try
            {
                // The managed bytes are copied to unmanaged memory so that SetCameraControlState
                // can read them through a pointer. It returns, through pp, a pointer to the parsed
                // structure, which PtrToStructure then copies into a managed struct.
                ipApp = Marshal.AllocHGlobal(pdata.Length);
                Marshal.Copy(pdata, 0, ipApp, pdata.Length);
                pCameraControlStruct camera_Control_Struct = new pCameraControlStruct();
                IntPtr pp = System.IntPtr.Zero;
                BellerioManager.SetCameraControlState(pCameraControl, ipApp, nSize, ref pp);
                camera_Control_Struct = (pCameraControlStruct)Marshal.PtrToStructure(pp, typeof(pCameraControlStruct));

                ulong requiredSize = 0;

                int k = 0;
                // Only the GUI id length is counted here. The further fields are added by
                // SetCameraDataCCPFullSupport at the end.
                requiredSize = requiredSize + (ulong)Gui_Id.Length;

                // Finds the index of the device whose Name equals the previously selected camera.
                // When nothing matches, the loop leaves k equal to Devices.Count.
                for (; k < bellerioManager.Devices.Count; k++)
                {
                    if (bellerioManager.Devices[k].Name.Equals(PreviousCameraSelection))
                    {
                        break;
                    }
                }
                // The name built from the stored model and type must equal the device's
                // OriginalName, the same string getCameraData writes. Otherwise the settings
                // belong to another camera and nothing is applied.
                if (k >= bellerioManager.Devices.Count || !bellerioManager.Devices[k].OriginalName.Equals(GetCameraName((Int16)camera_Control_Struct.m_nCameraModel, (Int16)camera_Control_Struct.m_nCameraType)))
                {
                    NotificationSound(NotificationType.Warning);
                    MessageBox.Show(bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_LOAD_INVALID_SETTING),
                        "Bellerio", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Returning from inside try still runs the finally block, so PCHostMode and
                    // the GUI lock are restored even on a rejected file.
                    return 0;
                }

                eSrcExpMode currentMode = (eSrcExpMode)camera_Control_Struct.m_nExposureMode;

                // Matching is by text. The enum name with the "kSrcExpMode_" prefix removed is
                // compared with each list entry with spaces removed, both lowercased, so
                // kSrcExpMode_X matches an entry "X" in any case. The entry's position modeIndex is the
                // index sent as SettingMode.
                string ss = currentMode.ToString();

                int modeIndex = 0;
                foreach (string s in ExposureModeValue)
                {
                    if (ss.Replace("kSrcExpMode_", "").ToLower() == s.Replace(" ", "").ToLower())
                    {
                        eNkMAIDResult nkResult = bellerioManager.SetCapability("SettingMode", (uint)modeIndex);
                        // If the camera rejects the mode, the loop stops without reloading the
                        // setting-mode UI. Only a successful set calls LoadSettingMode.
                        if (nkResult != eNkMAIDResult.kNkMAIDResult_NoError)
                            break;
                        LoadSettingMode(null);
                        break;
                    }
                    modeIndex++;
                }
                // The remaining settings are sent only after a 1.4 second pause following the
                // exposure-mode change.
                await Task.Delay(1400);
                #region Shutter Speed
                // Shutterspeed..............................
                if (bellerioManager.viewMode != eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    int shutterSpeedIndex = 0;
                    if (Shutterspeed != null)
                    {
                        // Fast path: the stored index is trusted only when it is within range and
                        // the entry at that position has the same text as the stored shutter-speed
                        // string.
                        if (camera_Control_Struct.m_nShutterSpeed < Shutterspeed.Length && Shutterspeed[camera_Control_Struct.m_nShutterSpeed].Equals(camera_Control_Struct.shutterSpeedValue))
                        {
                            shutterSpeedIndex = camera_Control_Struct.m_nShutterSpeed;
                        }
                        else
                        {
                            // Otherwise the option list is refreshed from the camera and searched
                            // by text. The entry's position becomes the index, and when no entry
                            // matches the counter ends equal to the list length.
                            int shutterId;
                            string[] shutterValues;
                            bellerioManager.GetCapability(out shutterId, out shutterValues, "ShutterSpeed");
                            Shutterspeed = shutterValues;
                            foreach (string s in Shutterspeed)
                            {
                                if (s == camera_Control_Struct.shutterSpeedValue)
                                    break;
                                shutterSpeedIndex++;
                            }
                        }

                        eNkMAIDResult nkResult = bellerioManager.SetCapability("ShutterSpeed", (uint)shutterSpeedIndex);

                        // "bulb" and "time" are recognized from the stored text, not the index.
                        // They set the two mutually exclusive flags, and any other speed clears
                        // both.
                        if (camera_Control_Struct.shutterSpeedValue.ToLower() == "bulb")
                        {
                            bsetTime = false;
                            Ischecked_chk_Bulb = true;
                        }
                        else if (camera_Control_Struct.shutterSpeedValue.ToLower() == "time")
                        {
                            Ischecked_chk_Bulb = false;
                            bsetTime = true;
                        }
                        else
                        {
                            bsetTime = false;
                            Ischecked_chk_Bulb = false;
                        }

                        // The slider moves only when the camera accepted the index, so the UI
                        // keeps showing the old speed on failure.
                        if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                            Slider_ShutterSpeed_Value = shutterSpeedIndex;
                    }
                }
                #endregion
                #region Aperture
                // Aperture ...............................
                if (bellerioManager.viewMode != eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    int apertureIndex = 0;
                    if (Aperturevalue != null)
                    {
                        // Same two-step lookup as shutter speed, except the aperture list is not
                        // refreshed from the camera before the text search.
                        if (camera_Control_Struct.m_nAperture < Aperturevalue.Length && Aperturevalue[camera_Control_Struct.m_nAperture].Equals(camera_Control_Struct.apertureValue))
                        {
                            apertureIndex = camera_Control_Struct.m_nAperture;
                        }
                        else
                        {
                            foreach (string s in Aperturevalue)
                            {
                                if (s == camera_Control_Struct.apertureValue)
                                    break;
                                apertureIndex++;
                            }
                        }
                        // A text search that finds no entry leaves apertureIndex equal to Length, so in
                        // that case nothing is sent and the slider keeps its value.
                        if (Aperturevalue != null && apertureIndex < Aperturevalue.Length)
                        {
                            eNkMAIDResult nkResult = bellerioManager.SetCapability("Aperture", (uint)apertureIndex);

                            if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                                Slider_Aperture_Value = apertureIndex;
                        }
                    }
                }
                #endregion
                #region Exposure comp
                // Exposure comp...........................................
                #region Stored exposure comp
                if (bellerioManager.viewMode != eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    // The stored compensation index is an offset from the middle of the option
                    // list. For example, with 31 entries the middle is 15, so a stored 2 selects
                    // entry 17. The index is checked only against the list length.
                    int index = ExposureAdjvalue.Length / 2 + camera_Control_Struct.m_nExposureCompIndex;
                    if (index < ExposureAdjvalue.Length)
                    {
                        Slider_ExposureAdj = index;
                        double exposureIndexValue = 0.0;
                        // The entry text is parsed as a double and sent with the index. If parsing
                        // fails, TryParse leaves the value at 0.0.
                        double.TryParse(ExposureAdjvalue[index], out exposureIndexValue);
                        bellerioManager.SetCapability("ExposureComp", (uint)index, exposureIndexValue);
                    }
                }
                #endregion
                #endregion
                #region ISO
                #region Stored ISO
                // ISO value setting.......................................
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    // The stored sensitivity is an index into the camera's ISO list and is sent
                    // unchanged. The capability's selected index is updated only when the camera
                    // accepts it.
                    eNkMAIDResult nkResult = bellerioManager.SetCapability("ISO", (uint)camera_Control_Struct.m_nMovieSensitivity);
                    if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        MovieISOCapability.SelectedStateIndex = camera_Control_Struct.m_nMovieSensitivity;
                    }
                }
                else
                {
                    eNkMAIDResult nkResult = bellerioManager.SetCapability("ISO", (uint)camera_Control_Struct.m_nSensitivity);
                    if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        PhotoISOCapability.SelectedStateIndex = camera_Control_Struct.m_nSensitivity;
                    }
                }
                #endregion
                #endregion ISO
                #region Stored flash comp
                #region FlashCompIndex

                // Flash compensation, unlike exposure compensation, stores an absolute list index
                // with no centre offset, and it is applied in both photo and movie view.
                if (camera_Control_Struct.m_nFlashCompIndex < LightAdjvalue.Length)
                {
                    Slider_LightAdjValue = camera_Control_Struct.m_nFlashCompIndex;
                    double flashcompiValue = 0.0;
                    double.TryParse(LightAdjvalue[camera_Control_Struct.m_nFlashCompIndex], out flashcompiValue);
                    bellerioManager.SetCapability("FlashComp", (uint)camera_Control_Struct.m_nFlashCompIndex, flashcompiValue);
                }

                #endregion
                #endregion Stored flash comp
                #region Whitebalance & Custom WB
                // Whitebalance..............................
                string wb_value = string.Empty;
                int s1;
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    // The movie and photo branches differ only in the enum type and prefix they
                    // strip. Matching works as for the exposure mode: the list position is the
                    // WhiteBalance index, and the UI reloads only on success.
                    wb_value = ((eSrcMovieWBMode)camera_Control_Struct.m_nMovieWBMode).ToString();
                    s1 = 0;
                    if (WBModeValue != null)
                    {
                        foreach (string s in WBModeValue)
                        {
                            if (wb_value.Replace("kSrcMovieWBMode_", "").ToLower() == s.Replace(" ", "").ToLower())
                            {
                                eNkMAIDResult nkResult = bellerioManager.SetCapability("WhiteBalance", (uint)s1);
                                if (nkResult != eNkMAIDResult.kNkMAIDResult_NoError)
                                    break;
                                LoadWBMode(null);
                                break;
                            }
                            s1++;
                        }
                    }
                }
                else
                {
                    wb_value = ((eSrcWBMode)camera_Control_Struct.m_nWBMode).ToString();
                    s1 = 0;
                    if (WBModeValue != null)
                    {
                        foreach (string s in WBModeValue)
                        {
                            if (wb_value.Replace("kSrcWBMode_", "").ToLower() == s.Replace(" ", "").ToLower())
                            {
                                eNkMAIDResult nkResult = bellerioManager.SetCapability("WhiteBalance", (uint)s1);
                                if (nkResult != eNkMAIDResult.kNkMAIDResult_NoError)
                                    break;
                                LoadWBMode(null);
                                break;
                            }
                            s1++;
                        }
                    }
                }

                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    // Applied only when the stored kelvin is not above the last, highest-listed
                    // value. The index is then found by exact string comparison, so a stored 5000
                    // matches only an entry spelled "5000".
                    if (ColorTemperatureValue != null && camera_Control_Struct.m_nMovieWBTemperature <= Convert.ToUInt32(ColorTemperatureValue[ColorTemperatureValue.Length - 1]))
                    {
                        int j = Array.FindIndex(ColorTemperatureValue,
                          m => m.ToLower() == camera_Control_Struct.m_nMovieWBTemperature.ToString()); ;

                        // Both the list index j and the raw kelvin value are passed to the camera.
                        eNkMAIDResult nkResult = bellerioManager.SetCapability("WhiteBalanceKelvin", (uint)j, camera_Control_Struct.m_nMovieWBTemperature);

                        if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                            Slider_ColorTemperature_Value = j;
                    }
                }
                else
                {
                    if (ColorTemperatureValue != null && camera_Control_Struct.m_nWBTemperature <= Convert.ToUInt32(ColorTemperatureValue[ColorTemperatureValue.Length - 1]))
                    {
                        int j = Array.FindIndex(ColorTemperatureValue,
                          m => m.ToLower() == camera_Control_Struct.m_nWBTemperature.ToString()); ;
                        eNkMAIDResult nkResult = bellerioManager.SetCapability("WhiteBalanceKelvin", (uint)j, camera_Control_Struct.m_nWBTemperature);

                        if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                            Slider_ColorTemperature_Value = j;
                    }
                }

                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    // The green-magenta shift is stored as a list index. Its text is parsed to a
                    // double and sent together with the index.
                    if (ColorTemperatureGMValue != null && camera_Control_Struct.m_anMovieWBGMdirection < ColorTemperatureGMValue.Length)
                    {
                        double doubleGMValue = 0.0;
                        double.TryParse(ColorTemperatureGMValue[camera_Control_Struct.m_anMovieWBGMdirection], out doubleGMValue);
                        eNkMAIDResult nkResult = bellerioManager.SetCapability("GMDirection", (uint)camera_Control_Struct.m_anMovieWBGMdirection, doubleGMValue);

                        if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                            Slider_ColorTemperatureGM_Value = WBColorArr[camera_Control_Struct.m_anMovieWBGMdirection];
                    }
                }
                else
                {
                    if (ColorTemperatureGMValue != null && camera_Control_Struct.m_anWBGMdirection < ColorTemperatureGMValue.Length)
                    {
                        double doubleGMValue1 = 0.0;
                        double.TryParse(ColorTemperatureGMValue[camera_Control_Struct.m_anWBGMdirection], out doubleGMValue1);
                        eNkMAIDResult nkResult = bellerioManager.SetCapability("GMDirection", (uint)camera_Control_Struct.m_anWBGMdirection, doubleGMValue1);

                        if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                            Slider_ColorTemperatureGM_Value = WBColorArr[camera_Control_Struct.m_anWBGMdirection];
                    }
                }
                #endregion Whitebalance & Custom WB
                #region Stored release mode
                #region ReleaseMode
                // ReleaseMode ..............................
                eNkMAIDResult nkResultRelease = bellerioManager.SetCapability("ReleaseMode", (uint)camera_Control_Struct.m_nShootingMode);

                // The release-mode dropdown reloads only when the camera accepts the stored mode.
                if (nkResultRelease == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    LoadReleaseMode((object)null);
                }

                // For any shooting mode other than 3, a shot count below 2 is raised to 2. For
                // example, mode 1 with count 0 gives 2. For mode 3 the stored count is kept as is.
                if (camera_Control_Struct.m_nShootingMode != 3 && camera_Control_Struct.m_nShootingNum < 2)
                    camera_Control_Struct.m_nShootingNum = 2;

                // The same count feeds both the release top value and the continuous-shot count.
                Release_TopValue = Convert.ToDouble(camera_Control_Struct.m_nShootingNum);
                continuousshots = Convert.ToDouble(camera_Control_Struct.m_nShootingNum);
                #endregion
                #endregion Stored release mode
                #region WhiteBalanceFluorescent
                // WhiteBalanceFluorescent ...................

                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    // Fluorescent type is stored 1-based and sent 0-based. A stored 1 sends 0.
                    eNkMAIDResult nkResult = bellerioManager.SetCapability("WhiteBalanceFluorescent", camera_Control_Struct.m_nMovieWBFluorescent - 1U);

                    if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        LoadWBFluorescent(null);
                    }
                }
                else
                {
                    eNkMAIDResult nkResult = bellerioManager.SetCapability("WhiteBalanceFluorescent", camera_Control_Struct.m_nWBFluorescent - 1U);
                    if (nkResult == eNkMAIDResult.kNkMAIDResult_NoError)
                    {
                        LoadWBFluorescent(null);
                    }
                }
                #endregion

                // SaveMedia............................
                eNkMAIDResult nkReY = bellerioManager.SetCapability("SaveMedia", (uint)camera_Control_Struct.m_nSaveMedia - 1);

                // SaveMedia is stored 1-based (1 card, 2 PC, 3 PC and card, per the branch
                // comments) and sent minus 1. The radio buttons and PC-transfer flag change only
                // when the camera accepted the value.
                if (nkReY == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    if (camera_Control_Struct.m_nSaveMedia == 1)// card
                    {
                        btn_Card_Checked("LoadCCPFile");
                        IsChecked_RdiBtn_Card = true;
                        VideoSettings.IsPcTransfer = false;

                    }
                    else if (camera_Control_Struct.m_nSaveMedia == 2 && !IsMovieMode)  //pc
                    {
                        btn_PC_Checked("LoadCCPFile");
                        IsChecked_RdiBtn_Pc = true;
                        VideoSettings.IsPcTransfer = true;
                    }
                    else if (camera_Control_Struct.m_nSaveMedia == 3)  //pc card
                    {
                        // PC plus card is mirrored in movie mode only when full function support
                        // is on.
                        if (!IsMovieMode || IsFullFuctionSupported)
                        {
                            btn_PC_Card_Checked("LoadCCPFile");
                            IsChecked_RdiBtn_Pc_Card = true;
                            VideoSettings.IsPcTransfer = true;
                        }
                    }
                }

                #region WhiteBalanceAuto
                // WhiteBalanceAuto ...................
                uint data = 0;
                eNkMAIDResult nkAutoWB;
                // The auto white-balance type is stored 1-based and sent as data minus 1.
                if (bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    data = camera_Control_Struct.m_nMovieWBAutoType;
                    nkAutoWB = bellerioManager.SetCapability("WhiteBalanceAuto", camera_Control_Struct.m_nMovieWBAutoType - 1U);
                }
                else
                {
                    data = camera_Control_Struct.m_nWBAutoType;
                    nkAutoWB = bellerioManager.SetCapability("WhiteBalanceAuto", camera_Control_Struct.m_nWBAutoType - 1U);
                }

                if (nkAutoWB == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    // The 0-based value picks the UI option: 1 selects A2, 2 selects A0 and 3
                    // selects A1. For example, a stored 2 sends 1 and shows A2. A value of 0
                    // leaves the property unchanged.
                    if ((data - 1) == 1)
                    {
                        EnumWBAutoProperty = EnumWBAuto.A2;
                    }
                    else if ((data - 1) == 2)
                    {
                        EnumWBAutoProperty = EnumWBAuto.A0;
                    }
                    else if ((data - 1) == 3)
                    {
                        EnumWBAutoProperty = EnumWBAuto.A1;
                    }
                }
                #endregion
                #region AELock
                // AELock ...................
                uint AELock = Convert.ToUInt32(camera_Control_Struct.m_bAELock);
                eNkMAIDResult nkAELock;
                // The stored boolean is sent as 0 or 1.
                nkAELock = bellerioManager.SetCapability("AELock", AELock);
                if (nkAELock == eNkMAIDResult.kNkMAIDResult_NoError)
                {
                    // On success the matching radio-button handler runs. The ON handler gets the
                    // "LoadCCPFile" tag, like the other load-path handlers.
                    if (AELock == 0)
                    {
                        RdiBtn_AEL_OFF_Checked(null);
                    }
                    else if (AELock == 1)
                    {
                        RdiBtn_AEL_ON_Checked("LoadCCPFile");
                    }
                }
                else
                {
                    // A camera without AE lock support forces the UI to OFF and disables the
                    // toggle. Other errors leave the UI untouched.
                    if (nkAELock == eNkMAIDResult.kNkMAIDResult_NotSupported)
                    {
                        RdiBtn_AEL_OFF_Checked(null);
                        IsEnabled_TglBtn_AEL = false;
                    }
                }
                #endregion
                #region AutoISO

                // The movie auto-ISO flag is used only in movie view and when that capability
                // works. In every other case the photo flag is applied if the photo capability
                // works, including movie view without a working movie auto ISO.
                if (MovieAutoISOCapability.IsFuctional && bellerioManager.viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    MovieAutoISOCapability.CurrentState = Convert.ToBoolean(camera_Control_Struct.m_bMovieAutoSensitivity);
                }
                else if (PhotoAutoISOCapability.IsFuctional)
                {
                    PhotoAutoISOCapability.CurrentState = Convert.ToBoolean(camera_Control_Struct.m_bAutoSensitivity);
                }
                #endregion

                // The remaining camera-specific settings are applied here, and requiredSize is
                // advanced by reference to cover them.
                SetCameraDataCCPFullSupport(camera_Control_Struct, ref requiredSize, nSize, bellerioManager.viewMode);

                return requiredSize;
            }
            finally
            {
                // setProperty is set true only around the PCHostMode reset and cleared right
                // after.
                if (isCameraLocked)
                {
                    bellerioManager.setProperty = true;
                    bellerioManager.SetCapability("PCHostMode", 0U);
                    bellerioManager.setProperty = false;
                }
                UnlockGui();
                Marshal.FreeHGlobal(ipApp);
            }
        }
        // Fills the buffer with the current camera data and returns the required size.
        public ulong getCameraData(byte[] pdata, ulong nSize)
        {
            // Two-pass use: call with a null buffer to get the total size, then call again with a
            // buffer of at least that size. Every field reserves its bytes by advancing
            // requiredSize first and is written only if pdata is non-null and nSize covers the new
            // end. A short buffer therefore receives the leading fields that fit, and the full
            // size is still returned.
            ulong requiredSize = 0;
            int id;
            string[] data;

            // Layout example with an 8-character GUI id and camera name "ABC": id bytes 0–7, name
            // length 8–9, name 10–12, view mode 13–14, setting mode 15–16. Numbers use
            // BitConverter's machine byte order.
            int preVal = Gui_Id.Length;
            // viewMode stays None unless the view-mode field is actually written. The ISO and
            // auto-ISO fields below branch on this local copy.
            eNkMAIDLiveViewSelector viewMode = eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None;
            int k = 0;
            // for gui_id
            requiredSize = requiredSize + (ulong)preVal;

            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(Encoding.ASCII.GetBytes(Gui_Id), 0, pdata, (int)requiredSize - preVal, preVal);
            }
            // for camera name length
            requiredSize = requiredSize + 2;
            // Same device search as in setCameraDataCCP, so the name written here is the one the
            // load path compares against.
            for (; k < bellerioManager.Devices.Count; k++)
            {
                if (bellerioManager.Devices[k].Name.Equals(PreviousCameraSelection))
                {
                    break;
                }
            }
            // for camera name
            if (k < bellerioManager.Devices.Count)
            {
                // The 2-byte length slot was reserved before the device check. With no matching device,
                // the slot stays in the layout but is never written and no name bytes follow.
                if (pdata != null && nSize >= requiredSize)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(bellerioManager.Devices[k].OriginalName.Length)), 0, pdata, (int)(requiredSize - 2), 2);
                    Buffer.BlockCopy(Encoding.ASCII.GetBytes(bellerioManager.Devices[k].OriginalName), 0, pdata, (int)requiredSize, bellerioManager.Devices[k].OriginalName.Length);
                }
                // The name is written as ASCII with no terminator. Its length is read from the
                // preceding 2-byte field.
                requiredSize = requiredSize + (ulong)bellerioManager.Devices[k].OriginalName.Length;
            }

            // for view mode
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                viewMode = bellerioManager.viewMode;
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(bellerioManager.viewMode)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for setting mode
            bellerioManager.GetCapability(out id, out data, "SettingMode");
            // Setting mode, release mode, white balance and the other GetCapability-driven fields
            // store the camera's current option index (id), not the option text.
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for check_bulb
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Ischecked_chk_Bulb)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for second_value
            requiredSize = requiredSize + 2;
            // The bulb seconds and minutes come from the text-box properties and are converted to
            // 16-bit values.
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Txt_BulbSecondValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for minute_value
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Txt_BulbMinuteValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for shutter speed and time bulb mode
            bellerioManager.GetCapability(out id, out data, "ShutterSpeed");
            // This field is 4 bytes: a 16-bit "time" flag (1 when the current shutter entry reads
            // "time"), then the 16-bit shutter index.
            requiredSize = requiredSize + 4;
            if (pdata != null && nSize >= requiredSize)
            {
                if (data != null && data[id].ToLower() == "time")
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(1)), 0, pdata, (int)(requiredSize - 4), 2);
                }
                else
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(0)), 0, pdata, (int)(requiredSize - 4), 2);
                }
                // With flicker shutter speed on, the camera's own index is written. Otherwise the
                // slider position is written.
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(IsFlickerShutterSpeed ? id : Slider_ShutterSpeed_Value)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for aperture value
            bellerioManager.GetCapability(out id, out data, "Aperture");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(_Slider_Aperture_Value)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // for iso
            bellerioManager.GetCapability(out id, out data, "ISO");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                // Photo ISO is written unless viewMode is Movie, which writes the movie ISO index.
                if (viewMode != eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoISOCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                }
                else
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieISOCapability.SelectedStateIndex)), 0, pdata, (int)(requiredSize - 2), 2);
                }
            }

            //for Auto ISO
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                if (viewMode != eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie)
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(PhotoAutoISOCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
                }
                else
                {
                    Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(MovieAutoISOCapability.CurrentState)), 0, pdata, (int)(requiredSize - 2), 2);
                }
            }

            // for exposure index
            bellerioManager.GetCapability(out id, out data, "ExposureComp");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                // Exposure and flash compensation write the slider positions, which for exposure
                // compensation is the centred list index that setCameraDataCCP rebuilds from its
                // stored offset.
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(_Slider_ExposureAdj)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "FlashComp");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToInt16(Slider_LightAdjValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "ReleaseMode");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Release_TopValue fills two consecutive 2-byte slots, each converted to UInt16.
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Release_TopValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Release_TopValue)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "WhiteBalance");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "WhiteBalanceFluorescent");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "WhiteBalanceAuto");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "WhiteBalanceKelvin");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "GMDirection");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "SaveMedia");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // The interval-shooting block: enabled flag, shot count, hours, minutes, seconds,
            // autofocus flag and shoot-until-cancelled flag, each as a 16-bit field in that order.
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Ischecked_RdiBtn_Interval_ON)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(TxtNumberofshots)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(TxtIntervalHour)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(TxtIntervalMinutes)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(TxtIntervalSeconds)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Ischecked_Interval_autofocus)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(Ischecked_Shootuntilcancelled)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            bellerioManager.GetCapability(out id, out data, "AELock");
            requiredSize = requiredSize + 2;
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(id)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            // Camera-specific fields are appended here, sharing the same running offset and size
            // checks.
            GetCameraDataFullSupport(pdata, ref requiredSize, nSize, viewMode);

            // for pc save path length
            requiredSize = requiredSize + 2;
            // Only the save-path length is written. The path text itself is not appended.
            if (pdata != null && nSize >= requiredSize)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(Convert.ToUInt16(TxtBlk_PcSavePath.Length)), 0, pdata, (int)(requiredSize - 2), 2);
            }

            return requiredSize;
        }

        #endregion APP for client set camera control parameters
        #region Binding Variable

        #region Auto WB's

        /// <summary>
        /// Auto white-balance selection bound to the UI. setCameraDataCCP also sets it after
        /// loading a settings file.
        /// </summary>
        public EnumWBAuto EnumWBAutoProperty
        {
            get
            {
                return _EnumWBAutoProperty;
            }
            set
            {
                // The outgoing value's name is saved before the field changes, so
                // EnumWBAutoPropertyCurrent holds the previous selection.
                EnumWBAutoPropertyCurrent = _EnumWBAutoProperty.ToString();
                // The usage counter advances only for a real change while a camera is connected.
                if (_EnumWBAutoProperty != value && cameraConnected)
                {
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_WB));
                }
                _EnumWBAutoProperty = value;
                raisePropertyChange("EnumWBAutoProperty");
                // WBAuto_ValueChanged runs on every assignment, even when the value is unchanged.
                WBAuto_ValueChanged(EnumWBAutoProperty);
            }
        }

        /// <summary>
        /// Plain storage with no change notification. The UI is not told when it updates.
        /// </summary>
        public string EnumWBAutoPropertyCurrent
        {
            get
            {
                return _EnumWBAutoPropertyCurrent;
            }
            set
            {
                _EnumWBAutoPropertyCurrent = value;
            }
        }

        #endregion Auto WB's

        public List<ButtonList> items { get; set; }
        /// <summary>
        /// Collection setters replace the whole collection and notify once. Changes to items inside
        /// it are left to ObservableCollection.
        /// </summary>
        public ObservableCollection<ButtonList> CameraItems
        {
            get { return _CameraItems; }
            set
            {
                _CameraItems = value;
                raisePropertyChange("CameraItems");
            }
        }

        public ObservableCollection<SettingMode> CameraSettingMode
        {
            get { return _CameraSettingMode; }
            set
            {
                _CameraSettingMode = value;
                raisePropertyChange("CameraSettingMode");
            }
        }

        public ObservableCollection<Installedsoftware> Installedsoftwares
        {
            get { return _Installedsoftwares; }
            set
            {
                _Installedsoftwares = value;
                raisePropertyChange("Installedsoftwares");
            }
        }
        public ObservableCollection<ReleaseMode> ReleaseSettingMode
        {
            get { return _ReleaseSettingMode; }
            set
            {
                _ReleaseSettingMode = value;
                raisePropertyChange("ReleaseSettingMode");
            }
        }

        /// <summary>
        /// Computed from WBModeList: the tooltip name of the first checked mode. It is null when
        /// the list is null or nothing is checked, and it raises no notification of its own.
        /// </summary>
        public string WhiteBalanceSelectionName
        {
            get
            {
                return WBModeList?.FirstOrDefault(x => x.Ischecked)?.WBToolTipName;
            }
        }

        public ObservableCollection<WBMode> WBModeList
        {
            get { return _WBModeList; }
            set
            {
                _WBModeList = value;
                raisePropertyChange("WBModeList");
            }
        }

        public ObservableCollection<WhiteBalanceFlourescent> FlourescentList
        {
            get { return _flourescentList; }
            set
            {
                _flourescentList = value;
                raisePropertyChange("FlourescentList");
            }
        }

        private List<cISOSetting> ISOitems { get; set; }
        private List<ExposureSetting> ExposureList { get; set; }
        #endregion Binding Variable


        public string[] ISOSetting { get; set; }

        /// <summary>
        /// Option text lists. An entry's position is the index sent to the camera, which is how
        /// setCameraDataCCP turns stored text back into capability indexes.
        /// </summary>
        public string[] ExposureModeValue { get; set; }
        public string[] CompleteReleaseMode { get; set; }
        /// <summary>
        /// setCameraDataCCP may replace this list with a fresh one read from the camera.
        /// </summary>
        public string[] Shutterspeed { get; set; }
        public string[] Aperturevalue { get; set; }
        /// <summary>
        /// The entry at Length / 2 is the zero point for stored exposure-compensation offsets.
        /// </summary>
        public string[] ExposureAdjvalue { get; set; }
        public string[] LightAdjvalue { get; set; }
        /// <summary>
        /// Expected in ascending order with numeric text, since the last entry is parsed as the
        /// upper kelvin limit.
        /// </summary>
        public string[] ColorTemperatureValue { get; set; }
        /// <summary>
        /// Index-aligned with WBColorArr: the same position gives the GM text here and the slider
        /// value there.
        /// </summary>
        public string[] ColorTemperatureGMValue { get; set; }
        public string[] LViewZoomValue { get; set; }
        /// <summary>
        /// Entries are compared with enum names after removing spaces and ignoring case.
        /// </summary>
        public string[] WBModeValue { get; set; }
        public string[] WBATypeValue { get; set; }
        public string[] ReleaseModeValue { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Visibility and flag properties store the value and always raise a change notification,
        /// with no equality check.
        /// </summary>
        public Visibility IsVisible_ConnectPanel
        {
            get
            {
                return _IsVisible_ConnectPanel;
            }

            set
            {
                _IsVisible_ConnectPanel = value;
                raisePropertyChange("IsVisible_ConnectPanel");
            }
        }
        public bool ExpouserComp
        {
            get
            {
                return _ExpouserComp;
            }

            set
            {
                _ExpouserComp = value;
                raisePropertyChange("ExpouserComp");
            }
        }
        public bool FlashCompImage
        {
            get
            {
                return _FlashCompImage;
            }

            set
            {
                _FlashCompImage = value;
                raisePropertyChange("FlashCompImage");
            }
        }
    }
}
