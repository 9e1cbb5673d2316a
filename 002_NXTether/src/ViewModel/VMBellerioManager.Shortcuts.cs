/*
 * State of the keyboard shortcut assignment, the undo/redo stacks and the hot-key check boxes.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    {
        #region Shortcuts fields

        /// <summary>
        /// Declared as IList but backed by a List. It is created empty, never null.
        /// </summary>
        private IList<string> _shortcut = new List<string>();
        /// <summary>
        /// The undo and redo histories are Lists, not Stack&lt;T&gt;, so entries can be indexed or
        /// removed at any position. Both start empty.
        /// </summary>
        private List<AddAction> _undoStack = new List<AddAction>();
        private List<AddAction> _redoStack = new List<AddAction>();
        /// <summary>
        /// Photograph, AF photograph and video recording each have three parallel groups of fields:
        /// Temp_ values, Current_ names and the underscore-prefixed check-box state below. A change
        /// to one action usually means touching all three groups.
        /// </summary>
        private bool Temp_Ischecked_AF_photograph;
        private bool Temp_Ischecked_photograph;
        private string Temp_photograph_Number;
        private string Temp_AF_photograph_Number;
        private string Temp_VideoRecording_Number;
        private bool Temp_Ischecked_photograph_Ctrl;
        private bool Temp_Ischecked_photograph_Alt;
        private bool Temp_Ischecked_photograph_Shift;
        private bool Temp_Ischecked_AF_photograph_Ctrl;
        private bool Temp_Ischecked_AF_photograph_Alt;
        private bool Temp_Ischecked_AF_photograph_Shift;
        private bool Temp_Ischecked_VideoRecording;
        private bool Temp_Ischecked_VideoRecording_Ctrl;
        private bool Temp_Ischecked_VideoRecording_Alt;
        private bool Temp_Ischecked_VideoRecording_Shift;
        private string Current_photograph;
        private string Current_AF_photograph;
        private string Current_VideRecording;
        private bool _Ischecked_photograph;
        private bool _Ischecked_photograph_Ctrl;
        private bool _Ischecked_photograph_Alt;
        private bool _Ischecked_photograph_Shift;
        private string _Ischecked_photograph_Number;
        private bool _Ischecked_AF_photograph;
        private bool _Ischecked_AF_photograph_Ctrl;
        private bool _Ischecked_AF_photograph_Alt;
        private bool _Ischecked_AF_photograph_Shift;
        private string _Ischecked_AF_photograph_Number;
        private bool _Ischecked_VideoRecording;
        private bool _Ischecked_VideoRecording_Ctrl;
        private bool _Ischecked_VideoRecording_Shift;
        private bool _Ischecked_VideoRecording_Alt;
        private string _Ischecked_VideoRecording_Number;
        /// <summary>
        /// ModifierKeys is a flags enum, so one field can hold a combination such as Control |
        /// Shift.
        /// </summary>
        private ModifierKeys _EndModifiers;
        private ModifierKeys _OptionModifiers;
        private ModifierKeys _VersionModifiers;
        private ModifierKeys _EnableCameraBodyModifiers;
        private ModifierKeys _ReadModifiers;
        private ModifierKeys _WriteModifiers;
        /// <summary>
        /// Help has a key field but no modifiers field, unlike End, Option, Version,
        /// EnableCameraBody, Read and Write.
        /// </summary>
        private Key _Endkey;
        private Key _Optionkey;
        private Key _Versionkey;
        private Key _EnableCameraBodykey;
        private Key _Helpkey;
        private Key _Readkey;
        private Key _Writekey;
        /// <summary>
        /// Unlike the undo and redo lists, this is a Stack&lt;AddAction&gt; and returns entries
        /// last in, first out.
        /// </summary>
        private Stack<AddAction> _backup = new Stack<AddAction>();
        private bool _ActionUndoRedo;
        private bool _AllowRegister;
        private bool _SkipRename;
        private string _backupCapabilityKey;
        /// <summary>
        /// Starts as an empty list, not null.
        /// </summary>
        private List<string> _changedCapabilites = new List<string>();

        #endregion
    }
}
