/*
 * Groups several recording capabilities that fall into three kinds. The RAW image size and the
 * second slot's save mode are enum capabilities that wrap each camera value string in a state
 * object through GetCapabilityFromState. The movie recording zone and the compressed RAW bit mode
 * are integer capabilities that build one state from every member of a model enum. The RAW/JPEG
 * transfer status is a boolean capability that names its state with localized text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    public class RawImageSizeCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// Each property returns the first available state whose display letter matches. It is null
        /// when the list is unset, when nothing matches, or when the match is not a
        /// RawImageSizeState.
        /// </summary>
        public RawImageSizeState SmallState => AvailableStates?.FirstOrDefault(x => x.State == "S") as RawImageSizeState;
        public RawImageSizeState MediumState => AvailableStates?.FirstOrDefault(x => x.State == "M") as RawImageSizeState;
        public RawImageSizeState LargeState => AvailableStates?.FirstOrDefault(x => x.State == "L") as RawImageSizeState;

        public RawImageSizeCapability(BellerioManager bellerioManager) : base("RawImageSize", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_RawImageSize, false)
        {
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new RawImageSizeState(value, this);
        }

        protected override void OnPropertyChanged([CallerMemberName] string propertyName=null)
        {
            base.OnPropertyChanged(propertyName);

            // The three size properties are derived from AvailableStates, so a change notice for
            // the list is followed by a notice for each of them. The nested calls pass other
            // names, so this branch does not run again.
            if (propertyName == nameof(AvailableStates))
            {
                OnPropertyChanged(nameof(SmallState));
                OnPropertyChanged(nameof(MediumState));
                OnPropertyChanged(nameof(LargeState));
            }
        }
    }

    public class RawPCTransferCapability : BoolCapabilityBase
    {
        public RawPCTransferCapability(BellerioManager bellerioManager) : base("RawTransfer", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_RawJpegTransferStatus)
        {
            
        }

        /// <summary>
        /// True reads as RAW transfer and false as JPEG; the text comes from the manager's
        /// localized string table.
        /// </summary>
        public override string CurrentStateName
        {
            get { return BellerioManager.GetLocalizedString(CurrentState ? IDS_ENUM.IDS_ENUM_NKMAIDJPEGTRANSFERSTATUS_RAW : IDS_ENUM.IDS_ENUM_NKMAIDJPEGTRANSFERSTATUS_JPEG); }
        }
    }

    

    public class RecordingBandCapability : IntegerCapabilityBase<string>
    {
        public RecordingBandCapability(BellerioManager bellerioManager) : base("RecordingBand", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieRecordingZone)
        { }

        protected override IEnumerable<ICapabilityState<string, uint>> GetAvailableStates()
        {
            // One state is made for every member of MovieRecordingZone, in ascending value order,
            // whether or not the camera offers that zone.
            foreach (MovieRecordingZone state in Enum.GetValues(typeof(MovieRecordingZone)).Cast<MovieRecordingZone>())
            {
                yield return new RecordingBandState(this, (uint)state);
            }
        }
    }

    public class RecordingBitCapability : IntegerCapabilityBase<string>
    {
        public RecordingBitCapability(BellerioManager bellerioManager) : base("RecordingBitMode", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_CompressRAWBitMode)
        { }

        protected override IEnumerable<ICapabilityState<string, uint>> GetAvailableStates()
        {
            // The same pattern applies: one state for each CompressRAWBitMode member, in ascending
            // value order.
            foreach (CompressRAWBitMode state in Enum.GetValues(typeof(CompressRAWBitMode)).Cast<CompressRAWBitMode>())
            {
                yield return new RecordingBitState(this, (uint)state);
            }
        }
    }

    public class RecordingTypeState : EnumCapabilityState<string>
    {
        public RecordingTypeState(string value, ICapabilityBase<string, string> capability) : base(value, capability)
        {
        }

        public override string State => Value;
    }

    public class RecordingTypeCapability : EnumCapabilityBase<string>
    {
        /// <summary>
        /// The second slot's save mode reaches the display as the camera's raw value string.
        /// </summary>
        public RecordingTypeCapability(BellerioManager bellerioManager) : base("RecordingType", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_Slot2ImageSaveMode, false)
        { }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new RecordingTypeState(value, this);
        }
    }
}
