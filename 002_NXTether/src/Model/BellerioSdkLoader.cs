/*
 * Declares the service layer's exports as platform-invoke methods and checks them all when an
 * instance is built. Two exports, initializing and connecting, are private and are reached through
 * delegate properties that BellerioManager keeps. BellerioManager calls every other export
 * directly as a static method. Initializing with the callback block comes first, on
 * BellerioManager's first device enumeration, before devices are listed, connected and controlled.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using NXTether.ViewModel;

namespace NXTether.Model
{
    /// <summary>
    /// Binds the exports of the camera's service layer, the module that BellerioBase finds beside
    /// the executable. The imports name the module by its file name, which resolves beside the
    /// executable both on Windows and under Mono.
    /// </summary>
    internal sealed class BellerioSdkLoader
    {
        #region Variable Declarations

        /// <summary>
        /// Every import in this class names this one file, so the module name lives in a single
        /// place.
        /// </summary>
        private const string Module = "ControlServiceLayer.dll";

        #endregion

        #region Constructor

        /// <summary>
        /// Binds every export of <paramref name="dllName"/> now, so that a missing module or export
        /// fails here rather than at the first call.
        /// </summary>
        internal BellerioSdkLoader(string dllName)
        {
            Marshal.PrelinkAll(typeof(BellerioSdkLoader));
            // These two imports are private, so callers outside the class reach them only through
            // these properties.
            InitializeSDK = MAIDInitializeSDK;
            ConnectDevice = MAIDConnectDevice;
        }

        #endregion

        #region Properties

        internal MAIDInitializeSDKProcDelegate InitializeSDK { get; }

        internal MAIDConnectDeviceProcDelegate ConnectDevice { get; }

        #endregion

        #region Exports

        /// <summary>
        /// The callback block is passed by reference and the allocation delegates by value.
        /// BellerioManager holds all of them in fields, which keeps the delegates from being
        /// collected while the layer still holds them.
        /// </summary>
        [DllImport(Module)]
        private static extern eNkMAIDResult MAIDInitializeSDK(ref NkMAIDCSCallback callbacks, MAIDMemoryAllocateProcDelegate allocate, MAIDMemoryDeAllocateProcDelegate deallocate);

        [DllImport(Module)]
        private static extern eNkMAIDResult MAIDConnectDevice(uint deviceId);

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDDisconnectDevice(uint deviceId);

        /// <summary>
        /// Returns the number of devices found. EnumDevices passes arrays of 16 entries and caps
        /// the returned count at 16 before it reads ids and types.
        /// </summary>
        [DllImport(Module)]
        internal static extern int MAIDEnumDevices([Out] uint[] ids, [Out] uint[] types, int capacity);

        [DllImport(Module, CharSet = CharSet.Ansi)]
        internal static extern eNkMAIDResult MAIDGetDeviceName(uint deviceId, StringBuilder name, int size);

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDCheckCapability(eNkMAIDCapability capability, eNkMAIDCapOperation operation);

        /// <summary>
        /// kind is the position of the entry's kind in CapabilityKinds. count is how many texts
        /// MAIDGetCapabilityValue can then read, at indexes 0 to count-1.
        /// </summary>
        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDGetCapability(eNkMAIDCapability capability, int kind, out int current, out int count);

        [DllImport(Module, CharSet = CharSet.Ansi)]
        internal static extern eNkMAIDResult MAIDGetCapabilityValue(eNkMAIDCapability capability, int index, StringBuilder text, int size);

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDSetCapability(eNkMAIDCapability capability, int kind, uint index, double value);

        [DllImport(Module, CharSet = CharSet.Ansi)]
        internal static extern eNkMAIDResult MAIDSetCapabilityText(eNkMAIDCapability capability, string text);

        /// <summary>
        /// The bool arguments are marshaled as 4-byte Win32 BOOL values.
        /// </summary>
        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDCapture(uint shootingType, [MarshalAs(UnmanagedType.Bool)] bool autoFocus, uint bulbSeconds, uint intervalSeconds, uint numberOfShots, [MarshalAs(UnmanagedType.Bool)] bool async);

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDCancelShooting();

        [DllImport(Module)]
        internal static extern eNkMAIDShootingStatus MAIDGetShootingStatus();

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDGetSpecialShootingInfo(uint shootingType, out uint number, out int step);

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDStartLiveView();

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDStopLiveView();

        [DllImport(Module)]
        internal static extern eNkMAIDLVStatus MAIDGetLiveViewStatus();

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDStartMovie();

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDStopMovie();

        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDSetAFTracking(int state, int x, int y);

        [DllImport(Module)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool MAIDIsFullFunctionSupported();

        /// <summary>
        /// controlSize carries the managed size of pCameraControlStruct, which
        /// SetCameraControlState computes before the call.
        /// </summary>
        [DllImport(Module)]
        internal static extern eNkMAIDResult MAIDSetCameraControlState(IntPtr control, int controlSize, IntPtr data, ulong size, out IntPtr result);

        [DllImport(Module)]
        internal static extern void MAIDFreeSDK();

        #endregion
    }
}
