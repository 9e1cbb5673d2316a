/*
 * Hosts the live-view window's state for a tethered camera, with a fixed set of helper objects and
 * commands that each get this instance at construction. Live view is switched on and off through
 * the camera model, and the switch keeps _isLiveViewOn in step with what the camera reports. Each
 * incoming live-view frame is copied out of unmanaged memory and its header is handed to the info,
 * zoom and data helpers. If live view is on, the image is then decoded once and processed in
 * parallel. Connection, movie-mode and camera-name changes come from VMBellerioManager and are
 * raised again under this object's own property names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Media;

namespace NXTether.ViewModel
{
    public sealed class LvViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Fields

        private bool _isLiveViewOn;
        private string _currentZoom;
        private string _cameraName;
        private FocusTouch _focusTouch = FocusTouch.MoveAndAutoFocus;
        private bool _showInfoBar = true;
        private bool _showVirtualHorizon = true;
        private bool _liveViewEnabled = true;

        #endregion

        #region Public Properties

        /// <summary>
        /// Base window size in unscaled units times the UI scale, so a ScaleValue of 1.5 gives a
        /// minimum width of 1132.5.
        /// </summary>
        public double MinWidth => 755 * VMBellerioManager.ScaleValue;
        public double MinHeight => 707 * VMBellerioManager.ScaleValue;

        public Model.BellerioManager BellerioManager { get; }
        public VMBellerioManager VMBellerioManager { get; }
        public CameraDataManager CameraDataManager { get; }
        public Infobar Infobar { get; }
        public LiveImageProps LiveImageProps { get; }
        public HistogramEvaluator HistogramEvaluator { get; }
        public ZoomNavigation ZoomNavigation { get; }
        public TouchNavigation TouchNavigation { get; }

        public Commands.AutoFocusCommand AutoFocusCommand { get; }
        public Commands.EndAutoFocusCommand EndAutoFocusCommand { get; }
        public Commands.OpenLvWindowCommand OpenLvWindowCommand { get; }
        public Commands.ZoomCommand ZoomCommand { get; }
        public Commands.ChangeFocusCommand ChangeFocusCommand { get; }
        public Commands.FullscreenCommand FullscreenCommand { get; }

        public bool IsMovieMode => VMBellerioManager.IsMovieMode;

        public string CameraName
        {
            get => _cameraName;
            set
            {
                if (value == _cameraName)
                {
                    return;
                }
                _cameraName = value;
                OnPropertyChanged();
            }
        }

        public string CurrentZoom
        {
            get => _currentZoom;
            set
            {
                if (value == _currentZoom)
                {
                    return;
                }
                _currentZoom = value;
                OnPropertyChanged();
            }
        }

        public bool IsConnected => VMBellerioManager.cameraConnected;

        /// <summary>
        /// Turning on goes through StartLiveView, which sets the field and raises the change later
        /// from a background task, so this getter can still read false right after the set. Turning
        /// off is immediate and also drops the shown frame.
        /// </summary>
        public bool IsLiveViewOn
        {
            get => _isLiveViewOn;
            set
            {
                if (_isLiveViewOn == value) return;
                if (value) StartLiveView();
                else
                {
                    _isLiveViewOn = false;
                    CameraDataManager.LiveCameraImage = null;
                    OnPropertyChanged();
                }
                // When turning on, this runs before StartLiveView has finished, and StartLiveView
                // calls it again once the camera state is known.
                VMBellerioManager?.UpdateSuppression();
            }
        }

        public bool ShowVirtualHorizon
        {
            get => _showVirtualHorizon;
            set
            {
                if (value == _showVirtualHorizon)
                {
                    return;
                }
                _showVirtualHorizon = value;
                OnPropertyChanged();
            }
        }

        public bool ShowInfoBar
        {
            get => _showInfoBar;
            set
            {
                if (value == _showInfoBar)
                {
                    return;
                }
                _showInfoBar = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Equality is checked through the getter, which returns the same backing field.
        /// </summary>
        public FocusTouch FocusTouch
        {
            get => _focusTouch;
            set
            {
                if (value == FocusTouch)
                {
                    return;
                }
                _focusTouch = value;
                OnPropertyChanged();
            }
        }

        public bool LiveViewEnabled
        {
            get => _liveViewEnabled;
            set
            {
                if (value == _liveViewEnabled)
                {
                    return;
                }
                _liveViewEnabled = value;
                OnPropertyChanged();
            }
        }

        #endregion

        /// <summary>
        /// Plain holder for a coloured rectangle's position and size.
        /// </summary>
        public class RectItem
        {
            public double X { get; set; }
            public double Y { get; set; }
            public double Width { get; set; }
            public double Height { get; set; }
            public Color Color { get; set; }
        }

        /// <summary>
        /// Both managers must be non-null or the constructor throws ArgumentNullException before
        /// any helper is built.
        /// </summary>
        public LvViewModel(VMBellerioManager vMBellerioManager, Model.BellerioManager bellerioManager)
        {
            BellerioManager = bellerioManager ?? throw new ArgumentNullException(nameof(bellerioManager));
            VMBellerioManager = vMBellerioManager ?? throw new ArgumentNullException(nameof(vMBellerioManager));
            CameraDataManager = new CameraDataManager(this);
            Infobar = new Infobar(this);
            LiveImageProps = new LiveImageProps(this);

            OpenLvWindowCommand = new Commands.OpenLvWindowCommand(this);
            ZoomCommand = new Commands.ZoomCommand(this);
            AutoFocusCommand = new Commands.AutoFocusCommand(this);
            EndAutoFocusCommand = new Commands.EndAutoFocusCommand(this);
            ChangeFocusCommand = new Commands.ChangeFocusCommand(this);
            FullscreenCommand = new Commands.FullscreenCommand();

            HistogramEvaluator = new HistogramEvaluator(this);
            ZoomNavigation = new ZoomNavigation(this);
            TouchNavigation = new TouchNavigation(this);

            // Each live-view frame of the camera layer comes to OnCamera_LvDataRecieved.
            BellerioManager.LiveViewDataReceived += OnCamera_LvDataRecieved;

            // Returns at its first await, so StopLiveView runs only after the constructor,
            // including the subscription below, has completed.
            InitialSetup();

            // Passes on only the three VMBellerioManager properties that this object mirrors and
            // ignores the rest. The camera name is copied, while movie mode and connection state
            // are read through and only need a change notification.
            VMBellerioManager.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(VMBellerioManager.TxtBlk_ConnectedCName):
                        CameraName = VMBellerioManager.TxtBlk_ConnectedCName;
                        break;
                    case nameof(VMBellerioManager.IsMovieMode):
                        OnPropertyChanged(nameof(IsMovieMode));
                        break;
                    case nameof(VMBellerioManager.cameraConnected):
                        OnPropertyChanged(nameof(IsConnected));
                        break;
                }
            };
        }

        #region Comunication with Camera
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = null) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Waits 100 ms, then makes sure live view starts out off whatever state the camera is in.
        /// </summary>
        private async void InitialSetup()
        {
            await System.Threading.Tasks.Task.Delay(100);
            StopLiveView();
        }

        /// <summary>
        /// Runs the camera calls on a thread-pool thread, so the change notification and
        /// UpdateSuppression below are raised off the UI thread.
        /// </summary>
        public async void StartLiveView()
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                // Start live view
                if (!VMBellerioManager.Layout.IsFullVersion)
                {
                    return;
                }

                // Asks the camera to start only if remote live view is not already running. The
                // field then takes the start result, so a failed start leaves live view reported
                // as off.
                if (BellerioManager.GetLiveViewStatus() != Model.eNkMAIDLVStatus.eNkMAIDLVStatus_ON_RemoteLV)
                    _isLiveViewOn = BellerioManager.StartLiveView();
                else
                    _isLiveViewOn = true;

                if (IsLiveViewOn)
                {
                    LiveViewEnabled = true;
                }

                OnPropertyChanged(nameof(IsLiveViewOn));
                VMBellerioManager?.UpdateSuppression();
            });
        }

        /// <summary>
        /// Unlike StartLiveView, this runs synchronously on the caller's thread.
        /// </summary>
        public void StopLiveView()
        {
            // A failed stop leaves _isLiveViewOn true, because the field is the negation of the
            // stop result. When live view was never on, nothing is sent to the camera.
            if (BellerioManager.GetLiveViewStatus() == Model.eNkMAIDLVStatus.eNkMAIDLVStatus_ON_RemoteLV)
                _isLiveViewOn = !BellerioManager.StopLiveView();
            else
                _isLiveViewOn = false;

            CameraDataManager.LiveCameraImage = null;

            OnPropertyChanged(nameof(IsLiveViewOn));
            VMBellerioManager?.UpdateSuppression();
        }

        public async void OnCamera_LvDataRecieved(IntPtr refProc, IntPtr pstLiveViewData)
        {
            // PtrToStructure copies the structure into managed memory, so its unmanaged block can
            // be freed at once. The separate image buffer that pImageData points to stays
            // allocated until it is decoded or discarded below.
            var lvData = (Model.NkMAIDLiveViewData)Marshal.PtrToStructure(pstLiveViewData, typeof(Model.NkMAIDLiveViewData));
            BellerioManager.MAIDDeAllocateMemory(pstLiveViewData);

            // The header is handed to the data, info and zoom helpers on every frame, even when
            // live view is off.
            CameraDataManager.SetInformation(lvData.stLiveViewHeader); // CameraImageData
            Infobar.SetDisplayInformation(lvData.stLiveViewHeader);
            ZoomNavigation.UpdateZoomNavigationData(lvData.stLiveViewHeader);

            if (IsLiveViewOn)
            {
                // The frame counts as zoomed when the full sensor width exceeds the displayed
                // area's width, for example a total of 6000 against a display area of 1500.
                var isZoomed = lvData.stLiveViewHeader.m_TotalW.uiSize > lvData.stLiveViewHeader.m_DispAreaW.uiSize;
                // The buffer is decoded into a managed Pixelmap on a worker thread and only then
                // freed. This is why the free has to come after the await.
                var liveImage = await Task.Run(() => CustomClass.Pixelmap.GetFromLiveViewData(lvData.pImageData, (int)lvData.ulLvImageSize, isZoomed));
                BellerioManager.MAIDDeAllocateMemory(lvData.pImageData);

                // Histogram, highlight detection and the displayed image all read the same decoded
                // frame at the same time. The zoom preview is added only when ZoomNavigation asks
                // for it, and the handler completes when all of them have.
                var tasks = new List<Task>
                {
                    Task.Run(() => HistogramEvaluator.UpdateHistogram(liveImage)),
                    Task.Run(() => LiveImageProps.UpdateHighlights(liveImage)),
                    CameraDataManager.SetLvImageAsync(liveImage)
                };
                if (ZoomNavigation.UpdateRequired)
                {
                    tasks.Add(ZoomNavigation.SetPreviewImageAsync(liveImage));
                }
                await Task.WhenAll(tasks);
            }
            else
            {
                // must be deallocated always to prevent memory exception
                BellerioManager.MAIDDeAllocateMemory(lvData.pImageData);
            }
        }
        /// <summary>
        /// Stops live view, which also clears the frame, and refreshes the IsConnected binding.
        /// </summary>
        public void OnCamera_Disconnected()
        {
            StopLiveView();
            OnPropertyChanged(nameof(IsConnected));
            TouchNavigation.OnCamera_Disconnected();
        }

        /// <summary>
        /// Re-enables live view controls and refreshes the IsConnected binding; live view itself is
        /// not started here.
        /// </summary>
        public void OnCamera_Connected()
        {
            LiveViewEnabled = true;
            OnPropertyChanged(nameof(IsConnected));
            TouchNavigation.OnCamera_Connected();
        }
        #endregion
    }
}
