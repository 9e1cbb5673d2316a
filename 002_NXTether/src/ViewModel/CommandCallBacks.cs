/*
 * Declares the callback delegate signatures and a struct that bundles them for native code, plus a
 * display resolution enum and an image mouse handler delegate.
 */
using NXTether.Model;
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace NXTether.ViewModel
{
    public delegate eNkMAIDUIRequestResult MAIDUIRequestProcDelegate(IntPtr refProc, NkMAIDUIRequestInfo pUIRequest);
    public delegate void MAIDEventProcDelegate(IntPtr refProc, uint ulEvent, ulong data);
    public delegate void MAIDProgresProcDelegate(eNkMAIDCommand ulCommand, ulong ulParam, ulong refComplete, ulong ulDone, ulong ulTotal);
    public delegate eNkMAIDResult MAIDDataProcDelegate(ulong refClient, IntPtr pDataInfo, IntPtr data);
    public delegate void MAIDLiveViewDataProcDelegate(IntPtr refProc, IntPtr pstLiveViewData);

    /// <summary>
    /// Fields use 2-byte packing and each delegate marshals as a function pointer. The delegate
    /// instances must stay referenced while native code may call them, since the pointer does not
    /// keep them alive.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct NkMAIDCSCallback
    {
        public MAIDUIRequestProcDelegate _ui;
        public MAIDEventProcDelegate _event;
        public MAIDProgresProcDelegate _progress;
        public MAIDDataProcDelegate _data;
        public MAIDLiveViewDataProcDelegate _liveview;
        public IntPtr dummy;
    }
}

namespace NXTether.ViewModel.Commands
{
    public enum DisplayMode : uint
    {
        QVGA = 0,
        VGA = 1,
        XGA = 2,
    }

    public delegate void ImageMouseActionHandler(Image image);
}
