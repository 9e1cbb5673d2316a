#!/usr/bin/env python3
# Writes tables.h for the service-layer stand-in from 002_NXTether's own sources: the numeric
# values of the camera-layer enums it answers with, its capability table (id and kind of every
# entry of BellerioBase.CapabilityDictionary and MovieCapabilityDictionary), and the value lists of
# the capabilities whose entries the program compares, parses or turns into image file names: the
# case labels of the method or class that maps each such entry, and the lists of FORMS below.
import pathlib, re, sys, types

src = pathlib.Path(sys.argv[1])
ENUMS = ["eNkMAIDResult", "eNkMAIDEvent", "eNkMAIDCapOperation", "eNkMAIDCapability",
         "eNkMAIDLVStatus", "eNkMAIDShootingStatus", "eNkMAIDShootingType", "eNkMAIDSaveMediaValues",
         "eNkMAIDLensType", "eNkMAIDContrastAF", "eNkMAIDSpotWBMode", "eNkMAIDLiveViewSelector"]
# Program enums whose members share names: written with the enum's name before each member.
PREFIXED = ["ActiveSlot", "SelectedSlot"]
NAMED = [("ExposureMode", "UpdateExposureModeSubText"), ("ShootingMode", "UpdateReleaseModeSubText"),
         ("WBMode", "WBModeText"), ("MovieWBMode", "WBModeText"),
         ("WBFluorescentType", "GetWBFlourecentHeader"), ("MovieWBFluorescentType", "GetWBFlourecentHeader"),
         ("BracketingVary", "BracketingTypeState"),
         ("MeteringMode", "MeteringCapabilityState"), ("MovieMeteringMode", "MeteringCapabilityState")]

FORM_ENUMS = ["IDS_ENUM", "FocusMode", "MovieFileType", "ISOAutoHiLimitCCP2", "MovieISOAutoHiLimitCCP2",
              "FlashISOAutoHighLimitCCP2", "ISOAutoShutterTimeCCP2", "CCDDataModeCCP2", "ToneMode",
              "ImageSizeCCP2", "RawImageSizeCCP2", "PixelShiftShootingNumberOfShots"]
# Lists whose entries their readers (named before each) parse: "{Enum.Member}" stands for the
# member's number; a localized text is "IDS" and the number of its IDS_ENUM id, the text that the
# language module gives for it.
PORTRAIT = ["{0}###IDS{1}".format(n, "{IDS_ENUM.IDS_PORTRAITIMPRESSIONVC_%s}" % m) for n, m in enumerate(["OFF", "MODE1", "MODE2", "MODE3"])]
FOCUS = ["{FocusMode.%s}###IDS{IDS_ENUM.IDS_FOCUSMODEVC_%s}" % m for m in
         [("AF_S", "S"), ("AF_C", "C"), ("AF_F", "F"), ("AF_A", "A_"), ("AF_M_FIX", "TITLE_MF")]]
PICTURE = ["%d###IDS{IDS_ENUM.IDS_PICTURECONTROLVC_%s}" % m for m in
           [(0, "A_AUTO"), (1, "SD_STANDARD"), (2, "NL_NEUTRAL"), (3, "LS_LANDSCAPE"), (4, "PT_PORTRAIT"), (5, "FL_FLAT"),
            (101, "01_DREAM"), (102, "02_Morning"), (103, "03_POP")]]
ADL = ["IDS{IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_%s}" % m for m in
       ["OFF", "L_LOW", "N_NORMAL", "H_HIGH", "H_PLUS_EXTRAHIGH", "EXTRAHIGH2", "A_AUTO"]]
SKIN = ["IDS{IDS_ENUM.IDS_SKINSOFTEINGVC_%s}" % m for m in ["OFF", "LOW", "NORMAL", "HIGH"]]
ISO = ["100", "125", "160", "200", "250", "320", "400", "500", "640", "800", "1000", "1250", "1600", "2000",
       "2500", "3200", "4000", "5000", "6400", "8000", "10000", "12800", "16000", "20000", "25600"]
