/*
 * One decoded live-view frame. GetFromLiveViewData copies the camera's encoded image out of
 * unmanaged memory and decodes it into 24-bit pixels in blue, green, red order, row by row. The
 * histogram and highlight scans read each pixel's brightness, and the live image and zoom preview
 * copy the pixels into a Bgr24 WriteableBitmap of the same size.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Imaging;

namespace NXTether.CustomClass
{
    /// <summary>
    /// The pixels of one live view frame.
    /// </summary>
    public sealed class Pixelmap
    {
        /// <summary>
        /// Bytes of one pixel: blue, green and red.
        /// </summary>
        private const int BytesPerPixel = 3;

        private readonly byte[] _pixels;
        private readonly int _stride;

        private Pixelmap(byte[] pixels, int pixelWidth, int pixelHeight, int stride, bool isZoomed)
        {
            _pixels = pixels;
            _stride = stride;
            PixelWidth = pixelWidth;
            PixelHeight = pixelHeight;
            IsZoomed = isZoomed;
        }

        public int PixelWidth { get; }

        public int PixelHeight { get; }

        /// <summary>
        /// True when the frame shows only a part of the sensor area.
        /// </summary>
        public bool IsZoomed { get; }

        /// <summary>
        /// Returns the brightness of one pixel from 0 to 1: the luma of its red, green and blue
        /// values with the weights 0.299, 0.587 and 0.114, over 255. White gives 1 and black 0.
        /// </summary>
        public float GetBrightnessAt(int x, int y)
        {
            int i = y * _stride + x * BytesPerPixel;
            return (0.114f * _pixels[i] + 0.587f * _pixels[i + 1] + 0.299f * _pixels[i + 2]) / 255f;
        }

        /// <summary>
        /// Copies the pixels into a Bgr24 bitmap of the frame's size.
        /// </summary>
        public void WriteBitmap(WriteableBitmap bitmap)
        {
            bitmap.WritePixels(new Int32Rect(0, 0, PixelWidth, PixelHeight), _pixels, _stride, 0);
        }

        /// <summary>
        /// Decodes the encoded image of <paramref name="size"/> bytes at <paramref name="data"/>.
        /// The caller keeps the unmanaged buffer and frees it.
        /// </summary>
        public static Pixelmap GetFromLiveViewData(IntPtr data, int size, bool isZoomed)
        {
            var encoded = new byte[size];
            Marshal.Copy(data, encoded, 0, size);

            using (var stream = new MemoryStream(encoded))
            using (var image = new Bitmap(stream))
            {
                var locked = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    var pixels = new byte[locked.Stride * image.Height];
                    Marshal.Copy(locked.Scan0, pixels, 0, pixels.Length);
                    return new Pixelmap(pixels, image.Width, image.Height, locked.Stride, isZoomed);
                }
                finally
                {
                    image.UnlockBits(locked);
                }
            }
        }
    }
}
