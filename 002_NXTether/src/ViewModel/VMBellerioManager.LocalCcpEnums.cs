/*
 * Declares private enums nested in VMBellerioManager that give names to integer setting values,
 * and adds INotifyPropertyChanged and IPopupHost to the class's interface list. Every enum has its
 * unknown member at 0, so a default-initialised field of any of these types reads as unknown.
 * Because the enums are private, only code inside the class can name them. A number that matches
 * no member can still be cast to the type, and it prints as digits.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using Newtonsoft.Json.Linq;
using NXTether.Model;
using Microsoft.Win32;
using Newtonsoft.Json.Serialization;

namespace NXTether.ViewModel
{
    public partial class VMBellerioManager
    : INotifyPropertyChanged
    , IPopupHost
    {
        /// <summary>
        /// local enumeration for kRCtl_MovieISOAutoHiLimitCCP2 Avoid version conflict with NkLoginCLI
        /// </summary>
        private enum MovieISOAutoHiLimitCCP2
        {
            /// <summary>
            /// Unknown is 0 and each following member takes the next integer, so ISO72 is 1, ISO100
            /// is 3 and ISO102400 is 43.
            /// </summary>
            Unknown,
            ISO72,
            ISO80,
            ISO100,
            ISO125,
            ISO140,
            ISO160,
            ISO200,
            ISO250,
            ISO280,
            ISO320,
            ISO400,
            ISO500,
            ISO560,
            ISO640,
            ISO800,
            ISO1000,
            ISO1100,
            ISO1250,
            ISO1600,
            ISO2000,
            ISO2200,
            ISO2500,
            ISO3200,
            ISO4000,
            ISO4500,
            ISO5000,
            ISO6400,
            ISO8000,
            ISO9000,
            ISO10000,
            ISO12800,
            ISO16000,
            ISO18000,
            ISO20000,
            ISO25600,
            ISO32000,
            ISO36000,
            ISO40000,
            ISO51200,
            ISO64000,
            ISO72000,
            ISO81200,
            ISO102400,

            /// <summary>
            /// The Hi members continue the same count, so Hi03 is 44 and Hi5 is 51. Inserting or
            /// reordering any member above shifts the value of every member after it.
            /// </summary>
            Hi03,
            Hi05,
            Hi07,
            Hi1,
            Hi2,
            Hi3,
            Hi4,
            Hi5,
        }

        /// <summary>
        /// local enumeration for kRCtl_PictureControlCCP2 Avoid version conflict with NkLoginCLI
        /// </summary>
        private enum PictureControlCCP2
        {
            Unknown,
            Standard,
            Neutral,
            Vivid,
            Monochrome,
            Portrait,
            Landscape,
            Flat,
            Auto,
            Dream,
            Morning,
            Pop,
            Sunday,
            Somber,
            Dramatic,
            Silence,
            Breached,
            Melancholic,
            Pure,
            Denim,
            Toy,
            Sepia,
            Blue,
            Red,
            Pink,
            Charcoal,
            Graphite,
            Binary,
            Carbon,
            Flat_Monochrome,
            Deep_Tone_Monochrome,
            Rich_Tone_Portrait,
            /// <summary>
            /// Explicit values break the sequence here. Rich_Tone_Portrait is 31, then SameAsPhoto
            /// jumps to 100, and Option1 to Option4 follow as 101 to 104, which leaves 32 to 99
            /// without a name.
            /// </summary>
            SameAsPhoto = 100,
            Option1,
            Option2,
            Option3,
            Option4,
            /// <summary>
            /// Custom1 restarts the count at 201, so Custom9 is 209, and values 105 to 200 have no
            /// member.
            /// </summary>
            Custom1 = 201,
            Custom2,
            Custom3,
            Custom4,
            Custom5,
            Custom6,
            Custom7,
            Custom8,
            Custom9,
        }

        /// <summary>
        /// local enumeration for kRCtl_RawImageQualityCCP2 Avoid version conflict with NkLoginCLI
        /// </summary>
        private enum RawImageQualityCCP2
        {
            /// <summary>
            /// Values run from 0 to 5 in declaration order, ending with HiEfficiency at 5.
            /// </summary>
            Unknown,
            LosslessComp,
            Comp,
            UnComp,
            HighEfficiencyQuality,
            HiEfficiency,
        }

        /// <summary>
        /// local enumeration for kRCtl_RawImageSizeCCP2 Avoid version conflict with NkLoginCLI
        /// </summary>
        private enum RawImageSizeCCP2
        {
            /// <summary>
            /// Each value is written as 0 plus an offset and so equals that offset; for example,
            /// L__7360x4912_ is 20 and S__1856x1856_ is 92. Moving a line here keeps its value, but
            /// giving two members the same offset would make them aliases of one number.
            /// </summary>
            NUnknown = (0 + 0),
            L__4928x3280 = (0 + 1),
            S__2464x1640_ = (0 + 2),
            L__3200x2128_ = (0 + 3),
            S__1600x1064_ = (0 + 4),
            L__4096x3280_ = (0 + 5),
            S__2048x1640_ = (0 + 6),
            L__4096x2720_ = (0 + 7),
            S__2048x1360_ = (0 + 8),
            L__4928x2768_ = (0 + 9),
            S__2464x1384_ = (0 + 10),
            L__3200x1792_ = (0 + 11),
            S__1600x896_ = (0 + 12),
            N1920x1080 = (0 + 13),
            N1920x1280 = (0 + 14),
            N1280x848 = (0 + 15),
            N1600x1280 = (0 + 16),
            N1600x1064 = (0 + 17),
            N1280x720 = (0 + 18),
            N640x424 = (0 + 19),

            L__7360x4912_ = (0 + 20),
            S__3680x2456_ = (0 + 21),
            L__6144x4080_ = (0 + 22),
            S__3072x2040_ = (0 + 23),
            L__4800x3200_ = (0 + 24),
            S__2400x1600_ = (0 + 25),
            L__6144x4912_ = (0 + 26),
            S__3072x2456_ = (0 + 27),
            L__6720x3776_ = (0 + 28),
            S__3360x1888_ = (0 + 29),
            L__4800x2704_ = (0 + 30),
            S__2400x1352_ = (0 + 31),
            L__5568x3712_ = (0 + 32),
            M__4176x2784_ = (0 + 33),
            S__2784x1856_ = (0 + 34),
            L__3648x2432_ = (0 + 35),
            M__2736x1824_ = (0 + 36),
            S__1824x1216_ = (0 + 37),
            L__4640x3712_ = (0 + 38),
            M__3472x2784_ = (0 + 39),
            S__2320x1856_ = (0 + 40),
            L__4640x3088_ = (0 + 41),
            M__3472x2312_ = (0 + 42),
            S__2320x1544_ = (0 + 43),
            L__5568x3128_ = (0 + 44),
            M__4176x2344_ = (0 + 45),
            S__2784x1560_ = (0 + 46),
            L__3648x2048_ = (0 + 47),
            M__2736x1536_ = (0 + 48),
            S__1824x1024_ = (0 + 49),
            L__4272x2848_ = (0 + 50),
            M__3200x2136_ = (0 + 51),
            S__2128x1424_ = (0 + 52),
            L__4272x2400_ = (0 + 53),
            M__3200x1800_ = (0 + 54),
            S__2128x1192_ = (0 + 55),
            L__8256x5504_ = (0 + 56),
            M__6192x4128_ = (0 + 57),
            S__4128x2752_ = (0 + 58),
            L__5408x3600_ = (0 + 59),
            M__4048x2696_ = (0 + 60),
            S__2704x1800_ = (0 + 61),
            L__6880x5504_ = (0 + 62),
            M__5152x4120_ = (0 + 63),
            S__3440x2752_ = (0 + 64),
            L__6880x4584_ = (0 + 65),
            M__5152x3432_ = (0 + 66),
            S__3440x2288_ = (0 + 67),
            L__5504x5504_ = (0 + 68),
            M__4128x4128_ = (0 + 69),
            S__2752x2752_ = (0 + 70),
            L__8256x4640_ = (0 + 71),
            M__6192x3480_ = (0 + 72),
            S__4128x2320_ = (0 + 73),
            L__5408x3040_ = (0 + 74),
            M__4048x2272_ = (0 + 75),
            S__2704x1520_ = (0 + 76),
            N3840x2160 = (0 + 77),
            L__6048x4024_ = (0 + 78),
            M__4528x3016_ = (0 + 79),
            S__3024x2016_ = (0 + 80),
            L__3936x2624_ = (0 + 81),
            M__2944x1968_ = (0 + 82),
            S__1968x1312_ = (0 + 83),
            L__4016x4016_ = (0 + 84),
            M__3008x3008_ = (0 + 85),
            S__2000x2000_ = (0 + 86),
            L__6048x3400_ = (0 + 87),
            M__4528x2544_ = (0 + 88),
            S__3024x1696_ = (0 + 89),
            L__3712x3712_ = (0 + 90),
            M__2784x2784_ = (0 + 91),
            S__1856x1856_ = (0 + 92),
        }

        /// <summary>
        /// local enumeration for kRCtl_SkinSofteningCCP2 Avoid version conflict with NkLoginCLI
        /// </summary>
        private enum SkinSofteningCCP2
        {
            Unknown,
            SamePhoto,
            Enhanced,
            Normal,
            Moderate,
            /// <summary>
            /// Values run from 0 to 5, ending with Off at 5.
            /// </summary>
            Off,
        }

        /// <summary>
        /// local enumeration for kRCtl_VibrationReductionCCP2 Avoid version conflict with NkLoginCLI
        /// </summary>
        private enum VibrationReductionCCP2
        {
            Unknown,
            SamePhoto,
            /// <summary>
            /// Off is 2 here but 5 in SkinSofteningCCP2, so a value of one of these enums cannot be
            /// reinterpreted as the other by its number.
            /// </summary>
            Off,
            Normal,
            Sports,
        }
    }
}
