using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NXTether.CustomClass;
using NXTether.Model;
using static System.Windows.Application;
using Color = System.Windows.Media.Color;
using Image = System.Windows.Controls.Image;

namespace NXTether.ViewModel
{
   /// <summary>camera preview zoom view and capability management</summary>
   public sealed class ZoomNavigation : NavigationBase, INotifyPropertyChanged
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="ZoomNavigation"/> class.
      /// </summary>
      /// <param name="lvViewModel">The lv view model.</param>
      public ZoomNavigation(LvViewModel lvViewModel) : base(lvViewModel) { }

      /// <summary>
      /// Gets or sets the on which the displayed image was last updated with date and time.
      /// </summary>
      private DateTime ImageUpdatedOn { get; set; } = DateTime.Now.Subtract(TimeSpan.FromSeconds(3));

      /// <summary>
      /// Gets or sets the update requirement for the drawing region.
      /// </summary>
      public bool UpdateRequired { get; private set; } = true;

      /// <summary>Gets the minimum movement for zoom view.</summary>
      protected override double MinimumMovement => 10;

      /// <summary>navigation enable or disable state.</summary>
      public override bool IsNavigationEnabled => LvViewModel.ZoomCommand.CurrentIndex != 0;

      /// <summary> maximum preview view region.</summary>
      public Rect DrawingRegion => new Rect(0, 0, DrawWidth, DrawHeight);

      /// <summary>range limit of width drawn in the zoom view</summary>
      public double DrawWidth => 280;

      /// <summary>range limit of height drawn in the zoom view</summary>
      public double DrawHeight
      {
         get { return _drawHeight; }
         private set
         {
            if (value == _drawHeight)
               return;

            _drawHeight = value;
            OnPropertyChanged(nameof(DrawHeight));
            OnPropertyChanged(nameof(DrawingRegion));
         }
      }

      /// <summary>zoom view display area.</summary>
      public Rect DisplayArea
      {
         get { return _displayArea; }
         set
         {
            if (value == _displayArea)
               return;

            _displayArea = value;
            OnPropertyChanged(nameof(DisplayArea));
         }
      }

      /// <summary>zoom view focus area.</summary>
      public Rect FocusArea
      {
         get { return _focusArea; }
         set
         {
            if (value == _focusArea)
               return;

            _focusArea = value;
            OnPropertyChanged(nameof(FocusArea));
         }
      }

      /// <summary>zoom view focus rectangle and color item list.</summary>
      public ObservableCollection<LvViewModel.RectItem> ZoomNavRectItems
      {
         get { return _zoomNavRectItems; }
         set
         {
            if (value == _zoomNavRectItems)
               return;

            _zoomNavRectItems = value;
            OnPropertyChanged(nameof(ZoomNavRectItems));
         }
      }

      /// <summary>zoom view index from the selected item on the focus frame.</summary>
      public bool IsNavFrameDrawByIndex
      {
         get { return _isNavFrameDrawByIndex; }
         set
         {
            if (value == _isNavFrameDrawByIndex)
               return;

            _isNavFrameDrawByIndex = value;
            OnPropertyChanged(nameof(IsNavFrameDrawByIndex));
         }
      }

      /// <summary>zoom view showing or hiding setting.</summary>
      public bool ShowZoomNavigation
      {
         get { return _showZoomNavigation; }
         set
         {
            if (value == _showZoomNavigation)
               return;

            _showZoomNavigation = value;
            OnPropertyChanged(nameof(ShowZoomNavigation));
         }
      }

      /// <summary>zoom view image source image.</summary>
      public WriteableBitmap PreviewImageSource
      {
         get => _previewImageSource;
         set
         {
            if (value == _previewImageSource)
               return;
            _previewImageSource = value;
            OnPropertyChanged(nameof(PreviewImageSource));
         }
      }

