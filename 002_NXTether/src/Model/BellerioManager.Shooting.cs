using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using NXTether.ViewModel;
using eNkMAIDShootingType = NXTether.Common.eNkMAIDShootingType;

namespace NXTether.Model
{
    /// <summary>
    /// Shooting, live view and movie recording, and what the service layer reports back through
    /// the callback block: its events, the files it hands over and the live-view frames.
    /// </summary>
    public partial class BellerioManager
    {
        #region Variable Declarations

        /// <summary>
        /// Kept for as long as the layer holds the callbacks' function pointers.
        /// </summary>
        private NkMAIDCSCallback _callbacks;

        /// <summary>
        /// The context of the thread that created this object (the UI thread in the program), to
        /// which the layer's reports are posted; null when there is none.
        /// </summary>
        private readonly SynchronizationContext _context;

        private string _imagePath;
        private string _videoPath;

        /// <summary>
        /// What the layer's data callback receives as its info: the file name the camera gives,
        /// the size and whether it is a still image or a movie.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct FileDataInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Name;
            public ulong Size;
            public uint Kind;
        }

        private const uint MovieFile = 1;

        #endregion

        #region Events

        public event EventHandler<ShootingEventArgs> ShootingStarted;

        /// <summary>
        /// Raised when a shooting is over, finished or cancelled.
        /// </summary>
        public event EventHandler ShootingCancelled;

        public event EventHandler RecordingStarted;

        public event EventHandler RecordingCompleted;

        /// <summary>
        /// Raised with the full path of each still image written into the image folder.
        /// </summary>
        public event EventHandler<string> ImageSaved;

        /// <summary>
        /// Raised for each live-view frame; the handler frees the frame and its image data with
        /// MAIDDeAllocateMemory.
        /// </summary>
        public event MAIDLiveViewDataProcDelegate LiveViewDataReceived;

        #endregion

        #region Shooting

        /// <summary>
        /// Sets the folders where captured images and recorded movies are written; a null folder
        /// leaves those files on the camera.
        /// </summary>
        public void SetImageVideoSavePath(string imagePath, string videoPath)
        {
            _imagePath = imagePath;
            _videoPath = videoPath;
        }

        /// <summary>
        /// Starts a shooting of the given type. Bulb seconds is the exposure of BULB shots and the
        /// period of Interval shooting; interval seconds the period of BULB interval shooting. The
        /// shooting runs in the layer; with async the call returns at once, otherwise once the
        /// first shot has been taken.
        /// </summary>
        public bool Capture(ref eNkMAIDShootingType shootingType, bool autoFocus, uint bulbSeconds, uint intervalSeconds, uint numberOfShots, bool async)
        {
            return BellerioSdkLoader.MAIDCapture((uint)shootingType, autoFocus, bulbSeconds, intervalSeconds, numberOfShots, async) == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        /// <summary>
        /// Stops the running shooting; false when none was running.
        /// </summary>
        public bool CancelShooting()
        {
            return BellerioSdkLoader.MAIDCancelShooting() == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        public Task<bool> CancelShootingAsync()
        {
            return Task.Run(() => CancelShooting());
        }

        public eNkMAIDShootingStatus checkShootingStaus()
        {
            return BellerioSdkLoader.MAIDGetShootingStatus();
        }

        /// <summary>
        /// The camera's settings for a special shooting, such as the number of shots and the step
        /// width of focus shift.
        /// </summary>
        public eNkMAIDResult GetSpecialShootingInfo(eNkMAIDShootingType shootingType, out uint number, out int step)
        {
            return BellerioSdkLoader.MAIDGetSpecialShootingInfo((uint)shootingType, out number, out step);
        }

        #endregion

        #region Live view and movie

        public bool StartLiveView()
        {
            return BellerioSdkLoader.MAIDStartLiveView() == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        public bool StopLiveView()
        {
            return BellerioSdkLoader.MAIDStopLiveView() == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        public eNkMAIDLVStatus GetLiveViewStatus()
        {
            return BellerioSdkLoader.MAIDGetLiveViewStatus();
        }

        /// <summary>
        /// Starts recording; path, when given, becomes the folder the movie is written to.
        /// </summary>
        public bool StartMovie(string path = null)
        {
            if (path != null)
            {
                _videoPath = path;
            }
            return BellerioSdkLoader.MAIDStartMovie() == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        public bool StopMovie()
        {
            return BellerioSdkLoader.MAIDStopMovie() == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Passes a report of the layer to the thread that created this object.
        /// </summary>
        private void Post(Action action)
        {
            if (_context != null)
            {
                _context.Post(_ => action(), null);
            }
            else
            {
                action();
            }
        }

        private void OnEvent(IntPtr refProc, uint ulEvent, ulong data)
        {
            HandleEvent(null, (eNkMAIDEvent)ulEvent, new IntPtr((long)data));
        }

        /// <summary>
        /// Raises the event that matches the layer's report; data is the shooting type of a
        /// shooting that started.
        /// </summary>
        internal override void HandleEvent(BellerioObject obj, eNkMAIDEvent currentEvent, IntPtr data)
        {
            switch (currentEvent)
            {
                case eNkMAIDEvent.kNkMAIDEvent_ShootingStarted:
                    Post(() => ShootingStarted?.Invoke(this, new ShootingEventArgs((eNkMAIDShootingType)data.ToInt32())));
                    break;
                case eNkMAIDEvent.kNkMAIDEvent_ShootingFinished:
                    Post(() => ShootingCancelled?.Invoke(this, EventArgs.Empty));
                    break;
                case eNkMAIDEvent.kNkMAIDEvent_RecordingStarted:
                    Post(() => RecordingStarted?.Invoke(this, EventArgs.Empty));
                    break;
                case eNkMAIDEvent.kNkMAIDEvent_RecordingStopped:
                    Post(() => RecordingCompleted?.Invoke(this, EventArgs.Empty));
                    break;
            }
        }

        /// <summary>
        /// Writes a file the camera hands over into the image or movie folder under the camera's
        /// file name, reports a written still image through ImageSaved, then frees the layer's copy.
        /// </summary>
        private eNkMAIDResult OnData(ulong refClient, IntPtr pDataInfo, IntPtr data)
        {
            var info = (FileDataInfo)Marshal.PtrToStructure(pDataInfo, typeof(FileDataInfo));
            var folder = info.Kind == MovieFile ? _videoPath : _imagePath;
            try
            {
                if (folder == null)
                {
                    return eNkMAIDResult.kNkMAIDResult_NoError;
                }
                var bytes = new byte[info.Size];
                Marshal.Copy(data, bytes, 0, bytes.Length);
                var path = Path.Combine(folder, info.Name);
                File.WriteAllBytes(path, bytes);
                if (info.Kind != MovieFile)
                {
                    Post(() => ImageSaved?.Invoke(this, path));
                }
                return eNkMAIDResult.kNkMAIDResult_NoError;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return eNkMAIDResult.kNkMAIDResult_UnexpectedError;
            }
            finally
            {
                MAIDDeAllocateMemory(data);
            }
        }

        private void OnLiveView(IntPtr refProc, IntPtr pstLiveViewData)
        {
            var handler = LiveViewDataReceived;
            if (handler != null)
            {
                Post(() => handler(refProc, pstLiveViewData));
                return;
            }
            var frame = (NkMAIDLiveViewData)Marshal.PtrToStructure(pstLiveViewData, typeof(NkMAIDLiveViewData));
            MAIDDeAllocateMemory(frame.pImageData);
            MAIDDeAllocateMemory(pstLiveViewData);
        }

        #endregion
    }
}