APERTURE = ["2.8", "3.2", "3.5", "4", "4.5", "5", "5.6", "6.3", "7.1", "8", "9", "10", "11", "13", "14", "16", "18", "20", "22"]
COMP = ["%+.1f" % (n / 3) if n else "0" for n in range(-9, 10)]
KELVIN = [str(n) for n in range(2500, 10001, 100)]
FORMS = {
    # PixelShiftShootingModeCapability compares each state with "OFF", "ON" and "Continuous".
    "PixelShiftShootingMode": ["OFF", "ON", "Continuous"],
    # BracketingViewModel.ParseNonAdlFrames: the localized frame labels.
    "BracketingType": ["IDS{IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_%s}" % m for m in
                       ["BOTH3", "BOTH5", "BOTH7", "BOTH9", "MINUS2", "MINUS3", "PLUS2", "PLUS3"]],
    # BracketingViewModel.ParseAdlFrames: the number of shots is the label's first digit.
    "ADLBracketingType": ["2", "3", "4", "5"],
    # BracketingStepsState and BracketingViewModel.ParseNonAdlSteps: a number or a fraction.
    "AEBracketingStep": ["1/3", "2/3", "1", "2", "3"],
    "WBBracketingStep": ["1", "2", "3"],
    # BracketingViewModel.TopItems: the localized ADL step labels.
    "ADLBracketingStep": ["IDS{IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_%s}" % m for m in
                          ["AUTO", "LOW", "NORMAL", "HIGH", "EXTRAHIGH1", "EXTRAHIGH2"]],
    # CompressionLevelState: "kind###name", kind 0 RAW, 1 JPEG, 2 RAW and JPEG, 3 TIFF; the names
    # are those that VMBellerioManager.setCameraDataCCP compares.
    "CompressionLevel": ["%d###IDS{IDS_ENUM.IDS_IMAGESETTINGVC_IMAGEQUALITYMODE_%s}" % m for m in
                         [(0, "RAW"), (1, "JPEGFINE"), (1, "JPEGNORMAL"), (1, "JPEGBASIC"), (2, "RAW_JPEGFINE"), (3, "TIFF_RGB")]],
    # MovieFileTypeState: "name###MovieFileType".
    "MovieFileType": ["%s###{MovieFileType.%s}" % (m, m) for m in
                      ["MOV", "MP4", "H265_10bit_MOV", "ProRes422HQ_10bit_MOV", "ProRes422HQ_12bit_MOV", "Raw_12bit_NEV"]],
    # VideoSettingsViewModel.IsHLG compares the tone mode of the file type with "hlg": the names
    # of the tone modes that PhotoToneModeState gives.
    "MovieH265ToneMode": lambda: members("ToneMode"), "MovieProResToneMode": lambda: members("ToneMode"),
    "MovieNRaw12bitToneMode": lambda: members("ToneMode"), "MovieProResRawHq12bitToneMode": lambda: members("ToneMode"),
    # FocusModeState: "FocusMode###name", the names of FocusModeState.SubState.
    "AFModeAtLiveView": FOCUS, "MovieFocusMode": FOCUS,
    # PictureControlState: "index###name"; PictureControlViewModel groups the indexes below 101
    # (standard) and from 101 (creative).
    "PictureControl": PICTURE, "MoviePictureControl": PICTURE,
    # PortraitImpressionBalanceState: "mode###name", the names of its IconText.
    "PortraitImpressionBalance": PORTRAIT, "MoviePortraitImpressionBalance": PORTRAIT,
    # ActiveDLighingState and VMBellerioManager.setCameraDataCCP, which compare the localized
    # names of active D-Lighting, skin softening and vibration reduction; in movie mode also
    # "same as photo", which ActiveDLightingCapability.DisplayState compares.
    "Active_D_Lighting": ADL, "MovieActive_D_Lighting": ["IDS{IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_SPT_SAMEASPHOTO}"] + ADL,
    "SkinSoftening": SKIN, "MovieSkinSoftening": ["IDS{IDS_ENUM.IDS_SKINSOFTEINGVC_SAMEASPHOTO}"] + SKIN,
    "VibrationReduction": ["IDS{IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_%s}" % m for m in ["OFF", "ONNORMAL", "SPTSPORTS"]],
    "MovieVibrationReduction": ["IDS{IDS_ENUM.IDS_VIBRATION_REDUCTIONVC_%s}" % m for m in ["OFF", "ONNORMAL", "SPT"]],
    # VMBellerioManager.setCameraDataCCP, which compares the auto ISO limits with the names of its
    # CCP2 enums ("NoneFlash" is FlashMaxAutoSensitivityCapability's special value), the lowest
    # shutter speed with those names turned into speeds ("Auto" is LowAutoSensitivityCapability's
    # special value), and the photo image area with the names of CCDDataModeCCP2's FX and DX
    # formats and its crops.
    "ISOAutoHiLimit": lambda: members("ISOAutoHiLimitCCP2"), "MovieISOAutoHiLimit": lambda: members("MovieISOAutoHiLimitCCP2"),
    "FlashISOAutoHighLimit": lambda: members("FlashISOAutoHighLimitCCP2"),
    "ISOAutoShutterTime": lambda: [n.replace("ISO", " ").replace("_", "/").replace("dot", ".") for n in members("ISOAutoShutterTimeCCP2")],
    "CCDDataMode": ["IDS{IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_FX}", "IDS{IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_DX}", "5:4", "1:1", "16:9"],
    # The movie image area: the FX and DX names that setCameraDataCCP maps CCDDataModeCCP2 to.
    "MovieCCDDataMode": ["IDS{IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_FX}", "IDS{IDS_ENUM.IDS_IMAGESETTINGVC_IMAGERANGE_DX}"],
    # LoadShutterSpeed and EnableDisableBulbSetting: "Bulb" and "Time", then the speeds from the
    # slowest (MinShutterspeed, the first but Bulb and Time) to the fastest (MaxShutterspeed, the
    # last), seconds as a number or a fraction, which AddorRemovedoublequote marks; the speeds are
    # those that ISOAutoShutterTimeCCP2 names.
    "ShutterSpeed": lambda: ["Bulb", "Time"] + speeds(), "MovieShutterSpeed": lambda: speeds(),
    # JpgImageSizeState, whose state is the entry's first letter (L, M or S), and
    # VMBellerioManager.setCameraDataCCP, which compares the JPEG sizes with the names of
    # ImageSizeCCP2 and the RAW sizes' first letters with those of RawImageSizeCCP2, turned into
    # "L(width x height)": the first size of each letter.
    "ImageSize": lambda: sizes("ImageSizeCCP2", "LMS"), "Slot2JpegImageSize": lambda: sizes("ImageSizeCCP2", "LMS"),
    "RawImageSize": lambda: sizes("RawImageSizeCCP2", "LS"),
    # PixelShiftShotsState: the number of shots, one of PixelShiftShootingNumberOfShots.
    "PixelShiftShootingNumberOfShots": lambda: [str(v) for n, v in enums["PixelShiftShootingNumberOfShots"]],
    # VMBellerioManager.setCameraDataCCP, which compares the movie screen sizes with the
    # localized names that it maps MovieScreenSize to.
    "MovieScreenSize": lambda: localized("IDS_VIDEOSETTINGVC_MOVIEQUALITY_", "ViewModel/VMBellerioManager.SetCameraDataCcpFull.cs"),
    # VMBellerioManager.setCameraDataCCP, which compares the RAW image quality with the localized
    # names that it maps RawImageQualityCCP2 to.
    "CompressRAWEx": lambda: localized("IDS_IMAGESETTINGVC_IMAGEQUALITY_", "ViewModel/VMBellerioManager.SetCameraDataCcpFull.cs"),
    # ShutterModeState: "1" shutter speed, "0" shutter angle.
    "MovieShutterMode": ["1", "0"],
    # LiveImageProps.UpdateThresholdBrightness: a brightness from 0 to 254, from its default
    # threshold (0.9725490 = 248 / 255) down to the 204 it names.
    "HighlightBrightness": ["248", "237", "226", "215", "204"],
    # ISOState, which Infobar.ISO and the status text show after "ISO ": a number, from the lowest
    # (Slider_ISO_ValueChanged steps by thirds, 3 to a stop).
    "Sensitivity": ISO, "MovieSensitivity": ISO,
    # AutoISOSensitivityState, which drops "ISO" as MaxAutoSensitivityState does.
    "ISOControlSensitivity": ["ISO" + n for n in ISO],
    # LoadAperture and Slider_ApertureSpeed_ValueChanged put "F" before the entry; the first is
    # MinAperture, the last MaxAperture ("--" alone stands for no aperture).
    "Aperture": APERTURE, "MovieAperture": APERTURE,
    # LoadExposureComp, LoadLightAdj and GetStepSizeAndCenterPosition: numbers from the lowest,
    # signed, with one decimal (ExposureValue), three to a step of 1 (the +/-3 buttons), the middle
    # entry (setCameraDataCCP's centre) "0", which UpdateExpouserLightAdjUI finds as the zero.
    "ExposureComp": COMP, "MovieExposureComp": COMP, "InternalFlashComp": COMP,
    # LoadWBKelvin and setCameraDataCCP: kelvin as a whole number, from the lowest to the highest.
    "WBTuneColorTempEx": KELVIN, "MovieWBTuneColorTempEx": KELVIN,
    # FocalLengthCapability: mm, from MinimumFocalLength (wide, PercentageWT 0) to
    # MaximumFocalLength; CurrentPowerZoomPosition adds "mm".
    "FocalLength": [str(n) for n in range(24, 71)],
    # PixelShiftIntervalCapability.Interval is the entry's index: the seconds from 0.
    "PixelShiftShootingInterval": [str(n) for n in range(0, 31)],
}
# The entry of a list above at which the camera starts (else the first).
START = {"Sensitivity": "400", "MovieSensitivity": "400", "ISOControlSensitivity": "ISO400",
         "Aperture": "5.6", "MovieAperture": "5.6", "ExposureComp": "0", "MovieExposureComp": "0",
         "InternalFlashComp": "0", "WBTuneColorTempEx": "5000", "MovieWBTuneColorTempEx": "5000"}
