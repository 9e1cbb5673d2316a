/*
 * State of the options window: configuration file, image naming, viewer software, sounds, tray icon.
 */
using System.Collections.ObjectModel;
using System.Media;
using System.Windows;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region Preferences fields

        /// <summary>
        /// Held as a field rather than a local, so every member of this partial class works on the
        /// same System.Configuration.Configuration instance.
        /// </summary>
        private System.Configuration.Configuration xconfiguration;
        private string sFileName;
        /// <summary>
        /// This is a Windows Forms tray icon inside a WPF view model. The type is written out in
        /// full because this file imports only WPF namespaces.
        /// </summary>
        private System.Windows.Forms.NotifyIcon TaskTrayIcon;
        /// <summary>
        /// System.Media.SoundPlayer plays WAV audio. Keeping one instance in a field lets the same
        /// player be reused.
        /// </summary>
        private SoundPlayer player;
        public Options option;
        private bool NXStudioInstalled;
        private bool directoryExistEarlier;
        private int timeSeparatorIndex;
        /// <summary>
        /// WPF pack URI into the NXTether assembly's resources. "application:,,," is the pack
        /// authority for content compiled into the application, and the trailing path points at the
        /// Images/ImageName resource folder.
        /// </summary>
        public string strUri = "pack://application:,,,/NXTether;component/Images/ImageName";
        private int namingConventionIndex;
        private string _TxtBlk_PcSavePath;
        private string txt_StartNum_date;
        private int serialSeparatorIndex;
        private int dateSeparatorIndex;
        private int dateFormatIndex;
        private int dateTimeFormatIndex;
        private int timeFormatIndex;
        private string startNum;
        private int NotificationIndexSoundType;
        public string dateFormat;
        public string dateTimeFormat;
        public string timeFormat;
        /// <summary>
        /// Created at declaration, so the collection exists before any binding reads it.
        /// ObservableCollection raises CollectionChanged, so a bound list updates when items are
        /// added or removed.
        /// </summary>
        private ObservableCollection<Installedsoftware> _Installedsoftwares = new ObservableCollection<Installedsoftware>();
        private string _SelectedSoftwarePath;
        private bool _IsSelectSoftwareDialogCancelled;
        private string _SelectedSoftwareName;
        private int _SoftwareIndex;
        private bool _IsEnabled_SoftwareNameDisplay;
        private int _slider_NumberofDigits;
        private string _TxtBlk_PcSavePathCurrent;
        public string _versionName;
        private bool _Ischecked_Mute;
        private double _Optionwidth;
        private double _OptionHeight;
        public string NamePrefix;
        public string NameSuffix;
        public string DigitsCount;
        public string separationTime;
        public string separationDate;
        private string NumberofDigits_date;
        private Visibility _IsPrefixVisible;
        private Visibility _isSuffixVisible;
        private DeviceSoundStatus devSound;
        private const short nccAppCurrentVersion = 1;
        private string PreviousIconsize;
        private string NotificationSoundType;
        public string separation;
        public string NamingConvention;
        private string sLanguage;
        private const short nccAppBaseVersion = 1;
        /// <summary>
        /// Initialised with the object, so each view model instance owns its own NkMutex.
        /// </summary>
        private NkMutex mutexId = new NkMutex();

        /// <summary>
        /// Items of the option window's drop-downs, in the order of its combo boxes; the first item
        /// of each is the default choice.
        /// </summary>
        private static class SelectItemsSource
        {
            /// <summary>
            /// Three entries, so a valid selection index for this list runs from 0 to 2.
            /// </summary>
            public static readonly string[] _notification_Sound = { "Mute", "Sound1", "Sound2" };
            /// <summary>
            /// Four entries, so a valid selection index runs from 0 to 3.
            /// </summary>
            public static readonly string[] _iconsize_Items = { "Automatic", "Standard", "Big", "Oversized" };
            /// <summary>
            /// Holds a single empty string, so the bound combo box starts with one blank item. The
            /// same holds for the image-name list below.
            /// </summary>
            public static readonly string[] _imageDisplay_Items = { string.Empty };
            public static readonly string[] _imageName_Items = { string.Empty };
        }

        #endregion
    }
}
