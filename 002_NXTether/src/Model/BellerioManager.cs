using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using NXTether.ViewModel;

namespace NXTether.Model
{
    /// <summary>
    /// The camera as the program sees it: the attached devices and the connection, the capabilities
    /// by the names of BellerioBase's dictionaries, shooting, live view and movie recording, the
    /// localized texts and the usage counters. Every call goes to the service layer that BellerioBase
    /// loads; what the layer reports comes back through the callback block given to it here.
    /// </summary>
    public partial class BellerioManager : BellerioBase
    {
        #region Variable Declarations

        /// <summary>
        /// The kinds of the dictionaries' entries, in the order the service layer numbers them.
        /// </summary>
        private static readonly string[] CapabilityKinds = { "Enum", "Range", "Integer", "Bool", "Point", "String", "StringStep" };

        private static readonly Dictionary<uint, uint> GlogCounters = new Dictionary<uint, uint>();

        private readonly List<BellerioDevice> _devices = new List<BellerioDevice>();

        private bool _registered;

        #endregion

        #region Constructor

        public BellerioManager()
        {
            _context = SynchronizationContext.Current;
            _InitializeSDKProcDelegate = SDK.InitializeSDK;
            _ConnectDeviceProcDelegate = SDK.ConnectDevice;
            _memoryAllocProcDelegate = MAIDAllocateMemory;
            _memoryDeAllocateProcDelegate = MAIDDeAllocateMemory;
            _RC3LoadStringsProcDelegate = RC3Lang.LoadStrings;
            _RC3GetLocalizedStringProcDelegate = RC3Lang.GetLocalizedString;

            _callbacks = new NkMAIDCSCallback { _event = OnEvent, _data = OnData, _liveview = OnLiveView };
        }

        #endregion

        #region Properties

        /// <summary>
        /// The live-view selector values by the names the callers compare with.
        /// </summary>
        public static class ModeType
        {
            public const eNkMAIDLiveViewSelector Photo = eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Photo;
        }

        /// <summary>
        /// Photo or movie mode; in movie mode a capability name is looked up in
        /// MovieCapabilityDictionary first, in photo mode there only when CapabilityDictionary
        /// lacks it.
        /// </summary>
        public eNkMAIDLiveViewSelector viewMode { get; set; } = eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_None;

        /// <summary>
        /// Set by the callers while they change a setting themselves.
        /// </summary>
        public bool setProperty { get; set; }

        /// <summary>
        /// The devices found by the last EnumDevices.
        /// </summary>
        public IList<BellerioDevice> Devices { get { return _devices; } }

        #endregion

        #region Devices

        /// <summary>
        /// Lists the attached cameras into Devices and returns their names and types. The first
        /// call hands the layer this object's callbacks, so the instance that looks for cameras is
        /// the one that receives their reports (the windows create others only for their texts).
        /// </summary>
        public void EnumDevices(out string[] names, out uint[] types)
        {
            if (!_registered)
            {
                _registered = _InitializeSDKProcDelegate(ref _callbacks, _memoryAllocProcDelegate, _memoryDeAllocateProcDelegate) == eNkMAIDResult.kNkMAIDResult_NoError;
            }
            var ids = new uint[16];
            types = new uint[ids.Length];
            int count = Math.Min(BellerioSdkLoader.MAIDEnumDevices(ids, types, ids.Length), ids.Length);
            _devices.Clear();
            var name = new StringBuilder(256);
            for (int i = 0; i < count; i++)
            {
                name.Clear();
                BellerioSdkLoader.MAIDGetDeviceName(ids[i], name, name.Capacity);
                _devices.Add(new BellerioDevice { ItemID = ids[i], P_id = types[i], Name = name.ToString(), OriginalName = name.ToString() });
            }
            names = _devices.Select(d => d.Name).ToArray();
            Array.Resize(ref types, count);
        }

