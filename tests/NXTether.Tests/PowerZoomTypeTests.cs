/*
 * Checks that a PowerZoomType survives a Json.NET round trip with its rows and undo text intact.
 * It also checks that the undo text splits back into lens id, row index and the row's JSON from
 * before the edit.
 */
using Newtonsoft.Json;
using NXTether.ViewModel;
using Xunit;

namespace NXTether.Tests
{
    public class PowerZoomTypeTests
    {
        [Fact]
        public void SavedEntryReadsBackWithTheRowBeforeTheChangeForUndo()
        {
            // The steps of the power zoom plus button: the row text before and after the change.
            var saved = new PowerZoomType(12);
            saved.PZUndoRedo = "12#1#" + JsonConvert.SerializeObject(saved.PZRow[1]);
            saved.PZRow[1].IsInitialized = true;
            saved.PZRow[1].SavedZoomValue = "35mm";
            saved.PZRow[1].SavedFocusValue = "120mm";
            // Assigning PZUndoRedo a second time still leaves the first text in PZUndoRedoCurrent:
            // the end of the test finds the row uninitialized and showing "-- mm".
            saved.PZUndoRedo = "12#1#" + JsonConvert.SerializeObject(saved.PZRow[1]);

            var read = JsonConvert.DeserializeObject<PowerZoomType>(JsonConvert.SerializeObject(saved));

            Assert.Equal(12, read.id);
            Assert.Equal(PowerZoomType.RowCount, read.PZRow.Count);
            Assert.True(read.PZRow[1].IsInitialized);
            Assert.Equal("35mm", read.PZRow[1].SavedZoomValue);
            Assert.Equal("120mm", read.PZRow[1].SavedFocusValue);
            Assert.Equal(saved.PZUndoRedo, read.PZUndoRedo);

            // LoadPowerZoom splits the undo text into lens id, row and row JSON.
            var undo = read.PZUndoRedoCurrent.Split('#');
            Assert.Equal("12", undo[0]);
            Assert.Equal("1", undo[1]);
            var before = JsonConvert.DeserializeObject<PowerZoomRow>(undo[2]);
            Assert.False(before.IsInitialized);
            Assert.Equal("-- mm", before.SavedZoomValue);
        }
    }
}
