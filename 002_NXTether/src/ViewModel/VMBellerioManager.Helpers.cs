/*
 * The undo list of capability scripts, the display name of the companion viewer that the
 * installed-software list offers, and the id that opens a camera settings file written by this
 * program (files without it come from other platforms).
 */
namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        /// <summary>
        /// Display name of the companion viewer in the installed-software list.
        /// </summary>
        private const string Nxstudio = "NXStudio";

        /// <summary>
        /// First bytes of a settings file written by this program, in ASCII.
        /// </summary>
        private const string Gui_Id = "NXTGUI01";

        /// <summary>
        /// The scripts of the capability changes the user made, for undo and redo.
        /// </summary>
        public SettingsManager SettingsManager { get; } = new SettingsManager();
    }
}
