/*
 * State of the window layout: panel sizes and colours, status texts, live-view grid and window positions.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region Layout fields

        /// <summary>
        /// The exposure and shutter-speed Checked handlers set this to false. Their Unchecked
        /// handlers and the mode Unchecked handler set it to true, so it records whether the last
        /// setting-panel action closed the panel.
        /// </summary>
        private bool isCloseSettingPanel;
        private bool _IsEnabled_TglBtn_Camera;
        private bool _IsEnabled_EidtGrid;
        private Visibility _IsStatusIconVisisibility;
        private bool _Ischecked_TglBtn_Camera;
        private double _TglBtn_Info_Opacity;
        /// <summary>
        /// Handlers write this field first and then copy it into SutterSpeed_Panel_Height, as the
        /// shutter-speed click handler does when it collapses the panel to height 0.
        /// </summary>
        private double _SutterSpeed_Panel_Height;
        private bool _Ischeck_isFirstShow;
        private bool _IsEnabled_BluBTimePanel;
        private double _BluBTimePanel_Opacity;
        private string _txt_WarningMessage;
        private string _lbl_StatusMessage_Content;
        /// <summary>
        /// This field and the next are public fields, so other classes can write them directly and
        /// no change notification is raised.
        /// </summary>
        public int _gridcanvasheight;
        public int _gridrectangle_height;
        /// <summary>
        /// Created empty together with the view model, so it is never null before it is first
        /// filled.
        /// </summary>
        private ObservableCollection<string> _lviewGridRowCol = new ObservableCollection<string>();
        private bool _isGuideLineActive;
        private bool apertureChangedByUser;
        private string _txt_StatusMessage;
        private double _panelX;
        private double _panelY;
        private double _imgHeight;
        private double _imgWidth;
        private System.Windows.Point _contranstAFAreaPoint;
        private bool _IsEnabled_btn_Browse;
        private bool _IsEnabled_Ground_Panel;
        private bool _IsEnabled_ReadFile;
        private bool _IsEnabled_WriteFile;
        private bool _IsEnabled_SettingArea;
        private bool _IsEnabled_Menu;
        private System.Windows.Media.Brush _Bgcolor_SettingGrid;
        private System.Windows.Media.Brush _Bgcolor_SettingPanel;
        private System.Windows.Media.Brush _Bgcolor_OpenClosePanel;
        private bool _IsSettingAreaExpeded;
        private bool _IsSettingExpanderEnable;
        private double _Ground_Panel_Opacity;
        private double _SettingPanel_Height;
        private string _txt_InfoMessage;
        private string _txt_ErrorMessage;
        private WindowState _WindowState;
        private WindowState _LiveViewWindowState;
        private double _mainDlg_Left;
        private double _fWidth;
        private double _fHeight;
        private double _xCordinate;
        private double _yCordinate;
        private double _Focused;
        private string _RectBorderColor;
        private double _WindowLeft;
        private double _WindowTop;
        private double _WindowWidth;
        private double _WindowMinWidth;
        private double _WindowHeight;
        private double _WindowMinHeight;
        private double _LiveViewWidth;
        private double _LiveViewHeight;
        private int _CameraGridHeight;
        private int _DispAreaW;
        private int _DispAreaH;
        private bool _IsDragged;
        private int count;
        /// <summary>
        /// An event with no subscribers is null, so it has to be raised with a null check or
        /// ?.Invoke; each subscriber receives a single bool.
        /// </summary>
        public event Action<bool> NotifyParentToHidePopups;

        /// <summary>
        /// True while the version information window is shown.
        /// </summary>
        public bool IsVersionInfoVisible => Application.Current.Windows.OfType<VersionInformation>().Any(w => w.IsVisible);

        #endregion
    }
}
