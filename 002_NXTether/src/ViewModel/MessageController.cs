/*
 * Holds the title, text and icon shown by a popup dialog in one shared instance whose properties
 * raise PropertyChanged only when a value really changes. ShowMessageBox writes title and body
 * into that instance, then shows and activates the single MessageDialog and places it next to its
 * owner. Last, it sets Image to a system icon that matches the requested MessageBoxImage. Because
 * the instance and the dialog are shared, each call replaces what the previous call showed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NXTether.Views;

namespace NXTether.ViewModel
{
    /// <summary>
    /// Für Popup-Fenster
    /// </summary>
    public class MessageController : INotifyPropertyChanged
    {
        /// <summary>
        /// Created once, before the type is first used; the private constructor below keeps any
        /// other instance from being made.
        /// </summary>
        static MessageController()
        {
            Instance = new MessageController();
        }
        private MessageController() { }

        public static MessageController Instance { get; }

        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                if (value == title)
                    return;
                title = value;
                OnPropertyChanged();
            }
        }


        private string message;
        public string Message
        {
            get { return message; }
            set
            {
                if (value == message)
                    return;
                message = value;
                OnPropertyChanged();
            }
        }

        private ImageSource image;
        public ImageSource Image
        {
            get { return image; }
            set
            {
                // Compared by reference, so every newly built bitmap notifies, even one with
                // identical pixels.
                if (ReferenceEquals(value, image))
                    return;
                image = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Added to the owner's Left and Top: an owner at 300, 150 puts the dialog at 400, 350.
        /// </summary>
        private const double LeftOffset = 100;
        private const double TopOffset = 200;

        [DllImport("gdi32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);

        public static void ShowMessageBox(string title, string body, MessageBoxImage image = MessageBoxImage.Information, Window owner = null)
        {
            Instance.Title = title;
            Instance.Message = body;

            MessageDialog.Instance.Show();
            MessageDialog.Instance.Activate();
            MessageDialog.Instance.ShowActivated = true;
            // With no owner given, MainWindow._instance is used; if that is null too, the dialog
            // keeps its current position.
            MessageDialog.Instance.Owner = owner == null ? MainWindow._instance : owner;

            if (MessageDialog.Instance.Owner != null)
            {
                MessageDialog.Instance.Left = MessageDialog.Instance.Owner.Left + LeftOffset;
                MessageDialog.Instance.Top = MessageDialog.Instance.Owner.Top + TopOffset;
            }
            Icon icon;
            // MessageBoxImage shares values, so Exclamation also covers Warning, Hand covers Error
            // and Stop, and Asterisk covers Information; None falls to the default icon.
            switch (image)
            {
                case MessageBoxImage.Exclamation:
                    icon = SystemIcons.Exclamation;
                    break;
                case MessageBoxImage.Hand:
                    icon = SystemIcons.Hand;
                    break;
                case MessageBoxImage.Asterisk:
                    icon = SystemIcons.Information;
                    break;
                case MessageBoxImage.Question:
                    icon = SystemIcons.Question;
                    break;
                default:
                    icon = SystemIcons.Information;
                    break;
            }

            using (var bitmap = icon.ToBitmap())
            {
                var hBitmap = bitmap.GetHbitmap();
                try
                {
                    // Int32Rect.Empty takes the whole bitmap as the source area.
                    Instance.Image = Imaging.CreateBitmapSourceFromHBitmap(
                        hBitmap, IntPtr.Zero, Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }

        }
    }
}
