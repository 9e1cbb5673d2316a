/*
 * State of shooting: release, interval, bulb, focus shift, pixel shift, movie recording and power zoom.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using NXTether.Common;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region Shooting fields

        /// <summary>
        /// SetContinuousShootingType changes this to continuous when the release image is ReleaseL
        /// or ReleaseH. It does so only if Iscamerashooting is true, bulb is unchecked and the
        /// value is not already focus shift.
        /// </summary>
        public eNkMAIDShootingType shootingType;
        private uint NumberOfshots;
        private bool IsShootingStarted;
        private bool bsetTime;
        private bool _IsEnabled_TglBtn_Interval;
        private bool IsCancelBtnClk;
        private bool _isRecording;
        /// <summary>
        /// SetContinuousShootingType reads this as a gate: while it is false, shootingType keeps
        /// its value whatever the release image is.
        /// </summary>
        public bool Iscamerashooting;
        private double IntervalTotalSeconds;
        private bool IsSingleShootingStarted;
        private bool _IsEnabled_TglBtn_ReleaseMode;
        private bool Ismovierecordstarted;
        /// <summary>
        /// Starts true, unlike most flags here, which start false.
        /// </summary>
        private bool maidASync = true;
        private bool _isMovieMode;
        private int Maxcontinuouscount;
        private string[] ssValuewithoutBulb;
        public double bulbTotalSeconds;
        private bool _Ischecked_CaptureInterval;
        private bool _IsEnabled_btn_Release;
        private bool Ischeckbulbmode;
        private string _TxtBlk_IntervalValue;
        private bool _Ischecked_chk_Bulb;
        private bool IsbulbCheckedfromcamera;
        private bool AF_Prevstate;
        private bool _Ischecked_CaptureFocusShift;
        private bool _savingFocusShiftShots;
        private bool isFocusAreaModeWide;
        private bool _IsEnabled_btn_AFRelease;
        private bool _Ischecked_chk_BulbCurrent;
        private bool _Ischecked_Shootuntilcancelled;
        private bool isCameraContinousShoot;
        /// <summary>
        /// Starts at 2 rather than 0, so the shot count already holds a value before the user
        /// enters one.
        /// </summary>
        private double _TxtNumberofshots = 2;
        private double _TxtIntervalHour;
        private double _TxtIntervalMinutes;
        private double _TxtIntervalSeconds;
        private double _selfTimerSeconds;
        private double _continuousshots;
        private bool _isMirrorShooting;
        private TimeSpan _intervalShootingRemainingTime;
        private string _ReleaseModeSubText;
        private bool isTimeShootingOnCamera;
        /// <summary>
        /// A DispatcherTimer raises Tick on the dispatcher thread it belongs to. Its handler can
        /// therefore set bound properties without marshalling.
        /// </summary>
        private DispatcherTimer PredictionIntervalTimer;
        private bool _isFocusShiftOpen;
        private uint _focusShiftShotsSavedInCard;
        private bool isFocusShootingEnabled;
        private bool _isFocusShiftFunctional;
        private uint _focusShift_Numberofshots;
        private bool _showIntervalShooting;
        private bool _showPixelShooting;
        private int _pixelShootingCurrentFrame;
        private bool _positionLocked;
        private bool isAvailablePowerZoomOne;
        private bool isAvailablePowerZoomTwo;
        private bool isAvailablePowerZoomThree;
        private string _powerZoomTopValue;
        private string powerZoomValueOne;
        private string powerZoomValueTwo;
        private string powerZoomValueThree;
        private int _exposureCenterPosition;
        private int _flashCenterPosition;
        private bool _BracketingTypeUpdatedUser;
        private bool _actualRecording;
        private bool _savingMovie;
        /// <summary>
        /// Created empty along with the instance, so it is never null when bound or filled.
        /// </summary>
        private ObservableCollection<ReleaseMode> _ReleaseSettingMode = new ObservableCollection<ReleaseMode>();
        private bool _IsEnabled_Release_Panel;
        /// <summary>
        /// Starts true, so the stop button is enabled until something disables it.
        /// </summary>
        private bool _Isenabled_BtnStop = true;
        private bool _IsEnabled_Bulb;
        private double _MainWindow_Releasewidth;
        private double _MainWindow_ReleaseHeight;
        private System.Windows.Media.Brush _AF_EllipseColor;
        private System.Windows.Media.Brush _AF_EllipseStrok;
        private System.Windows.Media.Brush _AF_fg_Color;
        private System.Windows.Media.Brush _TxtBlk_IntervalLabel_fgcolor;
        private System.Windows.Media.Brush _TxtBlk_IntervalValue_fgcolor;
        private System.Windows.Media.Brush _TxtBlk_Interval_ON_fgcolor;
        private System.Windows.Media.Brush _TxtBlk_Interval_OFF_fgcolor;
        private string _TxtBlk_IntervalLabel;
        private string _Txt_ReleaseModeNon;
        private bool _IsReleaseNoOfShotsVisible;
        private string _Txt_btn_AF;
        private string _Txt_MovieRecordingTime;
        private bool _Ischecked_btn_AF;
        private bool _Ischecked_LView_btn_AF;
        private string _ReleaseModeCurrent;
        private bool _IsChecked_ShootUntilCancelledCurrent;
        /// <summary>
        /// Starts true, so the interval shot count can be edited from the start.
        /// </summary>
        private bool _Isenabled_IntervalNumberofShots = true;
        private BitmapImage _ReleaseImage;
        private double _AF_EllipseOpacity;
        private string _TxtBlk_IntervalValueCurrent;
        private bool _IsIntervalShootingInProgress;
        private int _predictedCompletionTime;
        private int _iIntervalShootCnt;
        private bool _IsStopButtonVisible;
        private string _ShootingName;
        public double _Txt_BulbMinuteValue;
        private double _Txt_BulbMinuteValueCurrent;
        private double _TxtShotsCurrent;
        private double _TxtIntervalHourCurrent;
        private double _TxtIntervalMinutesCurrent;
        private double _TxtIntervalSecondsCurrent;
        private string _TxtIntervalTime;
        private string _TxtBulbIntervalTime;
        public double _Txt_BulbSecondValue;
        private double _Txt_BulbSecondValueCurrent;
        private string _PZId;
        private string _NoOfShots;
        private double _Release_TopValue;
        private double _SelfRelease_TopValueCurrent;
        private double _ContinuousRelease_TopValueCurrent;
        private bool _showBracketing;
        private bool _isCapturing;
        private string _TxtBlk_FS_NoofShots;
        private string _TxtBlk_FS_StepWidth;
        private uint _iFocusShiftShootCnt;
        private bool _isMirrorUp;
        /// <summary>
        /// A constant, so every use shares this exact spelling.
        /// </summary>
        private const string Interval = "Interval";


        /// <summary>
        /// The power zoom position that the power zoom view model shows, for the main window.
        /// </summary>
        public string CurrentPowerZoomPosition => PowerZoomViewModel?.CurrentPowerZoomPosition;
        #endregion
    }
}
