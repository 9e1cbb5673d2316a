/*
 * Exposes the movie file type setting and derives a short container label from the current state's
 * MovieFileType. The label is refreshed whenever the state changes.
 */
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MovieFileTypeCapability : EnumCapabilityBase<string>
    {
        public string ShortFormat
        {
            get
            {
                // With no current state, the label defaults to "MOV".
                if (CurrentState == null) return "MOV";

                // This is a direct cast, so CurrentState must be a MovieFileTypeState, such as
                // GetCapabilityFromState creates, or an InvalidCastException is thrown.
                switch (((MovieFileTypeState) CurrentState).MovieFileType)
                {
                    case MovieFileType.MP4:
                    case MovieFileType.H264_8bit_MP4:
                        return "MP4";
                    case MovieFileType.Raw_12bit_NEV:
                        return "NEV";
                    case MovieFileType.R3D_HE:
                        return "R3D";
                    // MOV and every unlisted type, including the -1 used for unparsable values,
                    // fall through to "MOV".
                    case MovieFileType.MOV:
                    default:
                        return "MOV";
                }
            }
        }

        public  MovieFileTypeCapability(BellerioManager bellerioManager)
            : base("MovieFileType", bellerioManager, eNkMAIDCapability.kNkMAIDCapability_MovieFileType, false)
        {
            // ShortFormat is derived from the state, so it is announced again on each
            // StateChanged.
            StateChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(ShortFormat));
            };
        }

        protected override ICapabilityState<string, string> GetCapabilityFromState(string value)
        {
            return new MovieFileTypeState(value, this);
        }
    }
}
