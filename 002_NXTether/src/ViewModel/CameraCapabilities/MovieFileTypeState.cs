/*
 * Parses a movie file type value of the form label###number into a display label and a
 * MovieFileType. The label comes first here, the reverse of the focus-mode format.
 */
using System;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MovieFileTypeState : EnumCapabilityState<string>
    {
        public MovieFileTypeState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        {
            // Blank input gives an empty label and a MovieFileType of -1.
            if (string.IsNullOrWhiteSpace(value))
            {
                State = string.Empty;
                MovieFileType = (MovieFileType)(-1);
                return;
            }

            var split = value.Split(new[] { "###" }, StringSplitOptions.None);
            // Both parts are required: "MP4###1" gives label "MP4" and type 1, while a value
            // without the separator gives an empty label and type -1.
            State = split.Length > 1 ? split[0] : string.Empty;
            MovieFileType = (MovieFileType)(split.Length > 1 && int.TryParse(split[1], out var t) ? t : -1);
        }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State { get; }

        public MovieFileType MovieFileType { get; }
    }
}
