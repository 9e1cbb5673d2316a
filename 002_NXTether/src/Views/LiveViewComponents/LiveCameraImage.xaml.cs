/*
 * A canvas for the live camera image that copies its Guidelines child's current visibility into
 * that child's ShowGuideLines flag whenever the visibility changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace NXTether.Views.LiveViewComponents
{
    /// <summary>
    /// Interaction logic for LiveCameraImage.xaml
    /// </summary>
    public partial class LiveCameraImage : Canvas
    {
        public LiveCameraImage()
        {
            InitializeComponent();


        }

        private void Guidelines_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Guidelines.ShowGuideLines = (Boolean)Guidelines.IsVisible;
        }
    }
}