KINDS = ["Enum", "Range", "Integer", "Bool", "Point", "String", "StringStep"]

def strip(text):
    return re.sub(r"//[^\n]*|/\*.*?\*/", "", text, flags=re.S)

enums = {}
for path in sorted(src.rglob("*.cs")):
    for name, body in re.findall(r"\benum\s+(\w+)\s*(?::\s*\w+\s*)?\{([^}]*)\}", strip(path.read_text(encoding="utf-8-sig"))):
        if name in ENUMS + FORM_ENUMS + PREFIXED and name not in enums:
            members, value = [], -1
            for item in filter(None, (m.strip() for m in body.split(","))):
                key, _, expr = (p.strip() for p in item.partition("="))
                expr = re.sub(r"(?<=[0-9a-fA-F])[uUlL]+\b", "", expr)
                value = int(eval(expr, {}, dict(members))) if expr else value + 1
                members.append((key, value))
            enums[name] = members

out = ["/* Generated by gen_tables.py from 002_NXTether/src; do not edit. */"]
for name in ENUMS:
    out.append("enum /* %s */ {" % name)
    out += ["    %s = %d," % m for m in enums[name]]
    out.append("};")
for name in PREFIXED:
    out.append("enum { %s };" % ", ".join("%s_%s = %d" % (name, key, value) for key, value in enums[name]))

