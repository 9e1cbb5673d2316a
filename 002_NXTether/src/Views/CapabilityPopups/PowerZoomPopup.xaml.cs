/*
 * Keeps one JSON entry per lens id in the application settings for a power-zoom window. On load it
 * puts the entry matching the current lens id, or a new one, on the view model; on closing it
 * writes that entry back by id and saves.
 */
using Newtonsoft.Json;
using NXTether.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NXTether.Views.CapabilityPopups
{
    /// <summary>
    /// PowerZoomPopup.xaml の相互作用ロジック
    /// </summary>
    public partial class PowerZoomPopup : Window
    {
        public PowerZoomPopup()
        {
            this.InitializeComponent();
            CloseButton.Click += (s, e) => Close();
            TitleBar.PreviewMouseLeftButtonDown += (s, e) => DragMove();
        }

        /// <summary>
        /// Before closing, it replaces the stored entry that has the same id or appends a new one.
        /// An empty list gets a direct append.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (Properties.Settings.Default.JsonString.Count > 0)
            {
                var i = 0;
                foreach (var obj in Properties.Settings.Default.JsonString)
                {
                    var targetObj = (JsonConvert.DeserializeObject<PowerZoomType>(obj));
                    // The counter is raised before the test, so i - 1 indexes the current element:
                    // with three entries and a match on the second, i is 2 and index 1 is
                    // replaced.
                    i ++;
                    if (targetObj.id.Equals((this.DataContext as ViewModel.VMBellerioManager).PowerZoomType.id))
                    {
                        Properties.Settings.Default.JsonString[i - 1] = JsonConvert.SerializeObject((this.DataContext as ViewModel.VMBellerioManager).PowerZoomType);
                        break;
                    }
                    else
                    {
                        // With no match so far and i equal to Count, this is the last element, so
                        // the entry is appended. The break ends the loop right after the list
                        // changes.
                        if (i.Equals(Properties.Settings.Default.JsonString.Count))
                        {
                            Properties.Settings.Default.JsonString.Add(JsonConvert.SerializeObject((this.DataContext as ViewModel.VMBellerioManager).PowerZoomType));
                            break;
                        }
                    }
                }
            }
            else
            {
                Properties.Settings.Default.JsonString.Add(JsonConvert.SerializeObject((this.DataContext as ViewModel.VMBellerioManager).PowerZoomType));
            }
            // Without saving, the update lasts only for this run.
            Properties.Settings.Default.Save();
            base.OnClosing(e);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If DataContext is not a VMBellerioManager, t is null and nothing is loaded.
            var t = (this.DataContext as ViewModel.VMBellerioManager);
            if (t != null)
            {
                // The lens's saved entry when the settings hold one, else an empty one.
                var lensId = (int)t.PowerZoomViewModel.LensIdCapability.CurrentValue;
                (this.DataContext as ViewModel.VMBellerioManager).PowerZoomType = Properties.Settings.Default.JsonString.Cast<string>()
                    .Select(JsonConvert.DeserializeObject<PowerZoomType>)
                    .FirstOrDefault(x => x.id.Equals(lensId)) ?? new ViewModel.PowerZoomType(lensId);
                (this.DataContext as ViewModel.VMBellerioManager).raisePropertyChange("PowerZoomType");
                t.GetLiveViewZoomArea();
            }
        }
    }
}