        /// <summary>
        /// Connects the camera with the given item id; true when the layer accepted it.
        /// </summary>
        public bool ConnectDevice(out eNkMAIDResult result, uint itemId, string name)
        {
            result = _ConnectDeviceProcDelegate(itemId);
            return result == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        /// <summary>
        /// Releases the camera with the given item id; the layer then refuses every call that
        /// needs a camera until one is connected again.
        /// </summary>
        public bool DisconnectDevice(uint itemId)
        {
            return BellerioSdkLoader.MAIDDisconnectDevice(itemId) == eNkMAIDResult.kNkMAIDResult_NoError;
        }

        /// <summary>
        /// Whether the connected camera offers the full set of functions (movie transfer to the
        /// computer, focus shift from the program).
        /// </summary>
        public bool IsFullFuctionSupported()
        {
            return BellerioSdkLoader.MAIDIsFullFunctionSupported();
        }

        /// <summary>
        /// Releases the camera and the layer's resources before the program ends.
        /// </summary>
        public void FreeSDK()
        {
            BellerioSdkLoader.MAIDFreeSDK();
        }

        #endregion

        #region Capabilities

        /// <summary>
        /// Reads a capability by its dictionary name: index is the selected entry of values (or the
        /// value itself for Integer and Bool, x for Point); a StringStep lists only its current text.
        /// An unknown name is refused with kNkMAIDResult_NotSupported.
        /// </summary>
        public eNkMAIDResult GetCapability(out int index, out string[] values, string capName)
        {
            index = 0;
            values = new string[0];
            if (!TryGetCapability(capName, out var capability, out int kind))
            {
                return eNkMAIDResult.kNkMAIDResult_NotSupported;
            }
            var result = BellerioSdkLoader.MAIDGetCapability(capability, kind, out index, out int count);
            var list = new string[count];
            var text = new StringBuilder(256);
            for (int i = 0; i < count && result == eNkMAIDResult.kNkMAIDResult_NoError; i++)
            {
                text.Clear();
                result = BellerioSdkLoader.MAIDGetCapabilityValue(capability, i, text, text.Capacity);
                list[i] = text.ToString();
            }
            if (result == eNkMAIDResult.kNkMAIDResult_NoError)
            {
                values = CapabilityKinds[kind] == "StringStep" ? list.Skip(index).Take(1).ToArray() : list;
            }
            return result;
        }

        public eNkMAIDResult GetCapability(out int index, out string[] values, ENkMAIDCapability cap)
        {
            return GetCapability(out index, out values, CapabilityName(cap));
        }

        /// <summary>
        /// Changes a capability by its dictionary name: selects entry index of an Enum or Range
        /// (value is that entry's number), sets an Integer or Bool to index, moves a Point to
        /// (index, value), steps a StringStep up (index 0) or down (index 1) by value steps.
        /// An unknown name or an index out of range is refused.
        /// </summary>
        public eNkMAIDResult SetCapability(string capName, uint index, double value = 0)
        {
            if (!TryGetCapability(capName, out var capability, out int kind))
            {
                return eNkMAIDResult.kNkMAIDResult_NotSupported;
            }
            return BellerioSdkLoader.MAIDSetCapability(capability, kind, index, value);
        }

        public eNkMAIDResult SetCapability(ENkMAIDCapability cap, uint index, double value = 0)
        {
            return SetCapability(CapabilityName(cap), index, value);
        }

        /// <summary>
        /// Changes a capability whose value is a structure, given as the text its capability class
        /// writes (such as the portrait impression data set). An unknown name is refused.
        /// </summary>
        public eNkMAIDResult SetCapability(string capName, string text)
        {
            if (!TryGetCapability(capName, out var capability, out _))
            {
                return eNkMAIDResult.kNkMAIDResult_NotSupported;
            }
            return BellerioSdkLoader.MAIDSetCapabilityText(capability, text);
        }

        /// <summary>
        /// Whether the connected camera allows the operation on the capability.
        /// </summary>
        public eNkMAIDResult CheckCapability(eNkMAIDCapability cap, eNkMAIDCapOperation op)
        {
            return BellerioSdkLoader.MAIDCheckCapability(cap, op);
        }

        /// <summary>
        /// The photo white balance's current entry, also while movie mode is on.
        /// </summary>
        public string GetPhotoWB()
        {
            return ReadCurrent(CapabilityDictionary["WhiteBalance"].Item2);
        }

        public string GetPhotoPictureControl()
        {
            return ReadCurrent(CapabilityDictionary["PictureControl"].Item2);
        }

        public static string GetPhotoADL()
        {
            return ReadCurrent(eNkMAIDCapability.kNkMAIDCapability_Active_D_Lighting);
        }

        /// <summary>
        /// Ends a spot white-balance measurement by switching spot white balance off.
        /// </summary>
        public void EndSpotWBResult()
        {
            SetCapability("SpotWBMode", (uint)eNkMAIDSpotWBMode.kNkMAIDSpotWBMode_OFF);
        }

        /// <summary>
        /// Drives the focus by step steps in direction 1 or 0.
        /// </summary>
        public eNkMAIDResult SetFocusAdjustment(int step, uint direction)
        {
            var result = SetCapability("FocusAdjustmentStep", (uint)step, step);
            return result != eNkMAIDResult.kNkMAIDResult_NoError ? result : SetCapability("FocusAdjustmentDirection", direction);
        }

        /// <summary>
        /// Sets tracking autofocus to state at the point (x, y); state 0 ends it.
        /// </summary>
        public eNkMAIDResult SetAFTracking(int state, int x, int y)
        {
            return BellerioSdkLoader.MAIDSetAFTracking(state, x, y);
        }

        /// <summary>
        /// Reads a settings block of another platform into a camera-control structure: into
        /// cameraControl when given, otherwise into one that the layer allocates; result points at it.
        /// </summary>
        public static eNkMAIDResult SetCameraControlState(IntPtr cameraControl, IntPtr data, ulong size, ref IntPtr result)
        {
            return BellerioSdkLoader.MAIDSetCameraControlState(cameraControl, Marshal.SizeOf(typeof(pCameraControlStruct)), data, size, out result);
        }

        private bool TryGetCapability(string capName, out eNkMAIDCapability capability, out int kind)
        {
            Tuple<string, eNkMAIDCapability> entry = null;
            bool found = capName != null
                && (viewMode == eNkMAIDLiveViewSelector.kNkMAIDLiveViewSelector_Movie && MovieCapabilityDictionary.TryGetValue(capName, out entry)
                    || CapabilityDictionary.TryGetValue(capName, out entry)
                    || MovieCapabilityDictionary.TryGetValue(capName, out entry));
            capability = found ? entry.Item2 : default(eNkMAIDCapability);
            kind = found ? Array.IndexOf(CapabilityKinds, entry.Item1) : -1;
            return found;
        }

        /// <summary>
        /// The dictionary name that a member of ENkMAIDCapability stands for.
        /// </summary>
        private static string CapabilityName(ENkMAIDCapability cap)
        {
            return cap.ToString().Substring("kNkMAIDCapability_".Length);
        }

        /// <summary>
        /// The text of an Enum capability's current entry, or null when it can't be read.
        /// </summary>
        private static string ReadCurrent(eNkMAIDCapability capability)
        {
            var text = new StringBuilder(256);
            if (BellerioSdkLoader.MAIDGetCapability(capability, Array.IndexOf(CapabilityKinds, "Enum"), out int index, out int count) != eNkMAIDResult.kNkMAIDResult_NoError
                || BellerioSdkLoader.MAIDGetCapabilityValue(capability, index, text, text.Capacity) != eNkMAIDResult.kNkMAIDResult_NoError)
            {
                return null;
            }
            return text.ToString();
        }

        #endregion

        #region Localized texts

        /// <summary>
        /// The text of an id in the user's language, from the language module.
        /// </summary>
        public static string GetLocalizedString(IDS_ENUM id)
        {
            return Marshal.PtrToStringUni(RC3Lang.GetLocalizedString(id));
        }

        public string getLocalizedString(IDS_ENUM id)
        {
            return Marshal.PtrToStringUni(_RC3GetLocalizedStringProcDelegate(id));
        }

        #endregion

        #region Usage counters

        /// <summary>
        /// Counts a use of the function named by a GlogKeys value.
        /// </summary>
        public static void GlogCountUp(uint key, object arg = null, uint count = 1)
        {
            lock (GlogCounters)
            {
                GlogCounters.TryGetValue(key, out uint current);
                GlogCounters[key] = current + count;
            }
        }

        /// <summary>
        /// Counts a change to an exposure mode under its GlogKeys entry.
        /// </summary>
        public void ExposureModeCountUp(string mode)
        {
            GlogKeys key;
            switch (mode)
            {
                case "M": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_M; break;
                case "A": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_A; break;
                case "S": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_S; break;
                case "P": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_P; break;
                case "Auto": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_AUTO; break;
                case "U1": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_U1; break;
                case "U2": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_U2; break;
                case "U3": key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_U3; break;
                default: key = GlogKeys.GLOG_U1940_EXPOSURE_MODE_OTHERS; break;
            }
            GlogCountUp((uint)key);
        }

        /// <summary>
        /// Adds the counts of this run to the counter file in the program's data folder
        /// (one "key=count" line per key) and starts counting again.
        /// </summary>
        public static void GlogClose()
        {
            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Bellerio", "NXTether");
            var file = Path.Combine(folder, "Glog.txt");
            lock (GlogCounters)
            {
                var totals = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=')).Where(p => p.Length == 2).ToDictionary(p => uint.Parse(p[0]), p => uint.Parse(p[1]))
                    : new Dictionary<uint, uint>();
                foreach (var counter in GlogCounters)
                {
                    totals.TryGetValue(counter.Key, out uint total);
                    totals[counter.Key] = total + counter.Value;
                }
                Directory.CreateDirectory(folder);
                File.WriteAllLines(file, totals.Select(t => t.Key + "=" + t.Value));
                GlogCounters.Clear();
            }
        }

        #endregion
    }
}
