/*
 * State of the camera connection: the camera layer, the last capability results, save media and error texts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region Connection fields

        /// <summary>
        /// Public, and set once by the constructor from MainWindow's resources; every capability
        /// the constructor builds with a camera layer receives this same instance, so they all
        /// share one.
        /// </summary>
        public BellerioManager bellerioManager;
        private eNkMAIDResult getCapResult;
        private int CurrentIndex;
        private eNkMAIDResult setCapResult;
        private string strTakePictureErrorMsg;
        private Connection_Window connModeDlg;
        private string strForwardingErrorMsg;
        private bool IsDisconnected;
        private string strConnectionErrorMsg;
        private string strOthersErrorMsg;
        private bool isCloseConnectionPanel;
        private int Batterylevel;
        private eNkMAIDLVStatus LVstatus;
        private string PreviousCameraSelection;
        private string _ConnetedCameraName;
        private string _TxtBlk_ConnectedCName;
        private bool SettingWindowdefaultPosition;
        /// <summary>
        /// Starts as Disconnected, so the state reads as not connected before any camera has been
        /// found.
        /// </summary>
        private ConnectionStatus connectionStatus = ConnectionStatus.Disconnected;
        private bool _IsEnabled_btn_DisconnectButton;
        private Visibility _IsVisible_ConnectPanel;
        private bool isRawPCTransfer;
        private bool _IsEnabled_Connected_Camera;
        private bool _Ischecked_TglBtn_SaveMedia;
        private bool CheckEnablecamerabody;
        private bool _IsImgTransferring;
        private int batrylevel;
        private bool _loggedIn;
        /// <summary>
        /// Public list that starts empty rather than null; each entry pairs a capability with an
        /// int.
        /// </summary>
        public List<Tuple<ICapabilityBase, int>> FailedFileLoadCap = new List<Tuple<ICapabilityBase, int>>();
        private bool isAutomaticConnectionExecuting;
        /// <summary>
        /// Created at its declaration, so a binding made before any camera is listed finds an empty
        /// collection rather than null. ObservableCollection raises change notifications on Add and
        /// Remove, so the bound list follows those changes without being replaced.
        /// </summary>
        private ObservableCollection<ButtonList> _CameraItems = new ObservableCollection<ButtonList>();
        private bool _IsEnabled_PcCameraMode;
        private bool _IsEnabled_ConnectArea;
        private System.Windows.Media.Brush _TxtBlk_ConnectedCName_fgColor;
        private System.Windows.Media.Brush _Bgcolor_ConnectArea;
        private bool _IsConnectionAreaExpeded;
        private bool _IsConnectionExpanderEnable;
        private bool _IsChecked_RdiBtn_Pc;
        private bool _IsChecked_RdiBtn_Card;
        private bool _IsChecked_RdiBtn_Pc_Card;
        private string _TxtBlk_Pc;
        private string _TxtBlk_Pc_Card;
        private string _TxtBlk_Card;
        private bool _cameraConnected;
        private eNkMAIDLensType _ResLensType;
        private uint currentCameraId;
        private bool bIsJpegRawCombination;
        /// <summary>
        /// Starts as IntPtr.Zero until it is assigned.
        /// </summary>
        private IntPtr pCameraControl;
        private const string ConnectedCamera = "ConnectedCamera";
        private bool disconnectButtonClicked;

        /// <summary>
        /// Texts of the save destinations, indexed like eNkMAIDSaveMediaValues (card, PC, PC and
        /// card); the constructor fills it from TxtBlk_Card, TxtBlk_Pc and TxtBlk_Pc_Card.
        /// </summary>
        private string[] SaveMediaValue;

        #endregion
    }
}
