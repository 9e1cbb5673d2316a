/*
 * Holds the state for the live view overlays and builds their geometry: a composition grid,
 * overexposure highlights and the brightness threshold that marks them. The constructor ties it to
 * two sources. When the LvViewModel reports a connection, the threshold is read again from the
 * camera, and when the CameraDataManager's virtual size changes, Width, Height and GridShape are
 * announced again. GridShape is rebuilt on every read, so each grid setter also raises GridShape.
 * UpdateHighlights takes a frame and scans it in pixel coordinates through GetHighlights, then
 * scales the runs to the virtual size and publishes them as Highlights.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Media;
using NXTether.CustomClass;

namespace NXTether.ViewModel
{
    public sealed class LiveImageProps : INotifyPropertyChanged, IGridSettings
    {
        public LiveImageProps(LvViewModel lvViewModel)
        {
            // The default threshold applies until a camera connects and UpdateThresholdBrightness
            // can read the camera's own value.
            ThresholdBrightness = DefaultThresholdBrightness;
            LvViewModel = lvViewModel ?? throw new ArgumentNullException(nameof(lvViewModel));
            LvViewModel.PropertyChanged += (s, e) =>
            {
                // Reacts only when IsConnected changes to true, so the threshold is read once per
                // connection and not on disconnect.
                if (e.PropertyName == nameof(LvViewModel.IsConnected) && LvViewModel.IsConnected)
                    UpdateThresholdBrightness();
            };

            _cameraDataManager = lvViewModel.CameraDataManager ?? throw new ArgumentNullException(nameof(LvViewModel.CameraDataManager));
            // Width and Height only read through to the manager, so their bindings, and the grid
            // that depends on both, never see a size change unless it is forwarded here.
            _cameraDataManager.PropertyChanged += (s, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(LvViewModel.CameraDataManager.VirtualWidth):
                        OnPropertyChanged(nameof(Width));
                        OnPropertyChanged(nameof(GridShape));
                        break;
                    case nameof(LvViewModel.CameraDataManager.VirtualHeight):
                        OnPropertyChanged(nameof(Height));
                        OnPropertyChanged(nameof(GridShape));
                        break;
                }
            };
        }

        public LvViewModel LvViewModel { get; }

        public float ThresholdBrightness { get; private set; }
        /// <summary>
        /// Sets roughly how many diagonal scan lines GetHighlights spreads over a frame, before
        /// integer rounding of the step between them.
        /// </summary>
        public const int HighlightLinesCount = 200;
        public const float DefaultThresholdBrightness = 0.9725490f;
        private readonly CameraDataManager _cameraDataManager;

        /// <summary>
        /// Overlay coordinates use the manager's virtual size, not the frame's pixel size.
        /// </summary>
        private double Width => _cameraDataManager.VirtualWidth;
        private double Height => _cameraDataManager.VirtualHeight;
        private Geometry _highlights;
        private bool _showGuidelines;
        private int _gridHorizontalLines = 3;
        private int _gridVerticalLines = 3;
        private Color _gridDrawColor = Color.FromRgb(0xc8, 0xc8, 0xc8);
        private double _gridDrawThickness = 1;
        private bool _showGrid = true;
        private bool _showDiagonals = true;
        private bool _showHighlights = true;
        private bool _showPositiveSlopeHighlights = true;

        public bool ShowDiagonals
        {
            get => _showDiagonals;
            set
            {
                if (value == _showDiagonals) return;
                _showDiagonals = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(GridShape));
            }
        }

        public bool ShowGrid
        {
            get => _showGrid;
            set
            {
                if (value == _showGrid) return;
                _showGrid = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(GridShape));
            }
        }

        public bool ShowGuidelines
        {
            get => _showGuidelines;
            set
            {
                if (value == _showGuidelines) return;
                _showGuidelines = value;
                OnPropertyChanged();
            }
        }

        public int GridHorizontalLines
        {
            get => _gridHorizontalLines;
            set
            {
                if (value == _gridHorizontalLines) return;
                _gridHorizontalLines = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(GridShape));
            }
        }

        public int GridVerticalLines
        {
            get => _gridVerticalLines;
            set
            {
                if (value == _gridVerticalLines) return;
                _gridVerticalLines = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(GridShape));
            }
        }

        public Color GridDrawColor
        {
            get => _gridDrawColor;
            set
            {
                if (value == _gridDrawColor) return;
                _gridDrawColor = value;
                OnPropertyChanged();
            }
        }

        public double GridDrawThickness
        {
            get => _gridDrawThickness;
            set
            {
                if (value == _gridDrawThickness) return;
                _gridDrawThickness = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Divides the virtual area into one more equal part than the number of lines: with Width
        /// 600 and three vertical lines the part is 150, so lines fall at x 150, 300 and 450.
        /// Vertical positions keep two decimals while horizontal ones round to whole units.
        /// Diagonals join opposite corners. Null when ShowGrid is off.
        /// </summary>
        public Geometry GridShape
        {
            get
            {
                if (!ShowGrid)
                    return null;
                var gridPath = new StringBuilder();

                var verticalPart = Width / (GridVerticalLines + 1);
                var horizontalPart = Height / (GridHorizontalLines + 1);

                double width = Math.Round(Width, 2);
                double height = Math.Round(Height, 2);

                for (var i = 0; i < GridVerticalLines; i++)
                {
                    var x = Math.Round((i + 1) * verticalPart, 2);
                    gridPath.Append(FormattableString.Invariant($"M {x} 0 L {x} {height} "));
                }

                for (var i = 0; i < GridHorizontalLines; i++)
                {
                    var y = Math.Round((i + 1) * horizontalPart);
                    gridPath.Append(FormattableString.Invariant($"M 0 {y} L {width} {y} "));
                }

                if (ShowDiagonals)
                {
                    gridPath.Append(FormattableString.Invariant($"M 0 0 L {width} {height} "));
                    gridPath.Append(FormattableString.Invariant($"M 0 {height} L {width} 0"));
                }
                return Geometry.Parse(gridPath.ToString());
            }
        }

        /// <summary>
        /// True scans lines that climb to the right, with y falling as x grows; false scans lines
        /// that descend to the right. Setting it raises no Highlights change, so the switch shows
        /// on the next UpdateHighlights.
        /// </summary>
        public bool ShowPositiveSlopeHighlights
        {
            get => _showPositiveSlopeHighlights;
            set
            {
                if (value == _showPositiveSlopeHighlights) return;
                _showPositiveSlopeHighlights = value;
                OnPropertyChanged();
            }
        }

        public bool ShowHighlights
        {
            get => _showHighlights;
            set
            {
                if (value == _showHighlights) return;
                _showHighlights = value;
                OnPropertyChanged();
            }
        }

        public Geometry Highlights
        {
            get => _highlights;
            set
            {
                if (Equals(value, _highlights)) return;
                _highlights = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Hidden highlights are cleared without scanning; otherwise each run from GetHighlights
        /// becomes a separate move and line pair in the Highlights path.
        /// </summary>
        public void UpdateHighlights(Pixelmap pixelmap)
        {
            if (!ShowHighlights)
            {
                Highlights = null;
                return;
            }
            var action = new StringBuilder();
            GetHighlights(pixelmap);

            var elements = GetHighlights(pixelmap);
            // Runs follow a 45 degree line, so their x span equals their y span; the filter
            // compares x only and drops runs spanning fewer than MinHighlightLength pixels.
            foreach (var element in elements)
            {
                // remove nearly 'square' highlights
                if (Math.Abs(element[0] - element[2]) < MinHighlightLength) continue;

                // scale highlight data to view
                double actualX0 = _cameraDataManager.VirtualWidth * element[0] / pixelmap.PixelWidth;
                // Runs are in frame pixels, and multiplying by the virtual size over the pixel
                // size maps them onto the overlay, e.g. x 100 in a 640-wide frame with
                // VirtualWidth 1280 becomes 200.
                double actualY0 = _cameraDataManager.VirtualHeight * element[1] / pixelmap.PixelHeight;
                double actualX1 = _cameraDataManager.VirtualWidth * element[2] / pixelmap.PixelWidth;
                double actualY1 = _cameraDataManager.VirtualHeight * element[3] / pixelmap.PixelHeight;
                var twoPointsAsstring = string.Format(CultureInfo.InvariantCulture, "M {0:#.00} {1:#.00} L {2:#.00} {3:#.00}", actualX0, actualY0, actualX1, actualY1);
                action.Append(twoPointsAsstring);
            }

            Highlights = Geometry.Parse(action.ToString());
        }

        public const int MinHighlightLength = 4;
        /// <summary>
        /// Returns each overexposed run as {x0, y0, x1, y1}, the first and last pixel at or above
        /// ThresholdBrightness along one 45 degree scan line. Lines are spaced period pixels apart
        /// along the x axis. They start left of the frame so that lines entering through the left
        /// edge are covered.
        /// </summary>
        private List<int[]> GetHighlights(Pixelmap pixelmap)
        {
            var highlights = new List<int[]>();

            // step between scan lines
            int period = (pixelmap.PixelWidth + pixelmap.PixelHeight) / HighlightLinesCount;

            // start var value as negative value, to involve highlights in left-bottom corner
            int currentRoundstandardX = -pixelmap.PixelHeight;
            // Example: a 640 by 480 frame gives period (640 + 480) / 200 = 5, so the start x runs
            // -480, -475 and so on up to 635, which makes 224 lines.
            while (currentRoundstandardX < pixelmap.PixelWidth)
            {
                // start on the bottom line, or on the top line if slope is negative
                int x = currentRoundstandardX;
                int y = ShowPositiveSlopeHighlights ? pixelmap.PixelHeight - 1 : 0;
                // A negative start slides the point along the line onto the left edge. For a
                // positive slope with height 480, start -100 becomes x 0, y 379; for a negative
                // slope it becomes x 0, y 100.
                if (x < 0)
                {
                    // move start point onto the left line, if it is out of range
                    y += ShowPositiveSlopeHighlights ? x : -x;
                    x = 0;
                }

                // flag marks an open run. A fresh array is made after each stored run, because the
                // list keeps a reference to the one already added.
                int[] element = new int[4];
                bool flag = false;
                while (x >= 0 && x < pixelmap.PixelWidth && y >= 0 && y < pixelmap.PixelHeight)
                {
                    bool isMore = ThresholdBrightness <= pixelmap.GetBrightnessAt(x, y);

                    if (!flag && isMore)
                    {
                        element[0] = x;
                        element[1] = y;
                        flag = true;
                    }
                    else if (flag && !isMore)
                    {
                        // The run ends at the previous pixel on the line: one step back in x, and
                        // y plus one for a positive slope or minus one otherwise.
                        element[2] = x - 1;
                        element[3] = y - (ShowPositiveSlopeHighlights ? -1 : 1);
                        highlights.Add(element);
                        element = new int[4];
                        flag = false;

                    }
                    else if (flag)
                    {
                        if (isMore)
                        {
                            // A run still open on the last pixel of the line is closed there, so
                            // runs touching the border are kept. That pixel lies on the top or
                            // right edge for a positive slope and on the bottom or right edge
                            // otherwise.
                            if (ShowPositiveSlopeHighlights && (y == 0 || x == pixelmap.PixelWidth - 1) || !ShowPositiveSlopeHighlights && (y == pixelmap.PixelHeight - 1 || x == pixelmap.PixelWidth - 1))
                            {
                                element[2] = x;
                                element[3] = y;
                                highlights.Add(element);
                            }
                        }
                    }
                    x += 1;
                    y += ShowPositiveSlopeHighlights ? -1 : 1;
                }
                currentRoundstandardX += period;
            }

            return highlights;
        }

        /// <summary>
        /// A zero return from GetCapability is taken as success, and the entry at index is then
        /// parsed as an integer. Only values 0 to 254 are used, divided by 255, so "204" gives 0.8.
        /// Any failure or out-of-range value falls back to the default.
        /// </summary>
        public void UpdateThresholdBrightness()
        {
            int index;
            string[] brightnessValues;
            if (LvViewModel.BellerioManager.GetCapability(out index, out brightnessValues, @"HighlightBrightness") == 0)
            {
                if (brightnessValues != null && brightnessValues.Length > index && int.TryParse(brightnessValues[index], out int rv) && rv >= 0 && rv < 255)
                    ThresholdBrightness = rv / 255f;
                else
                    ThresholdBrightness = DefaultThresholdBrightness;
            }
            else
            {
                ThresholdBrightness = DefaultThresholdBrightness;
            }
        }

        /// <summary>
        /// Copies the saved values through the setters, so each change raises its own notifications
        /// and grid changes refresh GridShape. ShowGrid and the highlight options keep their
        /// current values.
        /// </summary>
        public void LoadSettings(IGridSettings settings)
        {
            GridDrawColor = settings.GridDrawColor;
            GridDrawThickness = settings.GridDrawThickness;
            GridHorizontalLines = settings.GridHorizontalLines;
            GridVerticalLines = settings.GridVerticalLines;
            ShowDiagonals = settings.ShowDiagonals;
            ShowGuidelines = settings.ShowGuidelines;
        }
    }
}
