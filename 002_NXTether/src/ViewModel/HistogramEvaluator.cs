/*
 * Turns a live view frame into a brightness histogram drawn as a WPF path. UpdateHistogram counts
 * pixels into 256 brightness bins through GetHistogramBars. It scales each count against a cutoff
 * derived from the frame's pixel count. It then publishes one vertical stroke per bin as
 * BrightnessHistogram, sized by DrawWidth and DrawHeight. Property setters raise change
 * notifications so bound views redraw.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using NXTether.CustomClass;

namespace NXTether.ViewModel
{
    public sealed class HistogramEvaluator : INotifyPropertyChanged
    {
        public HistogramEvaluator(LvViewModel lvViewModel)
        {
            LvViewModel = lvViewModel;
        }

        public LvViewModel LvViewModel { get; }

        private const int BarsCount = 256;
        /// <summary>
        /// Percentage of all pixels at which a bar reaches the full DrawHeight; bars holding more
        /// pixels are clipped to that height.
        /// </summary>
        private const float CutoffPercent = 2.745098f;
        private Geometry _brightnessHistogram;
        private double _drawWidth = 256;
        private double _drawHeight = 120;
        private bool _showHistogram = true;

        public bool ShowHistogram
        {
            get => _showHistogram;
            set
            {
                if (value == _showHistogram) return;
                _showHistogram = value;
                OnPropertyChanged();
            }
        }

        public Geometry BrightnessHistogram
        {
            get => _brightnessHistogram;
            set
            {
                if (Equals(value, _brightnessHistogram)) return;
                _brightnessHistogram = value;
                OnPropertyChanged();
            }
        }

        public double DrawWidth
        {
            get => _drawWidth;
            set
            {
                if (_drawWidth == value) return;
                _drawWidth = value;
                OnPropertyChanged();
                // BarWidth is computed from DrawWidth, so its binding must be told to re-read it
                // too.
                OnPropertyChanged(nameof(BarWidth));
            }
        }

        public double DrawHeight
        {
            get => _drawHeight;
            set
            {
                if (value == _drawHeight) return;
                _drawHeight = value;
                OnPropertyChanged();
            }
        }

        public double BarWidth => DrawWidth / BarsCount;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public int[] GetHistogramBars(Pixelmap pixelmap)
        {
            var outArray = new int[BarsCount];

            for (var x = 0; x < pixelmap.PixelWidth; x++)
            {
                for (var y = 0; y < pixelmap.PixelHeight; y++)
                {
                    var bri = pixelmap.GetBrightnessAt(x, y);
                    // Brightness is bucketed by flooring its product with 256, e.g. 0.5 goes to
                    // bin 128. A brightness of exactly 1.0 gives 256, which the next check clamps
                    // into the last bin, 255.
                    var index = Convert.ToInt32(Math.Floor(BarsCount * bri));
                    if (index >= BarsCount)
                        index = BarsCount - 1;
                    outArray[index]++;
                }
            }

            return outArray;
        }

        public void UpdateHistogram(Pixelmap pixelmap)
        {
            if (!ShowHistogram)
            {
                BrightnessHistogram = null;
                return;
            }

            var histogramBars = GetHistogramBars(pixelmap);

            // Example: a 640 by 480 frame has 307200 pixels, giving a cutoff of about 8433, so a
            // bin of 4216 pixels draws at half of DrawHeight.
            double cutoff = pixelmap.PixelWidth * pixelmap.PixelHeight * CutoffPercent / 100;
            var sb = new System.Text.StringBuilder();

            for (var i = 0; i < histogramBars.Length; ++i)
            {
                double x = (i + 0.5) * BarWidth;
                double h = Math.Min(cutoff, histogramBars[i]) * DrawHeight / cutoff;

                // Each bin becomes a separate move and line pair that runs from the bottom edge up
                // by h, centred in its slot at (i + 0.5) times BarWidth; with the default width of
                // 256, bin 0 sits at x 0.5.
                sb.Append(FormattableString.Invariant($"M {x:#.00} {DrawHeight:#.00} L {x:#.00} {DrawHeight - h:#.00}"));
            }

            BrightnessHistogram = Geometry.Parse(sb.ToString());
        }

    }
}
