using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;
using NXTether.Model;
using NXTether.ViewModel.Commands;
using Xunit;

namespace NXTether.Tests
{
    /// <summary>
    /// The live-view header of the service-layer stand-in, in the coordinates that the touch and
    /// zoom navigation write and CameraDataManager reads.
    /// </summary>
    [Collection("ControlServiceLayer")]
    public class LiveViewHeaderTests
    {
        [Fact]
        public void AFBeforeATouchFocusesTheCentreAndATouchedAFPointKeepsItsPlaceWhenTheLiveViewSizeChanges()
        {
            var manager = StandIn.Connected();
            var headers = new BlockingCollection<NKMAIDLiveViewHeader>();
            manager.LiveViewDataReceived += (r, data) =>
            {
                var frame = (NkMAIDLiveViewData)Marshal.PtrToStructure(data, typeof(NkMAIDLiveViewData));
                headers.Add(frame.stLiveViewHeader);
                manager.MAIDDeAllocateMemory(frame.pImageData);
                manager.MAIDDeAllocateMemory(data);
            };
            manager.SetCapability("LiveViewImageSize", (uint)DisplayMode.VGA);
            manager.StartLiveView();
            try
            {
                Assert.True(headers.TryTake(out var header, 5000));
                // AF as AutoFocusCommand starts it, before any point is touched: the frame that
                // shows the AF point at the centre reports it focused (CameraDataManager's Focused).
                manager.SetCapability("ContrastAF", (uint)eNkMAIDContrastAF.kNkMAIDContrastAF_Start, 0);
                Thread.Sleep(300);
                while (headers.TryTake(out header)) { }
                Assert.True(headers.TryTake(out header, 5000));
                Assert.Equal(header.m_DispAreaW.uiSize / 2, header.m_AFCenterW.uiSize);
                Assert.Equal(2, header.m_cFocused);

                // Three quarters across and a quarter down the display area, as TouchNavigation
                // turns a click into camera coordinates; then the window grows past
                // UpdateResolution's threshold.
                manager.SetCapability("ContrastAFArea", header.m_DispAreaW.uiSize * 3 / 4, header.m_DispAreaH.uiSize / 4);
                manager.SetCapability("LiveViewImageSize", (uint)DisplayMode.XGA);
                Thread.Sleep(300);
                while (headers.TryTake(out header)) { }
                Assert.True(headers.TryTake(out header, 5000));

                Assert.Equal(0.75, (double)header.m_AFCenterW.uiSize / header.m_DispAreaW.uiSize, 2);
                Assert.Equal(0.25, (double)header.m_AFCenterH.uiSize / header.m_DispAreaH.uiSize, 2);
            }
            finally
            {
                manager.StopLiveView();
            }
        }
    }
}
