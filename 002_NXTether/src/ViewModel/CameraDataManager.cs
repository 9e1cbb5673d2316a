/*
 * Turns each live view header and frame from the camera into bindable state for the view.
 * SetInformation runs once per header and does several things in order. It maps the rotation code
 * to degrees, builds level angles from their integer and decimal parts and remaps them for that
 * rotation, and copies the microphone levels and the spot white balance state. When live view is
 * on and focus or spot white balance is shown, it scales the display and AF rectangles onto a
 * virtual canvas 1080 units high, rebuilds RectItems through the UI dispatcher and sets the edge
 * clip transform. SetLvImageAsync separately copies each frame's pixels into a WriteableBitmap on
 * the UI thread. That bitmap is reused while the frame size stays the same.
 */
using NXTether.CustomClass;
using NXTether.Model;
using NXTether.ViewModel.Commands;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace NXTether.ViewModel {
    public sealed class CameraDataManager : INotifyPropertyChanged {
        private WriteableBitmap _liveCameraImage;
        /// <summary>
        /// Defaults to true, so the header's rotation is applied from the first frame on.
        /// </summary>
        private bool _autoRotate = true;
        private int _rotation;
        private bool _showFocus = true;
        private Rect _focusRectangle;
        private FocusType _focusType;
        private double _rollingAngle;
        private double _pitchingAngle;

        private int _audioLevelPeekLeft;
        private int _audioLevelLeft;
        private int _audioLevelPeekRight;
        private int _audioLevelRight;

        /// <summary>
        /// Starts at 1920 and is recomputed from the display area's aspect ratio on each header;
        /// the height stays fixed at VirtualHeight.
        /// </summary>
        private double _virtualWidth = 1920;
        private SpotWbState _spotWBState;
        private bool _showSpotWBCursor = true;
        private SpotWbResult _spotWbResult;

        private Matrix _imageTransforms;
        /// <summary>
        /// Width of the border, in virtual canvas units, that SetImageTransforms trims from each
        /// edge of the image.
        /// </summary>
        private const double ClipPixels = 2;

        private bool _isFrameDrawnByIndex;
        private ObservableCollection<LvViewModel.RectItem> _rectItems;
        /// <summary>
        /// Number of face or AF frames in the last header; it bounds the loop in
        /// GetFocusRectangles.
        /// </summary>
        int focusRectCount;
        /// <summary>
        /// Throws if the view model or either of its managers is null. Both commands get this
        /// instance, so they act on its state.
        /// </summary>
        public CameraDataManager( LvViewModel lvViewModel ) {
            LvViewModel = lvViewModel ?? throw new ArgumentNullException( nameof( lvViewModel ) );
            VMBellerioManager = lvViewModel.VMBellerioManager ?? throw new ArgumentNullException( nameof( VMBellerioManager ) );
            BellerioManager = lvViewModel.BellerioManager ?? throw new ArgumentNullException( nameof( VMBellerioManager ) );
            Rotate = new RotateCommand( this );
            MoveFocusCommand = new MoveFocusCommand( this );
        }

        public MoveFocusCommand MoveFocusCommand {
            get;
        }
        public RotateCommand Rotate {
            get;
        }
        private VMBellerioManager VMBellerioManager {
            get;
        }
        private BellerioManager BellerioManager {
            get;
        }
        public LvViewModel LvViewModel {
            get;
        }

        public WriteableBitmap LiveCameraImage {
            get => _liveCameraImage;
            set {
                if (value == _liveCameraImage) {
                    return;
                }
                _liveCameraImage = value;
                OnPropertyChanged();
            }
        }
        public bool AutoRotate {
            get => _autoRotate;
            set {
                if (value == _autoRotate) {
                    return;
                }
                _autoRotate = value;
                // Turning auto rotation off resets the image to unrotated. Turning it back on
                // keeps the current rotation until the next header sets it.
                if (value == false) {
                    Rotation = 0;
                }
                OnPropertyChanged();
            }
        }
        public int Rotation {
            get => _rotation;
            set {
                if (value == _rotation) {
                    return;
                }
                _rotation = value;
                OnPropertyChanged();
                // InverseRotation is derived from Rotation, so it has to be notified here as well.
                OnPropertyChanged( nameof( InverseRotation ) );
            }
        }
        public int InverseRotation {
            // Counter-rotation in degrees: Rotation 90 gives 270, and Rotation 0 gives 360 rather
            // than 0.
            get => (360 - Rotation);
        }
        /// <summary>
        /// Raw face recognition mode from the header. It raises no change notification;
        /// GetFocusRectColor and SetInformation read it.
        /// </summary>
        public sbyte FaceRecognition {
            get;set;
        }
        public bool ShowFocus {
            get => _showFocus;
            set {
                if (value == _showFocus) {
                    return;
                }
                _showFocus = value;
                OnPropertyChanged();
            }
        }
        public bool IsFrameDrawnByIndex {
            get => _isFrameDrawnByIndex;
            set {
                if (value == _isFrameDrawnByIndex) {
                    return;
                }
                _isFrameDrawnByIndex = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Display area in header coordinates, kept as the reference for the latest scaling. It
        /// raises no change notification.
        /// </summary>
        public Rect DisplayRectangle {
            get;
            private set;
        }
        /// <summary>
        /// Already scaled into virtual canvas coordinates by SetInformation.
        /// </summary>
        public Rect FocusRectangle {
            get => _focusRectangle;
            private set {
                if (value == _focusRectangle) {
                    return;
                }
                _focusRectangle = value;
                OnPropertyChanged();
            }
        }
        public ObservableCollection<LvViewModel.RectItem> RectItems {
            get => _rectItems;
            set {
                if (value == _rectItems) {
                    return;
                }
                _rectItems = value;
                OnPropertyChanged();
            }
        }
        public int FocusRectCount {
            get => focusRectCount;
            set {
                if (focusRectCount == value) {
                    return;
                }
                focusRectCount = value;
                OnPropertyChanged();
            }
        }
        public FocusType FocusType {
            get => _focusType;
            set {
                if (value == _focusType) {
                    return;
                }
                _focusType = value;
                OnPropertyChanged();
            }
        }
        public SpotWbState SpotWbState {
            get => _spotWBState;
            set {
                if (value == _spotWBState) {
                    return;
                }
                _spotWBState = value;
                OnPropertyChanged();
                // The side effects run only when the state actually changes. So a success or
                // failure repeated over consecutive headers calls EndSpotWBResult once. OFF also
                // clears the touch navigation's spot white balance flag, and Waiting and Meauring
                // only notify. SpotWbResult is recorded before EndSpotWBResult is called.
                switch (SpotWbState) {
                case SpotWbState.OFF:
                    LvViewModel.TouchNavigation.IsSpotWhiteBalance = false;
                    break;
                case SpotWbState.Waiting:
                    break;
                case SpotWbState.Meauring:
                    break;
                case SpotWbState.Measure_Success:
                    SpotWbResult = SpotWbResult.Good;
                    BellerioManager.EndSpotWBResult();
                    break;
                case SpotWbState.Measure_Failure:
                    SpotWbResult = SpotWbResult.NoGood;
                    BellerioManager.EndSpotWBResult();
                    break;
                default:
                    break;
                }
            }
        }
        public SpotWbResult SpotWbResult {
            get => _spotWbResult;
            set {
                if (value == _spotWbResult) {
                    return;
                }
                _spotWbResult = value;
                OnPropertyChanged();
            }
        }
        public bool ShowSpotWBCursor {
            get => _showSpotWBCursor;
            set {
                // There is no equality check, so every assignment raises PropertyChanged.
                _showSpotWBCursor = value;
                OnPropertyChanged();
            }
        }
        public double VirtualWidth {
            get => _virtualWidth;
            set {
                if (value == _virtualWidth) {
                    return;
                }
                _virtualWidth = value;
                OnPropertyChanged();
            }
        }
        public double VirtualHeight {
            // Fixed canvas height; VirtualWidth follows the display area's aspect ratio.
            get => 1080;
        }
        public Matrix ImageTransforms {
            get => _imageTransforms;
            set {
                if (value == _imageTransforms) {
                    return;
                }
                _imageTransforms = value;
                OnPropertyChanged();
            }
        }
        public double RollingAngle {
            get => _rollingAngle;
            set {
                if (value == _rollingAngle) {
                    return;
                }
                _rollingAngle = value;
                OnPropertyChanged();
            }
        }
        public double PitchingAngle {
            get => _pitchingAngle;
            set {
                if (value == _pitchingAngle) {
                    return;
                }
                _pitchingAngle = value;
                OnPropertyChanged();
            }
        }
        public int AudioLevelPeekLeft {
            get => _audioLevelPeekLeft;
            set {
                if (value == _audioLevelPeekLeft) {
                    return;
                }
                _audioLevelPeekLeft = value;
                OnPropertyChanged();
            }
        }
        public int AudioLevelLeft {
            get => _audioLevelLeft;
            set {
                if (value == _audioLevelLeft) {
                    return;
                }
                _audioLevelLeft = value;
                OnPropertyChanged();
            }
        }
        public int AudioLevelPeekRight {
            get => _audioLevelPeekRight;
            set {
                if (value == _audioLevelPeekRight) {
                    return;
                }
                _audioLevelPeekRight = value;
                OnPropertyChanged();
            }
        }
        public int AudioLevelRight {
            get => _audioLevelRight;
            set {
                if (value == _audioLevelRight) {
                    return;
                }
                _audioLevelRight = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged( [CallerMemberName] string propertyName = null ) {
            PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( propertyName ) );
        }

        /// <summary>
        /// The order of steps matters. Rotation is set before the angle switch reads it, and
        /// FocusRectCount and IsFrameDrawnByIndex are set before GetFocusRectangles uses them.
        /// </summary>
        public void SetInformation( NKMAIDLiveViewHeader header ) {
            if (AutoRotate) {
                // Header codes 1, 2 and 3 give 270, 90 and 180 degrees; any other code gives 0.
                switch (header.m_cRotation) {
                case 1:
                    Rotation = 270;
                    break;
                case 2:
                    Rotation = 90;
                    break;
                case 3:
                    Rotation = 180;
                    break;
                default:
                    Rotation = 0;
                    break;
                }
            }

            FaceRecognition = header.m_cFaceRecognition;
            // Whole degrees plus ten-thousandths: an integer part of 5 with a decimal part of 2500
            // gives 5.25.
            double AngleRoll = header.m_AngleRollInteger + (header.m_AngleRollDecimal / 10000.0);
            double AngleTilt = header.m_AnglePitchInteger + (header.m_AnglePitchDecimal / 10000.0);
            double AnglePan = header.m_AngleYawInteger + (header.m_AngleYawDecimal / 10000.0);
            // With auto rotation, roll is offset by the rotation. At 90 and 270 degrees pitch
            // comes from yaw; at 0 and 180 degrees it comes from tilt. For example, Rotation 90
            // with roll 275 and yaw 170 gives RollingAngle 5 and PitchingAngle 10.
            if (AutoRotate) {
                switch (Rotation) {
                case 90:
                    RollingAngle = AngleRoll - 270;
                    PitchingAngle = 180 - AnglePan;
                    break;
                case 270:
                    RollingAngle = AngleRoll - 90;
                    PitchingAngle = AnglePan;
                    break;
                case 180:
                    RollingAngle = AngleRoll - 180;
                    PitchingAngle = 180 - AngleTilt;
                    break;
                case 0:
                default:
                    RollingAngle = AngleRoll;
                    PitchingAngle = AngleTilt;
                    break;
                }

            }
            else {
                // Without auto rotation, Rotation keeps its last value, which is 0 once AutoRotate
                // has been turned off. Roll and tilt are swapped or negated instead of offset, and
                // yaw is not used.
                switch (Rotation) {
                case 90:
                    PitchingAngle = -AngleRoll;
                    RollingAngle = AngleTilt;
                    break;
                case 270:
                    PitchingAngle = AngleRoll;
                    RollingAngle = -AngleTilt;
                    break;
                case 180:
                    PitchingAngle = -AngleTilt;
                    RollingAngle = -AngleRoll;
                    break;
                case 0:
                default:
                    PitchingAngle = AngleTilt;
                    RollingAngle = AngleRoll;
                    break;
                }
            }

            AudioLevelPeekLeft = header.m_MicrophoneIndicatorPeakL;
            AudioLevelLeft = header.m_MicrophoneIndicatorL;
            AudioLevelPeekRight = header.m_MicrophoneIndicatorPeakR;
            AudioLevelRight = header.m_MicrophoneIndicatorR;
            // Codes outside 0 to 4 leave SpotWbState unchanged.
            switch (header.m_cSpotWbState) {
            case 0:
                SpotWbState = SpotWbState.OFF;
                break;
            case 1:
                SpotWbState = SpotWbState.Waiting;
                break;
            case 2:
                SpotWbState = SpotWbState.Meauring;
                break;
            case 3:
                SpotWbState = SpotWbState.Measure_Success;
                break;
            case 4:
                SpotWbState = SpotWbState.Measure_Failure;
                break;
            }

            // If either test fails, control reaches the end of the method. FocusType becomes None,
            // and the rectangles and transform keep their previous values.
            if (LvViewModel.IsLiveViewOn) {
                if (ShowFocus || SpotWbState != SpotWbState.OFF) {

                    // Keeps the canvas at the display area's aspect ratio: a 6000 by 4000 area
                    // gives 6000 / 4000 * 1080 = 1620.
                    VirtualWidth = Convert.ToDouble( header.m_DispAreaW.uiSize ) / Convert.ToDouble( header.m_DispAreaH.uiSize ) * VirtualHeight;
                    var displayRectangle = GetRectangle( header.m_DispCenterW.uiSize, header.m_DispCenterH.uiSize, header.m_DispAreaW.uiSize, header.m_DispAreaH.uiSize );
                    var focusRectangle = GetRectangle( header.m_AFCenterW.uiSize, header.m_AFCenterH.uiSize, header.m_AFFrameSizeW.uiSize, header.m_AFFrameSizeH.uiSize );
                    // Because VirtualWidth was just derived from the same width and height, ratioX
                    // and ratioY both come out as 1080 divided by the display height.
                    var ratioX = VirtualWidth / displayRectangle.Width;
                    var ratioY = this.VirtualHeight / displayRectangle.Height;
                    // Trace: a display centred at (3000, 2000) and sized 6000 by 4000 starts at
                    // (0, 0), so both ratios are 0.27. An AF frame centred at (3000, 2000) and
                    // sized 400 by 400 starts at x 2800, so left is 756 and width is 108.
                    var left = ratioX * (focusRectangle.X - displayRectangle.X);
                    var top = ratioY * (focusRectangle.Y - displayRectangle.Y);
                    var width = ratioX * focusRectangle.Width;
                    var height = ratioY * focusRectangle.Height;

                    FocusRectCount = header.m_cFaceRecogNum;
                    // Only one selected face frame is drawn, and only with face recognition mode
                    // 1, outside wide area mode, and with an index from 0 up to but not including
                    // the frame count.
                    if (FaceRecognition == 1 && VMBellerioManager.IsFocusAreaModeWide == false) {
                        if (header.m_cFaceRecogIdx >= 0 && header.m_cFaceRecogIdx < FocusRectCount) {
                            IsFrameDrawnByIndex = true;
                        }
                        else {
                            IsFrameDrawnByIndex = false;
                        }
                    }
                    else {
                        IsFrameDrawnByIndex = false;
                    }
                    // This call is async void. It runs up to its first await and then returns, so
                    // SetInformation goes on before RectItems is fully updated.
                    GetFocusRectangles( header, displayRectangle, ratioX, ratioY );

                    FocusRectangle = new Rect( left, top, width, height );
                    DisplayRectangle = displayRectangle;
                    // While spot white balance is active, FocusType is forced to None, so no focus
                    // status is shown.
                    if (SpotWbState == SpotWbState.OFF) {
                        switch (header.m_cFocused) {
                        case 2:
                            FocusType = FocusType.Focused;
                            break;
                        case 1:
                            FocusType = FocusType.UnFocused;
                            break;
                        case 0:
                            FocusType = FocusType.UnCertain;
                            break;
                        default:
                            FocusType = FocusType.None;
                            break;
                        }
                    }
                    else {
                        FocusType = FocusType.None;
                    }
                    SetImageTransforms();
                    // Returning here skips the reset to None below.
                    return;
                }
            }
            FocusType = FocusType.None;
        }
        /// <summary>
        /// Builds one RectItem per reported frame, using the same center-to-corner conversion and
        /// scaling as the AF frame. Unchanged items are kept, changed ones are replaced and missing
        /// ones are appended. Every collection change is queued on the application dispatcher and
        /// awaited, because the bound ObservableCollection must be changed on the UI thread.
        /// </summary>
        private async void GetFocusRectangles( NKMAIDLiveViewHeader header, Rect displayRectangle, double ratioX, double ratioY ) {
            if (RectItems == null) {
                RectItems = new ObservableCollection<LvViewModel.RectItem>();
            }
            // Clearing drops items left over from a header that reported more frames. In index
            // mode the collection is always cleared, so only the selected frame remains.
            if (RectItems.Count > FocusRectCount || IsFrameDrawnByIndex) {
                await Application.Current.Dispatcher.BeginInvoke( new Action( () => {
                    RectItems.Clear();
                } ) );
            }
            if (IsFrameDrawnByIndex) {
                // Only the header entry at the selected face index is used.
                int count = header.m_cFaceRecogIdx;
                var rectangle = GetRectangle( header.m_FaceRecogAF_CenterX[count].uiSize, header.m_FaceRecogAF_CenterY[count].uiSize, header.m_FaceRecogAF_FrameW[count].uiSize, header.m_FaceRecogAF_FrameH[count].uiSize );
                LvViewModel.RectItem rect = new LvViewModel.RectItem();
                rect.X = ratioX * (rectangle.X - displayRectangle.X);
                rect.Y = ratioY * (rectangle.Y - displayRectangle.Y);
                rect.Width = ratioX * rectangle.Width;
                rect.Height = ratioY * rectangle.Height;
                // An AF drive status of 1 forces red over the focus-based colour.
                if (header.m_cAFDriveStatus == 1) {
                    rect.Color = Colors.Red;
                }
                else {
                    rect.Color = GetFocusRectColor( header.m_cFocused, header.m_cFaceRecogIdx, count );
                }
                // The collection was cleared and the clear was awaited, so the selected frame is
                // appended as the only item.
                if (RectItems.Count < count + 1) {
                    await Application.Current.Dispatcher.BeginInvoke( new Action( () => {
                        if (RectItems.Count == 0) {
                            RectItems.Add( rect );
                        }
                        else {
                            RectItems[0] = rect;
                        }
                    } ) );
                    return;
                }
                else {
                    // Index mode keeps a single item, so it is compared at position 0.
                    if (RectItems[0].X != rect.X ||
                        RectItems[0].Y != rect.Y ||
                        RectItems[0].Width != rect.Width ||
                        RectItems[0].Height != rect.Height ||
                        RectItems[0].Color != rect.Color) {
                        await Application.Current.Dispatcher.BeginInvoke( new Action( () => {
                            // Checked again inside the queued action, because the collection can
                            // change between queuing and running.
                            if (RectItems.Count > 0) {
                                RectItems[0] = rect;
                            }
                        } ) );
                    }
                }
            }
            else {
                // Header arrays are indexed by the same position as RectItems, so item n always
                // shows frame n.
                for (int count = 0; count < FocusRectCount; count++) {
                    var rectangle = GetRectangle( header.m_FaceRecogAF_CenterX[count].uiSize, header.m_FaceRecogAF_CenterY[count].uiSize, header.m_FaceRecogAF_FrameW[count].uiSize, header.m_FaceRecogAF_FrameH[count].uiSize );
                    LvViewModel.RectItem rect = new LvViewModel.RectItem();
                    rect.X = ratioX * (rectangle.X - displayRectangle.X);
                    rect.Y = ratioY * (rectangle.Y - displayRectangle.Y);
                    rect.Width = ratioX * rectangle.Width;
                    rect.Height = ratioY * rectangle.Height;
                    if (header.m_cAFDriveStatus == 1) {
                        rect.Color = Colors.Red;
                    }
                    else {
                        rect.Color = GetFocusRectColor( header.m_cFocused, header.m_cFaceRecogIdx, count );
                    }
                    // Appends when the collection is too short. With 1 item and 3 frames, items 1
                    // and 2 are added in order.
                    if (RectItems.Count < count + 1) {
                        await Application.Current.Dispatcher.BeginInvoke( new Action( () => {
                            if (RectItems.Count == count) {
                                RectItems.Add( rect );
                            }
                            else if (RectItems.Count > count) {
                                RectItems[count] = rect;
                            }
                        } ) );
                        continue;
                    }
                    else {
                        // Replaces an item only when a field differs, so unchanged frames raise no
                        // collection change.
                        if (RectItems[count].X != rect.X ||
                            RectItems[count].Y != rect.Y ||
                            RectItems[count].Width != rect.Width ||
                            RectItems[count].Height != rect.Height ||
                            RectItems[count].Color != rect.Color) {
                            await Application.Current.Dispatcher.BeginInvoke( new Action( () => {
                                if (RectItems.Count > count) {
                                    RectItems[count] = rect;
                                }
                            } ) );
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The FocusType parameter is the raw header value and hides the property of the same name.
        /// Code 2 gives green, except red for the first frame in wide area mode with face
        /// recognition mode 1 or 2. Code 1 gives red. Code 0 depends on the face recognition mode
        /// and frame position, and any other code gives transparent. For example, code 0 with mode
        /// 1, wide area, face index 3 and frame 1 gives yellow.
        /// </summary>
        public Color GetFocusRectColor( sbyte FocusType, sbyte FaceRecogId, int rectIndex ) {
            // Every case below overwrites this value.
            Color color = Colors.Transparent;
            switch (FocusType) {
            case 0:
                switch (FaceRecognition) {
                case 1:
                    if (VMBellerioManager.IsFocusAreaModeWide) {
                        if (FaceRecogId == 0) {
                            color = Color.FromRgb( 255, 0, 0 );
                        }
                        else {
                            if (rectIndex == 0) {
                                color = Color.FromRgb( 255, 0, 0 );
                            }
                            else {
                                color = Color.FromRgb( 255, 255, 0 );
                            }
                        }
                    }
                    else {
                        color = Color.FromRgb( 255, 255, 0 );
                    }
                    break;
                case 2:
                    if (VMBellerioManager.IsFocusAreaModeWide) {
                        if (rectIndex == 0) {
                            color = Color.FromRgb( 255, 0, 0 );
                        }
                        else {
                            color = Color.FromRgb( 255, 255, 0 );
                        }
                    }
                    else {
                        color = Color.FromRgb( 216, 216, 216 );
                    }
                    break;
                default:
                    color = Color.FromRgb( 255, 0, 0 );
                    break;
                }
                break;
            case 1:
                color = Color.FromRgb( 255, 0, 0 );
                break;
            case 2:
                if (FaceRecognition == 1 || FaceRecognition == 2) {
                    if (VMBellerioManager.IsFocusAreaModeWide && rectIndex == 0) {
                        color = Color.FromRgb( 255, 0, 0 );
                    }
                    else {
                        color = Color.FromRgb( 0, 255, 0 );
                    }
                }
                else {
                    color = Color.FromRgb( 0, 255, 0 );
                }
                break;
            default:
                color = Colors.Transparent;
                break;
            }
            return color;
        }
        /// <summary>
        /// Scales the image up slightly and shifts it by ClipPixels, so roughly a two-unit border
        /// on each side falls outside the view. A width of 1920 is clipped to 1916, a scale of
        /// about 1.0021.
        /// </summary>
        private void SetImageTransforms() {
            double clippedVirtualWidth = VirtualWidth - (ClipPixels * 2);
            double clippedVirtualHeight = VirtualHeight - (ClipPixels * 2);
            double ratioX = VirtualWidth / clippedVirtualWidth;
            double ratioY = VirtualHeight / clippedVirtualHeight;
            this.ImageTransforms = new Matrix( ratioX, 0, 0, ratioY, -ClipPixels, -ClipPixels );
        }
        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke and waits for the copy to finish. When
        /// live view is off, it drops the bitmap instead, so the view shows no image.
        /// </summary>
        public async Task SetLvImageAsync( Pixelmap pixelmap ) {
            Action action = () => {
                // The bitmap is created only when none exists or the frame size changed, as Bgr24
                // at 96 dpi; otherwise the same bitmap receives each new frame.
                if (LiveCameraImage is null || LiveCameraImage.PixelWidth != pixelmap.PixelWidth || LiveCameraImage.PixelHeight != pixelmap.PixelHeight) {
                    LiveCameraImage = new WriteableBitmap( pixelmap.PixelWidth, pixelmap.PixelHeight, 96, 96, PixelFormats.Bgr24, null );
                }
                pixelmap.WriteBitmap( LiveCameraImage );
            };
            await System.Windows.Application.Current.Dispatcher.Invoke( async () => {
                if (LvViewModel.IsLiveViewOn==true) {
                    // Inside Invoke the current context is the dispatcher's, so the copy action
                    // also runs on the UI thread, which owns the WriteableBitmap.
                    var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
                    await new TaskFactory().StartNew(
                        action,
                        System.Threading.CancellationToken.None,
                        TaskCreationOptions.RunContinuationsAsynchronously,
                        scheduler );
                }
                else {
                    if (LiveCameraImage != null) {
                        LiveCameraImage = null;
                    }
                }
            } );
        }
        /// <summary>
        /// Converts a center and size to a top-left rectangle: center (100, 50) with size 40 by 20
        /// gives (80, 40, 40, 20).
        /// </summary>
        static private Rect GetRectangle( double centerX, double centerY, double width, double height ) {
            return new Rect( centerX - (width / 2), centerY - (height / 2), width, height );
        }
    }
}
