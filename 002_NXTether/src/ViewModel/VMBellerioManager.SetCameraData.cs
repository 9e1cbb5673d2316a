/*
 * Applies a saved settings blob to the camera and to the view model's controls, one little-endian
 * 16-bit field at a time. setCameraData first checks that the blob matches the selected device and
 * the current capture mode, and warns and returns 0 otherwise. It then advances a running offset,
 * requiredSize, through fields in a fixed order. Each value is sent through SetCapability, and the
 * matching UI state is refreshed when that succeeds. Fields past nSize are skipped.
 * SetCameraDataFullSupport consumes a middle section, and a length-prefixed UTF-8 save folder
 * comes last. The GUI stays locked for the whole call.
 */
using Microsoft.Win32;
using NXTether.Common;
using NXTether.Model;
using NXTether.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace NXTether.ViewModel
{
	public partial class VMBellerioManager : INotifyPropertyChanged, IPopupHost
	{
		#region Others

		/// <summary>
		/// Returns the offset reached after the last field, or 0 when the device or mode check
		/// rejects the data.
		/// </summary>
		public async Task<ulong> setCameraData(byte[] pdata, ulong nSize)
		{
			bool isCameraLocked = false;
			// In PC camera mode, PC host mode is set for the duration of the load. The finally
			// block sets it back to 0 on every exit, including the early returns.
			if (Ischecked_bln_PcCameraMode)
			{
				bellerioManager.SetCapability("PCHostMode", 1, 0);

				isCameraLocked = true;
			}

			LockGui();

			try
			{
				ulong requiredSize = 0;
				string txtDeviceName = string.Empty;

				bool timeShutterSpeed = false;

				// Check Device
				requiredSize += (ulong)Gui_Id.Length; // Gui_ID
				requiredSize += 2; // Device_Name's Length

				// The first Gui_Id.Length bytes are counted but not compared; only the device name
				// length that follows them is read.
				if (pdata != null && nSize >= requiredSize)
				{
					int tmpSelIndex = 0;
					// Each field is read from the two bytes just before requiredSize, low byte
					// first. Example: bytes 0x05, 0x01 give 1*256+5 = 261.
					Int16 tmpDeviceLen = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					// Searches for the device whose Name equals PreviousCameraSelection. If none
					// matches, tmpSelIndex ends at Count and the else branch rejects the data.
					for (; tmpSelIndex < bellerioManager.Devices.Count; tmpSelIndex++)
					{
						if (bellerioManager.Devices[tmpSelIndex].Name.Equals(PreviousCameraSelection))
						{
							break;
						}
					}
					// The stored name length must equal the selected device's OriginalName length
					// before the name bytes are decoded as ASCII and compared.
					if (tmpSelIndex < bellerioManager.Devices.Count && tmpDeviceLen == bellerioManager.Devices[tmpSelIndex].OriginalName.Length)
					{
						requiredSize += (ulong)tmpDeviceLen;
						// If the name bytes run past nSize, the comparison is skipped and loading
						// continues.
						if (pdata != null && nSize >= requiredSize)
						{
							string tmpDeviceName = System.Text.Encoding.ASCII.GetString(pdata, (Int16)requiredSize - tmpDeviceLen, tmpDeviceLen);
							if (!bellerioManager.Devices[tmpSelIndex].OriginalName.Equals(tmpDeviceName))
							{
								NotificationSound(NotificationType.Warning);
								MessageBox.Show(bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_LOAD_INVALID_SETTING), "Bellerio",
											MessageBoxButton.OK, MessageBoxImage.Exclamation);
								return 0;
							}
						}
					}
					else
					{
						NotificationSound(NotificationType.Warning);
						MessageBox.Show(bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_LOAD_INVALID_SETTING), "Bellerio",
									MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return 0;
					}
				}

				// Check 3rd Capture mode
				requiredSize += 2; // tdrive mode
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capMode = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					// The stored capture mode must equal the current viewMode. A mismatch warns
					// and returns 0 before any setting from the blob is applied.
					if (capMode != (int)bellerioManager.viewMode)
					{
						NotificationSound(NotificationType.Warning);
						MessageBox.Show(bellerioManager.getLocalizedString(IDS_ENUM.IDS_WARNING_LOAD_INVALID_SETTING), "Bellerio",
									MessageBoxButton.OK, MessageBoxImage.Exclamation);
						return 0;
					}
				}

				// SettingMode
				requiredSize += 2;
				if (pdata != null && nSize >= requiredSize)
				{
					// first set SettingMode
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					string tmpTxtModeNon = TxtBlk_TextModeNon;
					// SettingMode is applied before the delay and the shutter checks, which read
					// TxtBlk_TextModeNon. LoadSettingMode refreshes the mode UI only when the
					// camera accepts the value.
					var setCapResult = bellerioManager.SetCapability("SettingMode", (uint)capValue);

					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						LoadSettingMode(null);
					}
				}

				// Wait for the mode setting to be done
				await Task.Delay(1400);

				//// Then set ShutterSpeed
				CheckShutterSpeed(null);

				requiredSize += 2; // Shutter Speed Slider
				if (pdata != null && nSize >= requiredSize && IsEnabled_TglBtn_ShutterSpeed)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);

					// Fixed the error message for M Bulb mode
					bool varBulbMode = System.Convert.ToBoolean(capValue);

					// Bulb is accepted only when TxtBlk_TextModeNon is "M"; the two halves of the
					// condition differ only in Ischecked_bln_PcCameraMode. A nonzero flag in any
					// other mode leaves Ischecked_chk_Bulb as it was.
					if (varBulbMode && !Ischecked_bln_PcCameraMode && TxtBlk_TextModeNon == "M"
						|| varBulbMode && Ischecked_bln_PcCameraMode && TxtBlk_TextModeNon == "M")
					{
						Ischecked_chk_Bulb = varBulbMode;
						System.Diagnostics.Debug.WriteLine("******* BULB M MODE set");
					}
					else if (!varBulbMode)
					{
						Ischecked_chk_Bulb = varBulbMode;
						System.Diagnostics.Debug.WriteLine("******* Ischecked_chk_Bulb set");
					}

					int tmpSelIndex;
					string[] tmpshutterspeed;
					getCapResult = bellerioManager.GetCapability(out tmpSelIndex, out tmpshutterspeed, "ShutterSpeed");

					// if not enabled bulb mode in mode M, force disable bulb switch
					if (getCapResult == eNkMAIDResult.kNkMAIDResult_NoError && tmpshutterspeed != null)
					{
						// If the camera's shutter list has no "Bulb" entry, the flag is cleared
						// whatever value was stored.
						if (!tmpshutterspeed.Contains("Bulb"))
						{
							Ischecked_chk_Bulb = false;
						}
					}
				}

				requiredSize += 2; // Bulb value Second
				// Bulb seconds and minutes are applied only when bulb ended up enabled. Their 2
				// bytes are still added to requiredSize, so later offsets stay aligned whether or
				// not a field is used.
				if (pdata != null && nSize >= requiredSize && Ischecked_chk_Bulb && IsEnabled_TglBtn_ShutterSpeed)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					Txt_BulbSecondValue = capValue;
				}

				requiredSize += 2; // Bulb value Minute(1~30)
				if (pdata != null && nSize >= requiredSize && Ischecked_chk_Bulb && IsEnabled_TglBtn_ShutterSpeed)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					Txt_BulbMinuteValue = capValue;
				}

				requiredSize += 2; // time check
				if (pdata != null && nSize >= requiredSize && IsEnabled_TglBtn_ShutterSpeed)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);

					// The time flag goes into bsetTime and is copied to timeShutterSpeed, which
					// stays false when this field is skipped.
					bsetTime = System.Convert.ToBoolean(capValue);
					timeShutterSpeed = bsetTime;


					int tmpSelIndex = 0;
					string[] tmpShutterSpeed;
					var timeCapResult = bellerioManager.GetCapability(out tmpSelIndex, out tmpShutterSpeed, "ShutterSpeed");
					Shutterspeed = tmpShutterSpeed;

					// Looks up the "time" entry by lowering each shutter label before comparing.
					int timeIndex = Array.FindIndex(Shutterspeed, m => m.ToLower() == "time");


					if (timeCapResult == eNkMAIDResult.kNkMAIDResult_NoError && bsetTime)
					{
						Slider_ShutterSpeed_Value = timeIndex;
					}


				}

				requiredSize += 2; // Shutter Speed

				// SetShutter
				if (pdata != null && nSize >= requiredSize && !Ischecked_chk_Bulb && !timeShutterSpeed)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					var setCapResult = bellerioManager.SetCapability("ShutterSpeed", (uint)capValue);

					int tmpSelIndex;
					string[] shutterSpeed;
					bellerioManager.GetCapability(out tmpSelIndex, out shutterSpeed, "ShutterSpeed");
					Shutterspeed = shutterSpeed;

					// check whether SS is the Flicker Reduction and update UI
					if (!IsFlickerShutterSpeed)
					{
						LoadFlickerReductionwithShutterSpeed(null);
					}

				}

				requiredSize += 2; // Aperture Slider
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					// Indices outside Aperturevalue are ignored. The slider moves only after the
					// camera accepts the index.
					if (Aperturevalue != null && capValue >= 0 && capValue < Aperturevalue.Length)
					{
						var setCapResult = bellerioManager.SetCapability("Aperture", (uint)capValue);
						if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
						{
							Slider_Aperture_Value = capValue;
						}
					}
				}

				requiredSize += 2; // ISO
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					var setCapResult = bellerioManager.SetCapability("ISO", (uint)capValue);

					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						// The ISO index goes to the photo or the movie capability, depending on
						// viewMode, which the mode check already matched.
						if (bellerioManager.viewMode == Model.BellerioManager.ModeType.Photo)
						{
							PhotoISOCapability.SelectedStateIndex = capValue;
						}
						else
						{
							MovieISOCapability.SelectedStateIndex = capValue;
						}
					}
				}

				requiredSize += 2; // AutoISOEnable
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);

					if (bellerioManager.viewMode == Model.BellerioManager.ModeType.Photo)
					{
						PhotoAutoISOCapability.CurrentState = System.Convert.ToBoolean(capValue);
					}
					else
					{
						MovieAutoISOCapability.CurrentState = System.Convert.ToBoolean(capValue);
					}
				}

				requiredSize += 2; // ExposureAdj Slider
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					if (capValue >= 0 && capValue < ExposureAdjvalue.Length)
					{
						double result;
						double.TryParse(ExposureAdjvalue[capValue], out result);
						// Both the index and the number parsed from ExposureAdjvalue are sent.
						// Text that does not parse sends 0, because TryParse leaves result at 0.
						var setCapResult = bellerioManager.SetCapability("ExposureComp", (uint)capValue, result);
						if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
						{
							Slider_ExposureAdj = capValue;
						}
					}
				}

				requiredSize += 2; // Light Adjustment
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					if (capValue >= 0 && capValue < LightAdjvalue.Length)
					{
						double result;
						double.TryParse(LightAdjvalue[capValue], out result);
						var setCapResult = bellerioManager.SetCapability("FlashComp", (uint)capValue, result);
						if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
						{
							Slider_LightAdjValue = capValue;
						}
					}
				}

				requiredSize += 2; // ReleaseMode
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);

					var setCapResult = bellerioManager.SetCapability("ReleaseMode", (uint)capValue);

					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						LoadReleaseMode((object)null);
					}
				}

				requiredSize += 2; // Release Top value
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					// The release top value and the self-timer value both write Release_TopValue.
					// The self-timer field overwrites it only when IsSelfTimerReleaseMode is true
					// after LoadReleaseMode.
					Release_TopValue = System.Convert.ToDouble(capValue);
				}

				requiredSize += 2; // SelfTimer value
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					if (IsSelfTimerReleaseMode)
					{
						Release_TopValue = System.Convert.ToDouble(capValue);
					}
				}

				requiredSize += 2; // WBMode
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					if (capValue >= 0 && capValue < WBModeValue.Length)
					{
						var setCapResult = bellerioManager.SetCapability("WhiteBalance", (uint)capValue);

						if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
						{
							LoadWBMode(null);
						}
					}
				}

				requiredSize += 2; // WB Fluorescent
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);

					var setCapResult = bellerioManager.SetCapability("WhiteBalanceFluorescent", (uint)capValue);

					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						LoadWBFluorescent(null);
					}
				}

				requiredSize += 2; // WBAuto
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					var setCapResult = bellerioManager.SetCapability("WhiteBalanceAuto", (uint)capValue);
					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						// Stored codes 1, 2 and 3 map to A2, A0 and A1. Any other code is still
						// sent to the camera but leaves EnumWBAutoProperty unchanged.
						if (capValue == 1)
						{
							EnumWBAutoProperty = EnumWBAuto.A2;
						}
						else if (capValue == 2)
						{
							EnumWBAutoProperty = EnumWBAuto.A0;
						}
						else if (capValue == 3)
						{
							EnumWBAutoProperty = EnumWBAuto.A1;
						}
					}
				}

				requiredSize += 2; // ColorTemperature
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					if (capValue >= 0 && capValue < ColorTemperatureValue.Length)
					{
						double result;
						double.TryParse(ColorTemperatureValue[capValue], out result);
						var setCapResult = bellerioManager.SetCapability("WhiteBalanceKelvin", (uint)capValue, result);
						if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
						{
							Slider_ColorTemperature_Value = capValue;
						}
					}
				}

				requiredSize += 2; // ColorTemperatureGM
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					if (capValue >= 0 && capValue < ColorTemperatureGMValue.Length)
					{
						double result;
						double.TryParse(ColorTemperatureGMValue[capValue], out result);
						var setCapResult = bellerioManager.SetCapability("GMDirection", (uint)capValue, result);
						if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
						{
							// The GM slider gets the WBColorArr entry at the index, not the index
							// itself.
							Slider_ColorTemperatureGM_Value = WBColorArr[capValue];
						}
					}
				}

				requiredSize += 2; // SaveMedia
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					var setCapResult = bellerioManager.SetCapability("SaveMedia", (uint)capValue);

					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						// Codes 0, 1 and 2 run the card, PC and PC-plus-card handlers and check
						// the matching radio button; any other code changes no control.
						if (capValue == 0)
						{
							btn_Card_Checked("LoadFile");
							IsChecked_RdiBtn_Card = true;
						}
						else if (capValue == 1)
						{
							btn_PC_Checked("LoadFile");
							IsChecked_RdiBtn_Pc = true;
						}
						else if (capValue == 2)
						{
							btn_PC_Card_Checked("LoadFile");
							IsChecked_RdiBtn_Pc_Card = true;
						}
					}
				}

				requiredSize += 2; // HDRMode
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					bool checkHDRMode = System.Convert.ToBoolean(capValue);

					LoadHDRMode(checkHDRMode);
				}

				// The interval values are copied into the view model with no range check.
				requiredSize += 2; // TriggerC NumberofShots Value
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					TxtNumberofshots = capValue;
				}

				requiredSize += 2; // TriggerC Hour Value
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					TxtIntervalHour = capValue;
				}

				requiredSize += 2; // TriggerC Minute Value
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					TxtIntervalMinutes = capValue;
				}

				requiredSize += 2; // TriggerC Second Value
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					TxtIntervalSeconds = capValue;
				}

				requiredSize += 2; // Interval_autofocus
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					Ischecked_Interval_autofocus = System.Convert.ToBoolean(capValue);
				}

				requiredSize += 2; // Shootuntilcancelled
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					Ischecked_Shootuntilcancelled = System.Convert.ToBoolean(capValue);
				}

				requiredSize += 2; // AEL
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					var setCapResult = bellerioManager.SetCapability("AELock", (uint)capValue);

					if (setCapResult == eNkMAIDResult.kNkMAIDResult_NoError)
					{
						if (capValue == 0)
						{
							RdiBtn_AEL_OFF_Checked(null);
						}
						else if (capValue == 1)
						{
							RdiBtn_AEL_ON_Checked("LoadFile");
							Ischecked_RdiBtn_AEL_ON = true;
						}
					}
					else if (setCapResult == eNkMAIDResult.kNkMAIDResult_NotSupported)
					{
						RdiBtn_AEL_OFF_Checked(null);
						IsEnabled_TglBtn_AEL = false;
					}
				}


				// SetCameraDataFullSupport reads its own section and advances requiredSize by
				// reference, so the save path fields are read from wherever it stops.
				SetCameraDataFullSupport(pdata, ref requiredSize, nSize, bellerioManager.viewMode);

				requiredSize += 2; // PcSavePath length
				int len = 0;
				if (pdata != null && nSize >= requiredSize)
				{
					Int16 capValue = (Int16)(pdata[requiredSize + 1 - 2] * 256 + pdata[requiredSize - 2]);
					len = capValue;
				}

				// The save path is stored as a 2-byte length followed by that many UTF-8 bytes. A
				// zero or unread length adds nothing to requiredSize.
				requiredSize += (ulong)len;
				if (pdata != null && nSize >= requiredSize)
				{
					// Decodes from the path's first byte through nSize. Example: with nSize 120,
					// requiredSize 110 and len 10, it decodes 10 + 10 = 20 bytes starting at
					// offset 100.
					string tmpPath = System.Text.Encoding.UTF8.GetString(pdata, (int)requiredSize - len, (int)((nSize - requiredSize) + (ulong)len));
					// The path is adopted only if the folder exists, and UpdateSavePath then saves
					// it to the setting.
					if (Directory.Exists(tmpPath))
					{
						TxtBlk_PcSavePath = tmpPath;
						UpdateSavePath("");
					}
				}

				ValidateMode();

				// The returned offset can exceed nSize when the data is shorter than the full
				// field layout.
				return requiredSize;
			}
			finally
			{
				// This also runs on the early returns. PC host mode is released only if this call
				// set it, and the GUI is unlocked last.
				if (isCameraLocked)
				{
					bellerioManager.SetCapability("PCHostMode", (uint)0, (double)0);
				}

				UnlockGui();
			}
		}
		
		#endregion
    }
}
