/*
 * Parses a compression-level value of the form index###label###shortlabel into a display label, an
 * optional short label and three flags for raw, JPEG and TIFF output. The leading number picks the
 * flag combination, and the pieces after it become State and ShortState.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CompressionLevelState : EnumCapabilityState<string>
    {
        public CompressionLevelState(string value, ICapabilityBase<string, string> capability)
            : base(value, capability)
        {
            // RemoveEmptyEntries drops empty pieces, so pieces can shift position: "2######x"
            // splits to "2" and "x", giving State "x" and a null ShortState.
            var chunks = Value?.Split(new[] { "###" }, StringSplitOptions.RemoveEmptyEntries);
            // A null Value leaves chunks null, which gives an empty State.
            State = chunks != null && chunks.Length > 1 ? chunks[1] : string.Empty;

            // If the first piece is not an integer, the switch is skipped and all three flags stay
            // false.
            if (int.TryParse(chunks?.FirstOrDefault(), out var index))
            {
                // Example: "2###A###B" sets IsRaw and IsJpeg true and IsTiff false, with State "A"
                // and ShortState "B".
                switch (index)
                {
                    case 0:
                        IsRaw = true;
                        IsJpeg = false;
                        IsTiff = false; 
                        break;
                    case 1:
                        IsRaw = false;
                        IsJpeg = true;
                        IsTiff = false; 
                        break;
                    case 2:
                        IsRaw = true;
                        IsJpeg = true;
                        IsTiff = false; 
                        break;
                    case 3:
                        IsRaw = false;
                        IsJpeg = false;
                        IsTiff = true; 
                        break;
                    // Any index other than 0 to 3 clears every flag.
                    default:
                        IsRaw = false;
                        IsJpeg = false;
                        IsTiff = false; 
                        break;
                }
            }

            // ShortState is null, not empty, when the value has no third piece.
            ShortState = chunks != null && chunks.Length > 2 ? chunks[2] : null;
        }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override string State { get; }
        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public string ShortState { get; }
        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public bool IsRaw { get; }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public bool IsJpeg { get; set; }

        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public bool IsTiff { get; }
    }
}
