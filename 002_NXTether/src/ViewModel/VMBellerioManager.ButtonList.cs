/*
 * Holds one camera entry for a selectable list, with a name, an item id, a previous-selection
 * string and a selected flag whose setter raises PropertyChanged so bound views can update.
 */
namespace NXTether.ViewModel
{
    using System.ComponentModel;

  public partial class VMBellerioManager
    {
        public class ButtonList : INotifyPropertyChanged
        {
            public string cameraName { get; set; }
            public bool _cameraIsSelected = false;
            public bool cameraIsSelected
            {
                get
                {
                    return _cameraIsSelected;
                }
                set
                {
                    _cameraIsSelected = value;
                    // The field is written before the event fires, so handlers read the new value.
                    // The event fires on every set, even when the value is unchanged.
                    raisePropertyChange("cameraIsSelected");
                }
            }
            public int ItemID { get; set; }
            public string Previous_Selection { get; set; }


            public event PropertyChangedEventHandler PropertyChanged;
            public void raisePropertyChange(string propertyName)
            {
                // With no subscribers the event is null, and the call is skipped.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }


        }
    }
}
