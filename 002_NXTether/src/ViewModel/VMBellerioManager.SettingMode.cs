/*
 * A bindable settings-mode item with an icon geometry and a name. Setting Name raises a Name
 * change notification, but IconShape raises none, so replacing the icon after binding does not
 * refresh the view.
 */
namespace NXTether.ViewModel
{
    using System.ComponentModel;
    using System.Windows.Media;

    public partial class VMBellerioManager
    {
        public partial class SettingMode : INotifyPropertyChanged
        {
            public Geometry IconShape { get; set; }
            private string _Name;
            public string Name
            {
                get
                {
                    return _Name;
                }
                set
                {
                    // The field is stored before notification, so listeners read the new name.
                    _Name = value;
                    raisePropertyChange("Name");
                }
            }
            private bool _IscheckedMode;
           
        }
    }
}
