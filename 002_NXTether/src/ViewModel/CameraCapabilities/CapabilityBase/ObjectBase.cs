using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// Common part of every capability: the camera layer and the capability it stands for, the
    /// support flags, and the PropertyChanged and StateChanged events.
    /// </summary>
    public abstract class ObjectBase : ICapabilityBase, INotifyPropertyChanged
    {
        #region Variable Declarations

        protected readonly eNkMAIDCapability _capability;

        private bool _capabilityIsSupported;
        private bool _cameraHasCapability;
        private bool _isSettable;

        #endregion

        #region Ctor

        /// <summary>
        /// A capability that the program holds itself, without the camera.
        /// </summary>
        protected ObjectBase()
        {
        }

        protected ObjectBase(BellerioManager bellerioManager, eNkMAIDCapability capability)
        {
            BellerioManager = bellerioManager;
            _capability = capability;
        }

        #endregion

        #region Properties

        protected BellerioManager BellerioManager { get; }

        public bool IsFuctional => CameraHasCapability && CapabilityIsSupported && IsSettable;

        /// <summary>
        /// True after the camera layer answered the last read of this capability.
        /// </summary>
        public bool CapabilityIsSupported
        {
            get { return _capabilityIsSupported; }
            protected set { SetFlag(ref _capabilityIsSupported, value); }
        }

        /// <summary>
        /// False when CheckForCapability found that the camera lacks the capability.
        /// </summary>
        public bool CameraHasCapability
        {
            get { return _cameraHasCapability; }
            protected set { SetFlag(ref _cameraHasCapability, value); }
        }

        /// <summary>
        /// True when CheckForCapability found that the camera accepts a new value now.
        /// </summary>
        protected bool IsSettable
        {
            get { return _isSettable; }
            set { SetFlag(ref _isSettable, value); }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        public event StateChangedHandler StateChanged;

        #endregion

        #region Functions

        /// <summary>
        /// Asks the camera layer whether the camera has the capability and whether it can be set.
        /// </summary>
        public virtual void CheckForCapability()
        {
            var result = BellerioManager.CheckCapability(_capability, eNkMAIDCapOperation.kNkMAIDCapOperation_Set);
            CameraHasCapability = result != eNkMAIDResult.kNkMAIDResult_NotSupported;
            IsSettable = result == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        public abstract void OnCapabilityStateChange();

        public abstract void SetState(string state, CapabilityChangedSource source);

        public abstract void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK);

        public abstract void RefreshCurrentStateBindings();

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnStateChanged(string oldValue, string newValue, CapabilityChangedSource source)
        {
            StateChanged?.Invoke(this, new CapabilityChangedEventArgs(oldValue, newValue, source));
        }

        /// <summary>
        /// The key under which the camera layer's dictionaries (photo first, then movie) hold the
        /// capability, or null when neither does.
        /// </summary>
        protected static string FindCapabilityName(BellerioManager bellerioManager, eNkMAIDCapability capability)
        {
            return bellerioManager.CapabilityDictionary.Concat(bellerioManager.MovieCapabilityDictionary)
                .FirstOrDefault(x => x.Value.Item2 == capability).Key;
        }

        private void SetFlag(ref bool field, bool value, [CallerMemberName] string propertyName = null)
        {
            if (field == value) return;
            field = value;
            OnPropertyChanged(propertyName);
            OnPropertyChanged(nameof(IsFuctional));
        }

        #endregion
    }
}