      /// <summary>
      /// zoom view preview image, display area, focus area set and drawing frame rectangle and color information create
      /// </summary>
      /// <param name="header">The live view image size metadata.</param>
      public void UpdateZoomNavigationData(NKMAIDLiveViewHeader header)
      {
         double scale;
         if (LvViewModel.ZoomCommand.CurrentIndex == 0)
         {
            var now = DateTime.Now;
            var span = now - ImageUpdatedOn;
            if (span > TimeSpan.FromSeconds(3))
            {
               ImageUpdatedOn = now;
               UpdateRequired = true;
            }
            else if (span < TimeSpan.FromSeconds(0))
            {
               ImageUpdatedOn = DateTime.Now.AddSeconds(-4);
               UpdateRequired = true;
            }
         }

         scale = DrawWidth / Convert.ToDouble(header.m_TotalW.uiSize);
         DrawHeight = scale * Convert.ToDouble(header.m_TotalH.uiSize);

         _upscale = 1.0 / scale;
         DisplayArea = GetRectangle(
            header.m_DispCenterW.uiSize, header.m_DispCenterH.uiSize,
            header.m_DispAreaW.uiSize, header.m_DispAreaH.uiSize, scale);

         FocusArea = GetRectangle(header.m_AFCenterW.uiSize, header.m_AFCenterH.uiSize,
            header.m_AFFrameSizeW.uiSize, header.m_AFFrameSizeH.uiSize, scale);

         if (header.m_cFaceRecognition == 1 && !LvViewModel.VMBellerioManager.IsFocusAreaModeWide && header.m_cFaceRecogIdx >= 0 && header.m_cFaceRecogIdx < header.m_cFaceRecogNum)
         {
            IsNavFrameDrawByIndex = true;
         }
         else
         {
            IsNavFrameDrawByIndex = false;
         }
         GetZoomFocusArea(header, scale);
         // IsNavigationEnabled follows ZoomCommand's zoom index, which changes without telling
         // this object, so each header announces it; the preview takes mouse input once zoomed in.
         OnPropertyChanged(nameof(IsNavigationEnabled));
         if (LvViewModel.ZoomCommand.CurrentIndex != 0)
         {
            FocusArea = Rect.Empty;
            Current.Dispatcher.BeginInvoke(
               new Action(() =>
               {
                  ZoomNavRectItems.Clear();
               }));
         }
      }

