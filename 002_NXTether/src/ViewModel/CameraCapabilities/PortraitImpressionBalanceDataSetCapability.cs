/*
 * Models portrait impression balance in two layers: an enumeration capability whose options carry
 * a numeric mode and a label, and a generic-pointer capability that holds a data set of live view
 * mode, mode, brightness and hue. The data set passes through a comma-separated text form with
 * four fields in fixed order. GetStateFromString parses that text and GetStringValueFromState
 * writes it. When the camera or SDK reports a change, the text is built from the manager's current
 * movie mode and from the mode selected in the movie or photo enumeration capability. That mode is
 * then used to look up the matching brightness and hue entry in the data set.
 */
using System;

using System.Linq;

using NXTether.Model;

using NXTether.ViewModel.CameraCapabilities.CapabilityBase;

namespace NXTether.ViewModel.CameraCapabilities {

/// <summary>
/// The class representing the portrait impression balance dataset capability.
/// </summary>
public class PortraitImpressionBalanceDataSetCapability : GenericCapabilityBase<PortraitImpressionBalanceDataSet>
{
    /// <summary>
    /// Source of the movie-mode flag and of the movie and photo enumeration capabilities, whose
    /// selected modes decide which entry of the data set is used.
    /// </summary>
    private readonly VMBellerioManager _vMBellerioManager;

    public PortraitImpressionBalanceDataSetCapability(VMBellerioManager vMBellerioManager, BellerioManager bellerioManager)
        : base(bellerioManager, eNkMAIDCapability.kNkMAIDCapability_PortraitImpressionBalanceDataSet, eNkMAIDDataType.kNkMAIDDataType_GenericPtr, false)
    {
        _vMBellerioManager = vMBellerioManager;
    }

    protected override PortraitImpressionBalanceDataSet GetDefaultValue()
    {
        // Live view mode is encoded as 1 in movie mode and 0 otherwise. It is paired with the mode
        // currently selected in the matching capability.
        bool liveViewMode = _vMBellerioManager.IsMovieMode;
        uint mode = GetMode();
        return new PortraitImpressionBalanceDataSet(liveViewMode ? (uint)1 : (uint)0, mode);
    }

    private uint GetMode()
    {
        // Reads the movie capability in movie mode and the photo capability otherwise. It returns
        // 0 when that capability is null or its current state is not a
        // PortraitImpressionBalanceState.
        if (_vMBellerioManager.IsMovieMode)
        {
            if (_vMBellerioManager.MoviePortraitImpressionBalanceCapability?.CurrentState is PortraitImpressionBalanceState state)
                return state.Mode;
            return 0;
        }

        if (_vMBellerioManager.PhotoPortraitImpressionBalanceCapability?.CurrentState is PortraitImpressionBalanceState state2)
            return state2.Mode;
        return 0;
    }

    protected override PortraitImpressionBalanceDataSet GetStateFromString(string stateName)
    {
        // Expects exactly four fields, for example "1,2,-3,4", which gives live view mode 1, mode
        // 2, brightness -3 and hue 4. Any other count throws ArgumentException, and a field that
        // is not a number makes Parse throw.
        string[] stateComponents = stateName.Split(new char[] { ',' });
        if (stateComponents.Length == 4)
        {
            var liveViewMode = uint.Parse(stateComponents[0]);
            var mode = uint.Parse(stateComponents[1]);
            var brightness = int.Parse(stateComponents[2]);
            var hue = int.Parse(stateComponents[3]);
            return new PortraitImpressionBalanceDataSet(CurrentState, liveViewMode, mode, brightness, hue);
        }

        throw new ArgumentException();
    }

    protected override string GetStringValueFromState(PortraitImpressionBalanceDataSet state, CapabilityBase.CapabilityChangedSource source)
    {
        // Camera-side updates ignore the state's own mode fields. For example, in photo mode with
        // mode 2 selected, the output is "0,2," followed by the brightness and hue of the element
        // whose Mode is 2. If no element matches, it falls back to default(MAIDElementInfo).
        if (source == CapabilityBase.CapabilityChangedSource.CameraOrSDK)
        {
            var liveViewMode = _vMBellerioManager.IsMovieMode ? (uint)1 : (uint)0;
            uint mode = GetMode();
            var element = state.stElementInfo?.FirstOrDefault(x => x.Mode == mode) ?? default(MAIDElementInfo);
            return $"{liveViewMode},{mode},{element.Brightness},{element.Hue}";
        }
        else
        {
            return $"{state.LiveViewMode},{state.Mode},{state.Brightness},{state.Hue}";
        }
    }

}

/// <summary>
/// The class representing the portrait impression balance state.
/// </summary>
public class PortraitImpressionBalanceState : EnumCapabilityState<string>
{
    public PortraitImpressionBalanceState(string value, ICapabilityBase<string, string> capability)
        : base(value, capability)
    {
        // The value is split on "###" with empty parts dropped. The last part becomes the label
        // and the first part, if it parses, becomes Mode. For example, "2###Mode 2" gives Mode 2.
        // A value with no separator, such as "Off", serves as both parts, so Mode stays 0.
        var values = value?.Split(new string[] { "###" }, StringSplitOptions.RemoveEmptyEntries);
        State = values?.LastOrDefault();
        var modeStr = values?.FirstOrDefault();
        if (!string.IsNullOrWhiteSpace(modeStr))
        {
            if (uint.TryParse(modeStr, out var mode))
                Mode = mode;
        }
    }

    public override string State
    {
        get;
    }

    public string IconText
    {
        get
        {
            // Matches the label against the localized OFF and Mode1 to Mode3 strings and returns a
            // fixed token for each. Any other label is returned upper-cased, and a null label
            // gives null.
            if (State == null)
                return null;
            if (State.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PORTRAITIMPRESSIONVC_OFF)))
                return "OFF";
            if (State.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PORTRAITIMPRESSIONVC_MODE1)))
                return "Mode1";
            if (State.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PORTRAITIMPRESSIONVC_MODE2)))
                return "Mode2";
            if (State.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_PORTRAITIMPRESSIONVC_MODE3)))
                return "Mode3";
            return State?.ToUpper();
        }
    }

    public uint Mode
    {
        get;
    }
}

/// <summary>
/// The class representing the portrait impression balance capability.
/// </summary>
public class PortraitImpressionBalanceCapability : EnumCapabilityBase<string>
{

    /// <summary>
    /// The capability id comes from the caller, so this one class can back both the movie and the
    /// photo setting.
    /// </summary>
    public PortraitImpressionBalanceCapability(BellerioManager bellerioManager, eNkMAIDCapability capability) : base("PortraitImpressionBalance", bellerioManager, capability)
    {
    }

    protected override ICapabilityState<string, string> GetCapabilityFromState(string value) => new PortraitImpressionBalanceState(value, this);
}
}
