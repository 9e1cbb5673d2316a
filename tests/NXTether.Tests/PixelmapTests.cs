/*
 * Checks Pixelmap against a 3×1 PNG built in memory. The encoded bytes are copied into unmanaged
 * memory and passed to GetFromLiveViewData with the zoom flag set. The test then compares the
 * decoded size, the flag and the brightness of each pixel with known values. The unmanaged block
 * is freed in finally even when an assertion fails.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using NXTether.CustomClass;
using Xunit;

namespace NXTether.Tests
{
    public class PixelmapTests
    {
        [Fact]
        public void BrightnessOfAKnownFrame()
        {
            byte[] encoded;
            using (var frame = new Bitmap(3, 1, PixelFormat.Format24bppRgb))
            using (var stream = new MemoryStream())
            {
                frame.SetPixel(0, 0, Color.FromArgb(255, 255, 255));
                frame.SetPixel(1, 0, Color.FromArgb(255, 0, 0));
                frame.SetPixel(2, 0, Color.FromArgb(0, 0, 255));
                // PNG is lossless, so the decoded pixels keep these exact colour values.
                frame.Save(stream, ImageFormat.Png);
                encoded = stream.ToArray();
            }
            IntPtr data = Marshal.AllocHGlobal(encoded.Length);
            try
            {
                Marshal.Copy(encoded, 0, data, encoded.Length);
                var pixelmap = Pixelmap.GetFromLiveViewData(data, encoded.Length, true);

                Assert.Equal(3, pixelmap.PixelWidth);
                Assert.Equal(1, pixelmap.PixelHeight);
                Assert.True(pixelmap.IsZoomed);
                Assert.Equal(1.0f, pixelmap.GetBrightnessAt(0, 0), 3);
                // White gives 1.0, and pure red and pure blue give 0.299 and 0.114, the Rec. 601
                // luma weights of those channels, so the three pixels check the weighting channel
                // by channel.
                Assert.Equal(0.299f, pixelmap.GetBrightnessAt(1, 0), 3);
                Assert.Equal(0.114f, pixelmap.GetBrightnessAt(2, 0), 3);
            }
            finally
            {
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