      private async void GetZoomFocusArea(NKMAIDLiveViewHeader header, double scale)
      {
         if (ZoomNavRectItems == null)
         {
            ZoomNavRectItems = new ObservableCollection<LvViewModel.RectItem>();
         }
         // While zoomed in, UpdateZoomNavigationData clears the rectangles and none is drawn.
         if (LvViewModel.ZoomCommand.CurrentIndex != 0)
         {
            return;
         }
         if (ZoomNavRectItems.Count > header.m_cFaceRecogNum || IsNavFrameDrawByIndex)
         {
            await Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                   ZoomNavRectItems.Clear();
                }));
         }
         if (IsNavFrameDrawByIndex)
         {
            var count = header.m_cFaceRecogIdx;

            var point = GetRectangle(
                header.m_FaceRecogAF_CenterX[count].uiSize, header.m_FaceRecogAF_CenterY[count].uiSize,
                header.m_FaceRecogAF_FrameW[count].uiSize, header.m_FaceRecogAF_FrameH[count].uiSize, scale);

            LvViewModel.RectItem rect = new LvViewModel.RectItem();
            rect.X = point.X;
            rect.Y = point.Y;
            rect.Width = point.Width;
            rect.Height = point.Height;

            if (header.m_cAFDriveStatus == 1)
            {
               rect.Color = Colors.Red;
            }
            else
            {
               rect.Color = LvViewModel.CameraDataManager.GetFocusRectColor(header.m_cFocused, header.m_cFaceRecogIdx, count);
            }

            if (ZoomNavRectItems.Count < (count + 1))
            {
               await Current.Dispatcher.BeginInvoke(
                   new Action(() =>
                   {
                      if (ZoomNavRectItems.Count == 0)
                      {
                         ZoomNavRectItems.Add(rect);
                      }
                      else
                      {
                         ZoomNavRectItems[0] = rect;
                      }
                   }));
            }
            else if (ZoomNavRectItems[0].X != rect.X || ZoomNavRectItems[0].Y != rect.Y ||
                     ZoomNavRectItems[0].Width != rect.Width || ZoomNavRectItems[0].Height != rect.Height ||
                     ZoomNavRectItems[0].Color != rect.Color)
            {
               await Current.Dispatcher.BeginInvoke(
                 new Action(() =>
                 {
                    if (ZoomNavRectItems.Count > 0)
                    {
                       ZoomNavRectItems[0] = rect;
                    }
                 }));
            }
         }
         else
         {
            for (var count = 0; count < header.m_cFaceRecogNum; ++count)
            {
               var point = GetRectangle(
                    header.m_FaceRecogAF_CenterX[count].uiSize, header.m_FaceRecogAF_CenterY[count].uiSize,
                    header.m_FaceRecogAF_FrameW[count].uiSize, header.m_FaceRecogAF_FrameH[count].uiSize, scale);

               LvViewModel.RectItem rect = new LvViewModel.RectItem();
               rect.X = point.X;
               rect.Y = point.Y;
               rect.Width = point.Width;
               rect.Height = point.Height;

               if (header.m_cAFDriveStatus == 1)
               {
                  rect.Color = Colors.Red;
               }
               else
               {
                  rect.Color = LvViewModel.CameraDataManager.GetFocusRectColor(header.m_cFocused, header.m_cFaceRecogIdx, count);
               }
               if (ZoomNavRectItems.Count < (count + 1))
               {
                  await Current.Dispatcher.BeginInvoke(
                      new Action(() =>
                      {
                         if (ZoomNavRectItems.Count == count)
                         {
                            ZoomNavRectItems.Add(rect);
                         }
                         else if (ZoomNavRectItems.Count > count)
                         {
                            ZoomNavRectItems[count] = rect;
                         }
                      }));
               }
               else if (ZoomNavRectItems[count].X != rect.X || ZoomNavRectItems[count].Y != rect.Y ||
                        ZoomNavRectItems[count].Width != rect.Width || ZoomNavRectItems[count].Height != rect.Height ||
                        ZoomNavRectItems[count].Color != rect.Color)
               {
                  await Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                       if (ZoomNavRectItems.Count > count)
                       {
                          ZoomNavRectItems[count] = rect;
                       }
                    }));
               }
            }
         }
      }

      private Color GetZoomFocusAreaColor(sbyte FaceRecognition, sbyte FocusType, sbyte FaceRecogId, int rectIndex)
      {
         Color drawColor = Colors.Transparent;
         switch(FocusType)
         {
            case 0:
               switch(FaceRecognition)
               {
                  case 1:
                     if (LvViewModel.VMBellerioManager.IsFocusAreaModeWide)
                     {
                        drawColor = FaceRecogId == 0 ? Color.FromRgb(255, 0, 0) :
                                            (rectIndex == 0 ? Color.FromRgb(255, 0, 0) : Color.FromRgb(255, 255, 0));
                     }
                     else
                     {
                        drawColor = Color.FromRgb(255, 255, 0);
                     }
                     
                     break;
                  case 2:
                     if (FaceRecogId == 0)
                     {
                        drawColor = Color.FromRgb(255, 0, 0);
                     }
                     else if (LvViewModel.VMBellerioManager.IsFocusAreaModeWide)
                     {
                        drawColor = rectIndex == 0 ? Color.FromRgb(255, 0, 0) : Color.FromRgb(255, 255, 0);
                     }
                     else
                     {
                        drawColor = Color.FromRgb(216, 216, 216);
                     }
                     break;
                  case 0:
                  default:
                     drawColor = Color.FromRgb(255, 0, 0);
                     break;
               }
               break;
            case 1:
               drawColor = Color.FromRgb(255, 0, 0);
               break;

            case 2:
               if ((FaceRecognition == 1 ||
                    FaceRecognition == 2) &&
                    LvViewModel.VMBellerioManager.IsFocusAreaModeWide &&
                    rectIndex == 0)
               {
                  drawColor = Color.FromRgb(255, 0, 0);
               }
               else
                  drawColor = Color.FromRgb(0, 255, 0);
               break;

            default:
               drawColor = Colors.Transparent;
               break;
         }
         return drawColor;
      }

      /// <summary>
      /// Asynchronously sets zoom view image and redraws the preview image
      /// from the data of the captured image.
      /// </summary>
      /// <param name="pixelmap">The captured image raw data class</param>
      public async Task SetPreviewImageAsync(Pixelmap pixelmap)
      {
         if (pixelmap.IsZoomed == false)
         {
            await Current.Dispatcher.Invoke<Task>(() =>
             {
                return Task.Factory.StartNew(() =>
                {
                   if (PreviewImageSource == null || PreviewImageSource.Width != pixelmap.PixelWidth ||
                          PreviewImageSource.Height != pixelmap?.PixelHeight)
                   {
                      PreviewImageSource = new WriteableBitmap(pixelmap.PixelWidth, pixelmap.PixelHeight, 96, 96, PixelFormats.Bgr24, null);
                   }

                   pixelmap.WriteBitmap(PreviewImageSource);

                   UpdateRequired = false;
                }, CancellationToken.None, TaskCreationOptions.RunContinuationsAsynchronously,
                   TaskScheduler.FromCurrentSynchronizationContext());
             });
         }
      }

      /// <summary>
      /// Called when mouse-button-down is raised.
      /// </summary>
      /// <param name="image">
      /// An instance of <see cref="Image"/> associated with mouse event arguments.
      /// </param>
      /// <param name="position">
      /// The position in device-independent pixels relative to the origin of <paramref name="image"/>.
      /// </param>
      protected override void OnMouseDown(Image image, Point position)
      {
         _isDragging = DisplayArea.Contains(position);
         SetDisplayPosition(position);
      }

      /// <summary>
      /// Called when mouse-button-up is raised.
      /// </summary>
      /// <param name="image">
      /// An instance of <see cref="Image"/> associated with mouse event arguments.
      /// </param>
      /// <param name="position">
      /// The position in device-independent pixels relative to the origin of <paramref name="image"/>.
      /// </param>
      protected override void OnMouseUp(Image image, Point position)
      {
         SetDisplayPosition(position);
      }

      /// <summary>
      /// Called when the mouse is move over an image.
      /// </summary>
      /// <param name="image">
      /// An instance of <see cref="Image"/> associated with mouse event arguments.
      /// </param>
      /// <param name="position">
      /// The position in device-independent pixels relative to the origin of <paramref name="image"/>.
      /// </param>
      protected override void OnMouseMove(Image image, Point position)
      {
         SetDisplayPosition(position);
      }

      /// <summary>
      /// Called when the mouse leaves the image.
      /// </summary>
      protected override void OnMouseLeave()
      {
         if (_isDragging)
            _isDragging = false;
      }

      /// <summary>
      /// Sets the active view area of the live view focus area.
      /// </summary>
      /// <param name="point">The point in device-independent pixels relative to the origin of a <see cref="Image" />.</param>
      private void SetDisplayPosition(Point point)
      {
         try
         {
            var x = Convert.ToUInt32(point.X * _upscale);
            var y = Convert.ToUInt32(point.Y * _upscale);

            LvViewModel.BellerioManager.SetCapability("ContrastAFArea", x, (double)y);
         }
         catch(Exception)
         { }
      }

      /// <summary>
      /// Converts the specified point to a position in live view image.
      /// </summary>
      /// <param name="centerX">X-coordinate in device-independent pixels for the given point to convert.</param>
      /// <param name="centerY">Y-coordinate in device-independent pixels for the given point to convert.</param>
      /// <param name="width">Width, in device-independent pixels for the given point to convert.</param>
      /// <param name="height">Height, in device-independent pixels for the given point to convert.</param>
      /// <param name="scale"> area frame calculation rate</param>
      /// <returns>
      /// A <see cref="Rect"/> representing the specified area scaled by <paramref name="scale"/>.
      /// </returns>
      public static Rect GetRectangle(double centerX, double centerY, double width, double height, double scale)
      {
         var x = (centerX - (width / 2)) * scale;
         var y = (centerY - (height / 2)) * scale;
         return new Rect(x, y, (width * scale), (height * scale));
      }

      /// <summary>
      /// Request to load zoom view the preview with the next received captured image.
      /// </summary> 
      public void UpdateNextFrame()
      {
         ImageUpdatedOn = DateTime.Now.AddSeconds(-4);
      }

      private bool _isDragging;
      private Rect _displayArea;
      private Rect _focusArea;
      private WriteableBitmap _previewImageSource;
      private double _drawHeight;
      private double _upscale;
      private ObservableCollection<LvViewModel.RectItem> _zoomNavRectItems;
      private bool _isNavFrameDrawByIndex;
      private bool _showZoomNavigation = true;
   }
}
