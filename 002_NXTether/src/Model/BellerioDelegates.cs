/*
 * Delegate types for the native layer's calls. They cover initialising with a callback block plus
 * memory allocate and free routines, connecting a device by id, and loading and fetching localised
 * strings.
 */
using System;
using NXTether.ViewModel;

namespace NXTether.Model
{
    internal delegate eNkMAIDResult MAIDInitializeSDKProcDelegate(ref NkMAIDCSCallback callbacks, MAIDMemoryAllocateProcDelegate allocate, MAIDMemoryDeAllocateProcDelegate deallocate);
    internal delegate eNkMAIDResult MAIDConnectDeviceProcDelegate(uint deviceId);
    internal delegate IntPtr MAIDMemoryAllocateProcDelegate(int memorySize);
    internal delegate void MAIDMemoryDeAllocateProcDelegate(IntPtr memoryPtr);
    internal delegate int RC3LoadStringsProcDelegate(string language);
    internal delegate IntPtr RC3GetLocalizedStringProcDelegate(IDS_ENUM id);
}