text = strip((src / "Model" / "BellerioBase.cs").read_text(encoding="utf-8-sig"))
entries = re.findall(r'\{\s*"\w+",\s*new Tuple<string, eNkMAIDCapability>\("(\w+)",\s*eNkMAIDCapability\.(\w+)\)', text)
out.append("enum { %s };" % ", ".join("KIND_%s" % k.upper() for k in KINDS))
out.append("static const struct cap_def { unsigned id; int kind; } CAP_DEFS[] = {")
seen = set()
for kind, cap in entries:
    if cap not in seen:
        seen.add(cap)
        out.append("    { %s, KIND_%s }," % (cap, kind.upper()))
out.append("};")

def case_labels(method):
    """The case labels of the string method, or of the class, of that name."""
    for path in sorted(src.rglob("*.cs")):
        text = strip(path.read_text(encoding="utf-8-sig"))
        match = re.search(r"\bstring\s+%s\s*\(|\bclass\s+%s\b" % (method, method), text)
        if match:
            start = text.index("{", match.end())
            depth, end = 0, start
            for end in range(start, len(text)):
                depth += {"{": 1, "}": -1}.get(text[end], 0)
                if depth == 0:
                    break
            return re.findall(r'case\s+"([^"]*)"\s*:', text[start:end])
    raise SystemExit("no method " + method)

def members(enum):
    """The member names of a program enum in their order, without Unknown."""
    return [name for name, value in enums[enum] if name != "Unknown"]

def speeds():
    """The shutter speeds that ISOAutoShutterTimeCCP2 names, from the slowest to the fastest."""
    texts = [n.replace("ISO", "").replace("_", "/").replace("dot", ".") for n in members("ISOAutoShutterTimeCCP2") if n != "Auto"]
    return sorted(texts, key=lambda t: -(1 / float(t[2:]) if t.startswith("1/") else float(t)))

def localized(prefix, file):
    """The localized texts of the IDS_ENUM ids with the prefix that the file names, in its order."""
    names = re.findall(r"IDS_ENUM\.(%s\w+)" % prefix, strip((src / file).read_text(encoding="utf-8-sig")))
    return ["IDS{IDS_ENUM.%s}" % n for n in dict.fromkeys(names)]

def sizes(enum, letters):
    """The first image size of each letter that the enum names, as setCameraDataCCP turns it."""
    names = [n for n in members(enum) if n[0] in letters and n.endswith("_")]
    return [next(n for n in names if n[0] == l).replace("__", "(").replace("_", ")") for l in letters]

values = {name: types.SimpleNamespace(**dict(members)) for name, members in enums.items()}
lists = [(cap, case_labels(method)) for cap, method in NAMED]
lists += [(cap, [form.format(**values) for form in (forms() if callable(forms) else forms)]) for cap, forms in FORMS.items()]
out.append("static const struct cap_names { unsigned id; int count, start; const char *const *names; } CAP_NAMES[] = {")
for cap, names in lists:
    out.append("    { kNkMAIDCapability_%s, %d, %d, (const char *const[]){ %s } }," % (cap, len(names), names.index(START[cap]) if cap in START else 0, ", ".join('"%s"' % n for n in names)))
out.append("};")
print("\n".join(out))
