/*
 * The saved power zoom positions of one lens. The settings keep one JSON string of a PowerZoomType
 * per lens id; each holds three rows, one per memory button. PZUndoRedo takes the text
 * "id#row#rowJson" of a row before and again after each change, and PZUndoRedoCurrent keeps the
 * text that PZUndoRedo held before its last assignment, that is the row as it was before the
 * change; undo and redo load that text back. Both are serialized, so a lens that is not attached
 * keeps its undo text in the settings.
 */
using System.Collections.Generic;

namespace NXTether.ViewModel
{
    public class PowerZoomType
    {
        /// <summary>
        /// Number of memory rows of a lens.
        /// </summary>
        public const int RowCount = 3;

        private string _pzUndoRedo;

        /// <summary>
        /// Creates an empty entry with no lens id (-1) and no rows; the JSON reader fills it.
        /// </summary>
        public PowerZoomType()
        {
            id = -1;
        }

        /// <summary>
        /// Creates the entry of a lens with three rows that hold no position.
        /// </summary>
        public PowerZoomType(int lensId)
        {
            id = lensId;
            PZRow = new List<PowerZoomRow>();
            for (int i = 0; i < RowCount; i++)
            {
                PZRow.Add(new PowerZoomRow() { IsInitialized = false, SavedFocusValue = "-- mm", SavedZoomValue = "-- mm" });
            }
        }

        /// <summary>
        /// Lens id, -1 when no power zoom lens is known.
        /// </summary>
        public int id { get; set; }

        public List<PowerZoomRow> PZRow { get; set; }

        public string PZUndoRedo
        {
            get { return _pzUndoRedo; }
            set
            {
                PZUndoRedoCurrent = _pzUndoRedo;
                _pzUndoRedo = value;
            }
        }

        public string PZUndoRedoCurrent { get; set; }
    }

    /// <summary>
    /// One memory row: whether it holds a position, and the zoom and focus texts shown for it.
    /// </summary>
    public class PowerZoomRow
    {
        public bool IsInitialized { get; set; }

        public string SavedFocusValue { get; set; }

        public string SavedZoomValue { get; set; }
    }
}
