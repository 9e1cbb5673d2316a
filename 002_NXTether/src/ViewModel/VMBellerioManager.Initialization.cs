/*
 * Wires camera capability notifications to screen refreshes, and holds the bracketing step and
 * center values the screen binds to. OnIntialization first refreshes the status message and white
 * balance display. It then subscribes handlers that recompute derived properties, refresh
 * dependent movie-side displays, or set the shooting type when the camera starts interval, focus
 * shift or pixel shift shooting. Handlers that touch collections or transfer state use the WPF
 * dispatcher's synchronous Invoke, so their UI work finishes before the handler returns. A
 * reflection pass then adds the shared Capability_StateChanged and CapabilityValueChanged handlers
 * to every capability property except power zoom and focal length. GetStepSizeAndCenterPosition turns an ordered list
 * of value strings into a per-unit step count and the index of the zero entry.
 */
using System;
using System.Globalization;
using System.Windows;

using NXTether.Common;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossibleNullReferenceException
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager : System.ComponentModel.INotifyPropertyChanged, IPopupHost
    {
        #region Ctor
        /// <summary>
        /// Calling this again adds a second copy of every subscription, so each handler would then
        /// fire twice. The capability properties it reads must already be set, since most are
        /// dereferenced directly.
        /// </summary>
        public void OnIntialization()
        {
            // Brings the status and white balance text up to date before any event arrives,
            // because the handlers below only react to later changes.
            UpdatestatusMessage();
            UpdateWhiteBalanceDisplay();

            //Notify the MoviePcTransferCapability_StateChanged the VMBellerioManager::SavingMovie property has changed
            MoviePcTransferCapability.StateChanged += (s, e) =>
            {
                UpdateSuppression();
                raisePropertyChange(nameof(SavingMovie));
            };

            // The movie-side picture control, vibration reduction, skin softening and Active
            // D-Lighting displays are recomputed whenever the related photo-side or HLG setting
            // moves, not only when their own capability changes.
            PhotoPictureControlCapability.StateChanged += (s, e) => MoviePictureControl.RefreshState();
            MoviePictureControlCapability.StateChanged += (s, e) => MoviePictureControl.RefreshState();
            PictureControlHLGCapability.StateChanged += (s, e) => MoviePictureControl.RefreshState();
            PhotoVibrationReductionCapability.StateChanged += (s, e) => MovieVibrationReductionCapability.RefreshDisplayState();
            PhotoSkinSofteningCapability.StateChanged += (s, e) => MovieSkinSofteningCapability.RefreshDisplayState();
            PhotoActiveDLightingCapability.StateChanged += (s, e) => MovieActiveDLightingCapability.RefreshDisplayState();

            AutoBracketingCapability.StateChanged += (s, e) =>
            {
                RefreshCaptureStates();
                raisePropertyChange(nameof(IsReleaseModeNoOfShotsFunctional));
            };

            PixelShiftShootingModeCapability.StateChanged += (s, e) => {
                // Invoke is synchronous, so every release mode item has refreshed its values on
                // the UI thread before RefreshCaptureStates runs; a null list is skipped rather
                // than treated as an error.
                Application.Current.Dispatcher.Invoke(() => {
                    if (this.ReleaseSettingMode != null)
                        foreach (var item in this.ReleaseSettingMode)
                        {
                            item.RefreshValues();
                        }
                });
                RefreshCaptureStates();
                // IsPixelOn is raised here by a literal string rather than nameof, so renaming
                // that property means updating this string as well.
                raisePropertyChange("IsPixelOn");
            };

            MovieFileTypeCapability.StateChanged += (s, e) =>
            {
                // After a movie file type change, the white balance mode items and the movie ISO
                // state and check box are all re-read.
                Application.Current.Dispatcher.Invoke(() => {
                    if (this.WBModeList != null)
                        foreach (var item in this.WBModeList)
                        {
                            item.RefreshValues();
                        }
                });

                MovieISOSettings.RefreshState();
                MovieISOSettings.RefreshCheckBox();
            };

            // This is PropertyChanged rather than StateChanged: it fires when the camera gains or
            // loses the pixel shift capability, not when its mode value changes.
            PixelShiftShootingModeCapability.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ObjectBase.CameraHasCapability))
                    raisePropertyChange(nameof(IsPixelOn));
            };

            PixelShiftShotsCapability.StateChanged += (s, e) => RefreshShooting();

            // If PixelShift IsRunning path
            PixelShiftStatusCapability.StateChanged += (s, e) =>
            {
                // Only an explicit true switches to pixel shift shooting and marks images as
                // transferring; any other state leaves shootingType untouched and only recomputes
                // capture states.
                if (PixelShiftStatusCapability.CurrentState == true)
                {
                    shootingType = eNkMAIDShootingType.kNkSDKShootingTypePixelShift;
                    IsImgTransferring = true;
                }

                RefreshCaptureStates();
            };
            // A change in the bracketing shot count or the bracketing type leads to
            // RefreshShooting, as does a change in the pixel shift shot count above.
            Bracketing.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Bracketing.BracketingShots))
                    RefreshShooting();
            };

            SpecialShootingCapability.StateChanged += (s, e) =>
            {
                raisePropertyChange(nameof(IsFocusShiftShooting));

                // A null capability or state goes to default, which shares the Off branch and does
                // nothing; every path still reaches the refreshes after the switch.
                switch (SpecialShootingCapability?.CurrentState?.State)
                {
                    default:
                    case SpecialShootingMode.Off:
                        break;

                    case SpecialShootingMode.Interval:
                        {
                            // When interval shooting starts from the camera, the bulb check box
                            // picks the bulb time-lapse type over the plain one; both panels close
                            // and capture is marked in progress.
                            shootingType = Ischecked_chk_Bulb ? eNkMAIDShootingType.kNkSDKShootingTypeTimeLaspeBulb : eNkMAIDShootingType.kNkSDKShootingTypeTimeLaspe;

                            IsFocusShiftOpen = false;
                            CloseFocusShiftPanel();
                            CloseIntervalPanel();
                            IsCapturing = true;
                        }
                        break;

                    case SpecialShootingMode.FocusShift:
                        {
                            if (IsFullFuctionSupported)
                            {
                                IsFocusShiftOpen = true;
                                // Writes the backing field and raises both notifications by hand,
                                // which skips any logic in the Ischecked_CaptureFocusShift setter.
                                _Ischecked_CaptureFocusShift = true;
                                raisePropertyChange(nameof(Ischecked_CaptureFocusShift));
                                raisePropertyChange(nameof(TxtbuttonFocusShiftCaption));
                            }

                            // The shot counters are zeroed before Btn_FocusShift_Click runs, so
                            // anything it reads sees a fresh count.
                            iFocusShiftShootCnt = 0;
                            FocusShiftShotsSavedInCard = 0;

                            Btn_FocusShift_Click(null);
                            shootingType = eNkMAIDShootingType.kNkSDKShootingTypeFocusShift;

                            IsCapturing = true;
                            IsImgTransferring = true;
                            CloseIntervalPanel();

                            ShootingName = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_FOCUS_SHIFT_SHOOTING_TITLE);
                        }
                        break;
                }

                RefreshCaptureStates();
                raisePropertyChange(nameof(IsShootingAreaEnabled));
                raisePropertyChange(nameof(IsFocusShiftShootingFromCamera));
                UpdateSuppression();
            };

            BracketingTypeCapability.StateChanged += (s, e) =>
            {
                RefreshShooting();
            };

            // A new bracketing count moves "BKT n/N" on in the status message and the status bar.
            BracketingShootCountCapability.StateChanged += BracketingShootCountCapability_StateChanged;
            BracketingShootCountCapability.StateChanged += (s, e) => RefreshShooting();

            // Cancellation goes to the same completion handler as a finished shoot.
            bellerioManager.ShootingStarted += (s, e) => OnShootingStarted(e.ShootingType);
            bellerioManager.ShootingCancelled += (s, e) => OnShootingCompletion();

            bellerioManager.RecordingStarted += (s, e) => OnRecordingStarted();
            bellerioManager.RecordingCompleted += (s, e) => OnRecordingCompletion();
            bellerioManager.ImageSaved += (s, e) => OnImageSaved(e);

            // The notification is raised through the dispatcher, so the binding update happens on
            // the UI thread.
            RawPCTransferCapability.StateChanged += (s, e) =>
            {
                //File Transfer Capability change state to show changed State in UI
                Application.Current.Dispatcher.Invoke(()
                    => raisePropertyChange(nameof(RawPcTransferCurrentState)));
            };

            MirrorUpStatusCapability.StateChanged += (s, e) =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // A null capability or state counts as mirror down. Mirror up disables the
                    // interval toggle and flags mirror shooting; mirror down reloads HDR mode with
                    // the tag "MirrorUpStatus".
                    if (MirrorUpStatusCapability?.CurrentState ?? false)
                    {
                        IsEnabled_TglBtn_Interval = false;
                        IsMirrorShooting = true;
                    }
                    else
                    {
                        LoadHDRMode("MirrorUpStatus");
                    }

                    raisePropertyChange(nameof(IsEnabled_TglBtn_Interval));

                    UpdateSuppression();
                });
            };

            // Compression level changes also re-announce RawPcTransferCurrentState, so that value
            // is re-read when either capability changes.
            CompressionLevelCapability.StateChanged += (s, e) =>
            {
                Application.Current.Dispatcher.Invoke(()
                    => raisePropertyChange(nameof(RawPcTransferCurrentState)));
            };

            PhotoFocusAreaModeCapability.StateChanged += (s, e) => GetFocusAreaMode();
            MovieFocusAreaModeCapability.StateChanged += (s, e) => GetFocusAreaMode();

            VideoSettings.PropertyChanged += (s, e) =>
            {
                // IsHLG is true only when the tone mode state is "hlg" in any letter case; a
                // missing mode or state compares null to "hlg" and gives false.
                if (e.PropertyName == nameof(VideoSettingsViewModel.SelectedToneMode))
                    VideoSettings.IsHLG = VideoSettings?.SelectedToneMode?.State?.ToLower() == "hlg";
            };

            MovieISOSettings.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof(MovieISOSettingsViewModel.DisplayISOValue))
                    UpdateISOValue();
            };

            //NOTE: Some times PhotoISOControl does not have valid SelectedItem object after first initialization, such cases raise StateChanged event.
            //So need to update UI after 1st initialization is complete.
            PhotoISOSettings.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof(PhotoISOSettingsViewModel.DisplayISOValue))
                    UpdateISOValue();
            };
            // Called once after subscribing, so the ISO text is correct even if neither ISO view
            // model raises DisplayISOValue later.
            UpdateISOValue();

            PhotoISOCapability.StateChanged += (s, e) =>
            {
                // Only changes made from the UI are counted; changes reported by the camera are
                // not.
                if (e.Source == CapabilityChangedSource.UserInteraction)
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_ISO), null, 1);
            };

            MovieISOCapability.StateChanged += (s, e) =>
            {
                if (e.Source == CapabilityChangedSource.UserInteraction)
                    BellerioManager.GlogCountUp(Convert.ToUInt32(GlogKeys.GLOG_U1940_SETTINGS_ISO), null, 1);
            };

            PhotoFlickerReductionCapability.StateChanged += (s, e) => {
                raisePropertyChange(nameof(IsFlickerShutterSpeedMenu));
            };

            MovieFlickerReductionCapability.StateChanged += (s, e) => {
                raisePropertyChange(nameof(IsFlickerShutterSpeedMenu));
            };

            RawImageQualityCapability.StateChanged += (s, e) => {
                raisePropertyChange(nameof(RecordingBitMainDisplay));
                raisePropertyChange(nameof(MainImgPaneSeparatorDisplay));
            };

            RecordingBitCapability.StateChanged += (s, e) => {
                raisePropertyChange(nameof(RecordingBitMainDisplay));
                raisePropertyChange(nameof(MainImgPaneSeparatorDisplay));
            };

            MovieShutterModeCapability.StateChanged += (s, e) => {
                Application.Current.Dispatcher.Invoke(() => {
                    UpdateShutterSpeedTxtBlk();
                    raisePropertyChange(nameof(ShutterSpeed));
                });
            };

            FocalLengthCapability.StateChanged += (s, e) => {
                // Example: a focal length of 24 shows as "24mm". This view model's own
                // CurrentPowerZoomPosition is raised too, so bindings on either object update.
                this.PowerZoomViewModel.CurrentPowerZoomPosition = $"{this.FocalLengthCapability.FocalLength}mm";
                raisePropertyChange(nameof(CurrentPowerZoomPosition));
            };

            // IsPowerZoomAvailable is re-announced when the power zoom capability appears or goes,
            // and when the position capability's support changes.
            PowerZoomCapability.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof(ObjectBase.CameraHasCapability))
                    raisePropertyChange(nameof(IsPowerZoomAvailable));
            };

            PowerZoomPositionCapability.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof(ObjectBase.CapabilityIsSupported))
                    raisePropertyChange(nameof(IsPowerZoomAvailable));
            };

            DehazeModeCapability.StateChanged += (s, e) => {
                raisePropertyChange(nameof(IsDehazeModeOn));
                raisePropertyChange(nameof(IsIntervalShootingApplied));
            };

            // Changes to the self-timer state, and to its CapabilityIsSupported value, both
            // refresh the release mode items on the UI thread.
            SelfTimerStatusCapability.StateChanged += (s, e) => {
                Application.Current.Dispatcher.Invoke(() => {
                    if (this.ReleaseSettingMode != null)
                        foreach (var item in this.ReleaseSettingMode)
                        {
                            item.RefreshValues();
                        }
                });
            };

            SelfTimerStatusCapability.PropertyChanged += (s, e) => {
                if (e.PropertyName == nameof(ObjectBase.CapabilityIsSupported)) {
                    Application.Current.Dispatcher.Invoke(() => {
                        if (this.ReleaseSettingMode != null)
                            foreach (var item in this.ReleaseSettingMode)
                            {
                                item.RefreshValues();
                            }
                    });
                }
            };

            //Attach state changed event on all CapabilityBase objects
            var objs = typeof(VMBellerioManager).GetProperties();
            // Every property whose type implements ICapabilityBase gets the shared
            // Capability_StateChanged handler and CapabilityValueChanged, which records each user
            // change for Undo and Redo; unset ones are skipped. Delegates run in
            // subscription order, so where a capability has a specific handler above, that handler
            // runs before the shared one.
            foreach (var item in objs)
            {
                if (typeof(ICapabilityBase).IsAssignableFrom(item.PropertyType))
                {
                    var o = item.GetValue(this) as ICapabilityBase;
                    if (o == null)
                        continue;
                    if (o == this.PowerZoomCapability || o == this.FocalLengthCapability)
                        continue;   //NOTE: These Captabilities use custom changed events.

                    o.StateChanged += this.Capability_StateChanged;
                    o.StateChanged += this.CapabilityValueChanged;
                }
            }

            // These are subscribed after the reflection pass, so for U1 to U4 the shared handler
            // runs before the status message is rebuilt.
            U1ExposureCapability.StateChanged += (s, e) => UpdatestatusMessage();
            U2ExposureCapability.StateChanged += (s, e) => UpdatestatusMessage();
            U3ExposureCapability.StateChanged += (s, e) => UpdatestatusMessage();
            U4ExposureCapability.StateChanged += (s, e) => UpdatestatusMessage();

            // When the continuous shot count changes, the remaining count and the long status text
            // and visibility are all re-read.
            ContinuousShootCountCapability.StateChanged += (s, e) => {
                raisePropertyChange(nameof(ContinuousRemainingShots));
                raisePropertyChange(nameof(LongStatus));
                raisePropertyChange(nameof(ShowLongStatus));
            };
        }
        #endregion

        #region Ctor & Properties

        /// <summary>
        /// ExposureSteps, ExposureCenterPosition, FlashSteps, FlashCenterPosition and
        /// BracketingTypeUpdatedUser share one pattern: an equal value returns early, so bindings
        /// get no change notice for a write that changes nothing.
        /// </summary>
        public int ExposureSteps
        {
            get => _exposureSteps;
            set
            {
                if (value == _exposureSteps)
                    return;
                _exposureSteps = value;
                raisePropertyChange(nameof(ExposureSteps));
            }
        }

        public int ExposureCenterPosition
        {
            get => _exposureCenterPosition;
            set
            {
                if (value == _exposureCenterPosition)
                    return;
                _exposureCenterPosition = value;
                raisePropertyChange(nameof(ExposureCenterPosition));
            }
        }

        public int FlashSteps
        {
            get => _flashSteps;
            set
            {
                if (value == _flashSteps)
                    return;
                _flashSteps = value;
                raisePropertyChange(nameof(FlashSteps));
            }
        }

        public int FlashCenterPosition
        {
            get => _flashCenterPosition;
            set
            {
                if (value == _flashCenterPosition)
                    return;
                _flashCenterPosition = value;
                raisePropertyChange(nameof(FlashCenterPosition));
            }
        }

        public bool BracketingTypeUpdatedUser
        {
            get => _BracketingTypeUpdatedUser;
            set
            {
                if (value == _BracketingTypeUpdatedUser)
                    return;
                _BracketingTypeUpdatedUser = value;
                raisePropertyChange(nameof(BracketingTypeUpdatedUser));
            }
        }

        /// <summary>
        /// Derives how many entries make up one unit of value, and where the zero entry sits. Null
        /// input gives steps 1 and center 0.
        /// </summary>
        private void GetStepSizeAndCenterPosition(String[] values, out int steps, out int center_position)
        {
            if (values == null)
            {
                steps = 1;
                center_position = 0;
                return;
            }

            steps = 1;

            // The middle index is the fallback center when no entry parses as zero. Four entries
            // give (4 - 1) / 2 = 1, and an empty array gives 0, because integer division truncates
            // toward zero.
            center_position = (values.Length - 1) / 2;

            int n = values.Length;
            if (n > 1)
            {
                // Plus signs are stripped from the two end entries, and steps is the number of
                // intervals divided by the span. Example: seven entries from "-1.0" to "+1.0" give
                // 6 / 2 = 3 entries per unit. Convert.ToInt32 rounds halves to even, so 2.5
                // becomes 2. If either end fails to parse, steps stays 1.
                string s0 = values[0].Replace("+", string.Empty);
                string s1 = values[n - 1].Replace("+", string.Empty);
                double d_0, d_1;
                if (double.TryParse(s0, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d_0) &&
                    double.TryParse(s1, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d_1))
                {
                    steps = Convert.ToInt32((double)(n - 1) / (d_1 - d_0));
                }
            }

            // The first entry that parses as exactly zero replaces the fallback. Example: "-2",
            // "-1", "0", "+1" starts with center 1 and ends with center 2.
            for (int i = 0; i < n; i++)
            {
                double d_0;
                if (double.TryParse(values[i], out d_0))
                {
                    if (d_0 == 0.0)
                    {
                        center_position = i;
                        break;
                    }
                }
            }
        }

        #endregion  //Ctor
    }
}
