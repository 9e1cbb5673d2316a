/*
 * Turns a metering-mode value string into the vector icon shown for it, by parsing fixed WPF path
 * markup for each known mode. Only Spot, Matrix, CenterWeighted and HighLight have icons, and
 * AfSpot and every other value give null. Views therefore have to handle a missing Geometry.
 */
using System.Windows.Media;
using Newtonsoft.Json;
using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities
{
    [JsonObject(MemberSerialization.OptOut)]
    public class MeteringCapabilityState : EnumCapabilityState<Geometry>
    {
        public MeteringCapabilityState(string value, ICapabilityBase<Geometry, string> capability)
            : base(value, capability)
        { }

        /// <summary>
        /// The icon is rebuilt on each get, and the state keeps no cached Geometry.
        /// </summary>
        [JsonProperty(TypeNameHandling = TypeNameHandling.None)]
        public override Geometry State
        {
            get
            {
                // The match is exact and case-sensitive on the raw value, using the same strings
                // MeteringCapability uses for its subtitles and filter.
                switch (Value)
                {
                    case "Spot":
                        // Geometry.Parse creates a new Geometry from the path markup on every
                        // read, and the markup has to stay valid path syntax or Parse throws.
                        return Geometry.Parse("M4 0L32 0C32 0 36 0 36 4L36 26C36 30 32 30 32 30L4 30C4 30 0 30 0 26L0 4C0 0 4 0 4 0ZM31 3C31 3 33 3 33 5L33 25C33 27 31 27 31 27L5 27C5 27 3 27 3 25L3 5C3 5 3 3 5 3L31 3ZM14 15C14 12.791 15.791 11 18 11C20.209 11 22 12.791 22 15C22 17.209 20.209 19 18 19C15.791 19 14 17.209 14 15Z");
                    case "Matrix":
                        return Geometry.Parse("M32 0L4 0C4 0 0 0 0 4L0 26C0 30 4 30 4 30L32 30C32 30 36 30 36 26L36 4C36 0 32 0 32 0ZM31 27C31 27 33 27 33 25L33 5C33 3 31 3 31 3L5 3C3 3 3 5 3 5L3 25C3 27 5 27 5 27L31 27ZM17 7.069L17 5L7 5C5 5 5 7 5 7L5 14L10.069 14C10.521 10.383 13.383 7.521 17 7.069ZM19 5L29 5C31 5 31 7 31 7L31 14L25.931 14C25.479 10.383 22.617 7.521 19 7.069L19 5ZM18 10C20.761 10 23 12.239 23 15C23 17.761 20.761 20 18 20C15.239 20 13 17.761 13 15C13 12.239 15.239 10 18 10ZM5 16L10.069 16C10.521 19.617 13.383 22.479 17 22.931L17 25L7 25C5 25 5 23 5 23L5 16ZM19 22.931L19 25L29 25C31 25 31 23 31 23L31 16L25.931 16C25.479 19.617 22.617 22.479 19 22.931Z");
                    case "CenterWeighted":
                        return Geometry.Parse("M32 0L4 0C4 0 0 0 0 4L0 26C0 30 4 30 4 30L32 30C32 30 36 30 36 26L36 4C36 0 32 0 32 0ZM33 25C33 27 31 27 31 27L5 27C5 27 3 27 3 25L3 5C3 5 3 3 5 3L31 3C31 3 33 3 33 5L33 25ZM17 23.9416C12.5 23.4436 9 19.6326 9 14.9996C9 10.3676 12.5 6.55659 17 6.05859L17 9.09059C14.167 9.56859 12 12.0326 12 14.9996C12 17.9666 14.167 20.4316 17 20.9096L17 23.9416ZM19 9.09059L19 6.05859C23.5 6.55659 27 10.3676 27 14.9996C27 19.6326 23.5 23.4436 19 23.9416L19 20.9096C21.833 20.4316 24 17.9666 24 14.9996C24 12.0326 21.833 9.56859 19 9.09059ZM22 15C22 12.791 20.209 11 18 11C15.791 11 14 12.791 14 15C14 17.209 15.791 19 18 19C20.209 19 22 17.209 22 15Z");
                    case "HighLight":
                        return Geometry.Parse("M48 10.4L48 11.267L47.154 12.133L43.769 8.667L43.769 13L41.231 13L41.231 8.667L37.846 12.133L37 11.267L37 10.4L40.385 6.933L40.385 6.067L37 2.6L37 1.733L37.846 0.867L41.231 4.333L41.231 0L43.769 0L43.769 4.333L47.154 0.867L48 1.733L48 2.6L44.615 6.067L44.615 6.933L48 10.4ZM4 1L32 1C32 1 36 1 36 5L36 27C36 31 32 31 32 31L4 31C4 31 0 31 0 27L0 5C0 1 4 1 4 1ZM33 26C33 28 31 28 31 28L5 28C5 28 3 28 3 26L3 6C3 6 3 4 5 4L31 4C31 4 33 4 33 6L33 26ZM14 16C14 13.791 15.791 12 18 12C20.209 12 22 13.791 22 16C22 18.209 20.209 20 18 20C15.791 20 14 18.209 14 16Z");
                    // AfSpot has no icon here, and MeteringCapability.ValidStates leaves it out of
                    // the list offered for selection.
                    case "AfSpot":
                        return null;
                    // Unknown or null values also give null rather than throwing.
                    default:
                        return null;
                }
            }
        }
    }
}
