using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace NXTether.Model
{
    /// <summary>
    /// Binds the exports of the language module that BellerioBase finds beside the executable and
    /// loads the string table of the user's language, from which the localized texts are read by id.
    /// </summary>
    public sealed class BellerioRC3LangLoader
    {
        #region Constructor

        /// <summary>
        /// Binds every export of <paramref name="dllName"/> and loads the strings of the current UI
        /// language.
        /// </summary>
        internal BellerioRC3LangLoader(string dllName)
        {
            Marshal.PrelinkAll(typeof(BellerioRC3LangLoader));
            LoadStrings = RC3LoadStrings;
            GetLocalizedString = RC3GetLocalizedString;
            LoadStrings(CultureInfo.CurrentUICulture.Name);
        }

        #endregion

        #region Properties

        internal RC3LoadStringsProcDelegate LoadStrings { get; }

        internal RC3GetLocalizedStringProcDelegate GetLocalizedString { get; }

        #endregion

        #region Exports

        [DllImport("RC3LangDlll.dll", CharSet = CharSet.Unicode)]
        private static extern int RC3LoadStrings(string language);

        [DllImport("RC3LangDlll.dll")]
        private static extern IntPtr RC3GetLocalizedString(IDS_ENUM id);

        #endregion
    }
}
