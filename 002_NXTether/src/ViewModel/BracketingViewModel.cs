/*
 * Turns a set of camera capability objects into bindable properties for an automatic bracketing
 * panel: which frame and step options exist, which ones are selected, and two nine-slot rows of
 * labels for a bracketing scale. Each getter first reads the current bracketing type from
 * BracketingTypeCapability and compares it with localized labels to decide which frames and steps
 * capability applies. Nothing is cached, so every read reflects the capabilities as they are at
 * that moment. Changes go the other way through the index setters, which mark a state active on
 * the chosen capability, and through Capability_PropertyChanged, which re-raises notifications for
 * the derived properties when any capability reports a change. Static parsers turn the
 * capabilities' display strings into shot counts, bracketing sides and step sizes for the scale
 * builders.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using NXTether.Model;
using NXTether.ViewModel.CameraCapabilities;

namespace NXTether.ViewModel
{
    /// <summary>
    /// The only state held here is the nine capability references, and every derived value is
    /// recomputed on each get. The three exposure and flash types share BracketingFramesCapability
    /// and BracketingStepsCapability. White balance uses the same frames capability but
    /// WBBracketingStepsCapability, and ADL uses its own frames and steps capabilities. Any other
    /// or missing type yields null, -1, 0 or false depending on the property.
    /// </summary>
    public class BracketingViewModel : INotifyPropertyChanged
    {
        #region constructor
        /// <summary>
        /// Stores the capabilities and subscribes to their change events, so each capability holds
        /// a reference to this instance through the handler. Every argument is dereferenced by the
        /// subscriptions below, so passing null throws NullReferenceException during construction.
        /// </summary>
        public BracketingViewModel(
            AutoBracketingCapability autoBracketingCapability,
            BracketingTypeCapability bracketingTypeCapability,
            BracketingFramesCapability bracketingFramesCapability,
            ADLBracketingFramesCapability aDLBracketingFramesCapability,
            BracketingShootCountCapability bracketingShootCountCapability,
            BracketingStepsCapability bracketingStepsCapability,
            WBBracketingStepsCapability wBBracketingStepsCapability,
            ADLBracketingStepsCapability aDLBracketingStepsCapability,
            BracketingOrderCapability bracketingOrderCapability
        )
        {
            this.AutoBracketingCapability = autoBracketingCapability;
            this.BracketingTypeCapability = bracketingTypeCapability;
            this.BracketingFramesCapability = bracketingFramesCapability;
            this.ADLBracketingFramesCapability = aDLBracketingFramesCapability;
            this.BracketingShootCountCapability = bracketingShootCountCapability;
            this.BracketingStepsCapability = bracketingStepsCapability;
            this.WBBracketingStepsCapability = wBBracketingStepsCapability;
            this.ADLBracketingStepsCapability = aDLBracketingStepsCapability;
            this.BracketingOrderCapability = bracketingOrderCapability;

            // Every capability change goes to one handler, which uses the property name to decide
            // which derived properties to re-announce.
            this.BracketingTypeCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.BracketingFramesCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.ADLBracketingFramesCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.AutoBracketingCapability.PropertyChanged += this.Capability_PropertyChanged;

            this.AutoBracketingCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.BracketingTypeCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.BracketingFramesCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.ADLBracketingFramesCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.BracketingShootCountCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.BracketingStepsCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.WBBracketingStepsCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.ADLBracketingStepsCapability.PropertyChanged += this.Capability_PropertyChanged;
            this.BracketingOrderCapability.PropertyChanged += this.Capability_PropertyChanged;
        }

        /// <summary>
        /// Dispatches on the capability's property name and ignores the sender, so a change in any
        /// capability refreshes every derived property in the matching group. A new derived
        /// property that depends on capability state must be added to the right group here, or
        /// bound controls keep showing its old value.
        /// </summary>
        private void Capability_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new current or available state can change the bracketing type, the option lists
            // and the selections all at once, so everything the view binds to is re-announced.
            if (e.PropertyName == "CurrentState" || e.PropertyName == "AvailableStates")
            {
                this.OnPropertyChanged("Frames");
                this.OnPropertyChanged("SelectedFrame");
                this.OnPropertyChanged("SelectedFrameIndex");
                this.OnPropertyChanged("BracketingShots");
                this.OnPropertyChanged("Steps");
                this.OnPropertyChanged("SelectedStep");
                this.OnPropertyChanged("SelectedStepIndex");
                this.OnPropertyChanged("StateText");
                this.OnPropertyChanged("ShowFlashIcon");
                this.OnPropertyChanged("HasStateText");
                this.OnPropertyChanged("FrameTitle");
                this.OnPropertyChanged("CorrectionStepLabel");
                this.OnPropertyChanged("StepTitle");
                this.OnPropertyChanged("BottomItems");
                this.OnPropertyChanged("TopItems");
                this.OnPropertyChanged("StepsApplicable");
                this.OnPropertyChanged("FrameIsFunctional");
                this.OnPropertyChanged("StepIsFunctional");
            }
            else if (e.PropertyName == "SelectedStep" || e.PropertyName == "SelectedFrame")
            {
                // A changed selection leaves the option lists as they are but moves the shot count
                // and both scale rows, so only those three are refreshed.
                this.OnPropertyChanged("BottomItems");
                this.OnPropertyChanged("TopItems");
                this.OnPropertyChanged("BracketingShots");
            }
            else if (e.PropertyName == "IsFuctional")
            {
                // The functional flags are forwarded under this class's own names; the string must
                // match the capability's property name "IsFuctional" exactly or these never
                // refresh.
                this.OnPropertyChanged("FrameIsFunctional");
                this.OnPropertyChanged("StepIsFunctional");
            }            
        }
        #endregion

        #region properties
        /// <summary>
        /// The capabilities are read-only, set once in the constructor, and public so the view can
        /// bind to them directly.
        /// </summary>
        public AutoBracketingCapability AutoBracketingCapability { get; }
        public BracketingTypeCapability BracketingTypeCapability { get; }
        public BracketingFramesCapability BracketingFramesCapability { get; }
        public ADLBracketingFramesCapability ADLBracketingFramesCapability { get; }
        public BracketingShootCountCapability BracketingShootCountCapability { get; }
        public BracketingStepsCapability BracketingStepsCapability { get; }
        public WBBracketingStepsCapability WBBracketingStepsCapability { get; }
        public ADLBracketingStepsCapability ADLBracketingStepsCapability { get; }
        public BracketingOrderCapability BracketingOrderCapability { get; }
        /// <summary>
        /// Title, AutoBracketingSetLabel and FramesSettingLabel are fixed localized captions that
        /// do not depend on any capability.
        /// </summary>
        public string Title
        {
            get
            {
                return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_TITLE);
            }
        }
        public string AutoBracketingSetLabel
        {
            get
            {
                return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_TITLE);
            }
        }
        public string FramesSettingLabel
        {
            get
            {
                return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_TITLE);
            }
        }
        /// <summary>
        /// Matched against the localized ADL label: ADL shows the amount caption, and every other
        /// type, including an unset one, gets the increment caption.
        /// </summary>
        public string CorrectionStepLabel
        {
            get
            {
                if (this.BracketingTypeCapability?.CurrentState?.State?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) ?? false)
                {
                    return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_AMOUNT_TITLE);
                }
                else
                {
                    return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_INCREMENT_TITLE);
                }
            }
        }
        /// <summary>
        /// Chooses the caption for the frames control from the bracketing type: one caption for the
        /// three exposure and flash types, a white balance caption, the ADL title, or an empty
        /// string when the type is unknown.
        /// </summary>
        public string FrameTitle
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_CORRECTIONWIDTH_TITLE);
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_WB_CORRECTIONWIDTH_TITLE);
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ACTIVE_D_LIGHTINGVC_TITLE);
                }
                else
                {
                    return String.Empty;
                }
            }
        }
        /// <summary>
        /// Always returns the shooting order caption, whatever the bracketing type.
        /// </summary>
        public string StepTitle
        {
            get
            {
                return BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOOTINGORDER_TITLE);
            }
        }
        /// <summary>
        /// Returns ValidStates of the frames capability for the current type, with white balance
        /// sharing the exposure frames list. Returns null when the type matches none of the five
        /// labels, which leaves a bound list empty.
        /// </summary>
        public ReadOnlyCollection<CameraCapabilities.CapabilityBase.ICapabilityState<string, string>> Frames
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    return this.BracketingFramesCapability?.ValidStates;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingFramesCapability?.ValidStates;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Returns AvailableStates, not ValidStates, of the matching steps capability. The return
        /// type is object so one property can hand back the list of whichever of the three steps
        /// capabilities applies.
        /// </summary>
        public object Steps
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    // AE plus flash, AE only and flash only all draw their step options from the
                    // same capability.
                    return this.BracketingStepsCapability?.AvailableStates;
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    return this.WBBracketingStepsCapability?.AvailableStates;
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingStepsCapability?.AvailableStates;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// ADL is the only type that restricts steps: there, a step choice is offered only when the
        /// selected frame option parses to two shots. Every non-ADL type, and an unknown type,
        /// counts as applicable.
        /// </summary>
        public bool StepsApplicable
        {
            get
            {
                // Parse frames
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) ?? false)
                {
                    // ParseAdlFrames reads the leading digit of the frame label. A label that
                    // starts with "3" gives 3 and hides steps, and a missing frame gives 0 and
                    // hides them as well.
                    ParseAdlFrames(this.SelectedFrame?.State, out int shots);

                    // Steps applicable only in two shots mode for ADL
                    if (shots != 2)
                    {
                        return false;
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// The current frames state for the active type. SelectedFrameIndex is the writable
        /// counterpart the view uses to change it.
        /// </summary>
        public CameraCapabilities.CapabilityBase.ICapabilityState<string, string> SelectedFrame
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    return this.BracketingFramesCapability.CurrentState;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingFramesCapability?.CurrentState;
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// The shot count parsed from the current frame label of the type's frames capability. Both
        /// parsers return values from 0 to 9, so the conversion to uint cannot fail; an unknown
        /// type or an unparsed label gives 0. For example, the localized "both 5" label gives 5,
        /// and an ADL label whose first character is 4 gives 4.
        /// </summary>
        public uint BracketingShots
        {
            get
            {
                // Parse frames
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    ParseNonAdlFrames(this.BracketingFramesCapability?.CurrentState?.State, out int shots, out string side);
                    return Convert.ToUInt32(shots);
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    ParseAdlFrames(this.ADLBracketingFramesCapability?.CurrentState?.State, out int shots);
                    return Convert.ToUInt32(shots);
                }

                return 0u;
            }
        }
        /// <summary>
        /// Returns null whenever StepsApplicable is false, so in ADL with a frame count other than
        /// two the step control shows no selection.
        /// </summary>
        public object SelectedStep
        {
            get
            {
                // Checked before the type lookup, so an ADL frame count of three to five hides the
                // step selection even though a current step exists.
                if (!this.StepsApplicable)
                {
                    return null;
                }

                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    return this.BracketingStepsCapability?.CurrentState;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    return this.WBBracketingStepsCapability?.CurrentState;
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingStepsCapability?.CurrentState;
                }

                return null;
            }
        }

        /// <summary>
        /// The position of the current frames state inside ValidStates, found with IndexOf. Returns
        /// -1 when the capability or its list is missing, when the current state is not in the
        /// list, or when the type is unknown.
        /// </summary>
        public int SelectedFrameIndex
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    return this.BracketingFramesCapability?.ValidStates?.IndexOf(this.BracketingFramesCapability?.CurrentState) ?? -1;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingFramesCapability?.ValidStates?.IndexOf(this.ADLBracketingFramesCapability?.CurrentState) ?? -1;
                }
                else
                {
                    return -1;
                }
            }
            // The setter does not assign CurrentState. It flags the chosen state as active and
            // leaves the capability to update itself and report the change. An index outside the
            // list, a negative index or an unknown type is ignored.
            set
            {
                //Write new value to current state
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    // Checks the bounds against the same ValidStates list that Frames exposes, so
                    // the index from the bound selector points at the item it displayed.
                    if (this.BracketingFramesCapability?.ValidStates != null && value >= 0 && value < this.BracketingFramesCapability.ValidStates.Count)
                    {
                        this.BracketingFramesCapability.ValidStates[value].IsActiveState = true;
                    }
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    if(this.ADLBracketingFramesCapability?.ValidStates != null && value >= 0 && value < this.ADLBracketingFramesCapability?.ValidStates?.Count)
                    {
                        this.ADLBracketingFramesCapability.ValidStates[value].IsActiveState = true;
                    }
                }

                // Raised even when nothing was written, so a bound selector re-reads the getter
                // and returns to the index the capability really holds.
                this.OnPropertyChanged("SelectedFrameIndex");
            }
        }

        /// <summary>
        /// Works like SelectedFrameIndex but for steps: it uses each steps capability's own
        /// SelectedStateIndex and returns -1 whenever steps are not applicable.
        /// </summary>
        public int SelectedStepIndex
        {
            get
            {
                if (!this.StepsApplicable)
                {
                    return -1;
                }

                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    // Relies on the capability's SelectedStateIndex rather than an IndexOf search,
                    // so the index is whatever that capability reports for its current state.
                    return this.BracketingStepsCapability?.SelectedStateIndex ?? -1;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    return this.WBBracketingStepsCapability?.SelectedStateIndex ?? -1;
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingStepsCapability?.SelectedStateIndex ?? -1;
                }
                else
                {
                    return -1;
                }
            }
            // Writes are dropped while steps are not applicable, so a selector showing -1 cannot
            // change the ADL step for three-to-five-shot frames.
            set
            {
                // Steps not applicable
                if (!this.StepsApplicable)
                {
                    return;
                }

                //Write new value to current state
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    // Checks the bounds against AvailableStates, the list Steps exposes, so the
                    // selector's index maps to the item it showed.
                    if(this.BracketingStepsCapability?.AvailableStates != null && value >= 0 && value < this.BracketingStepsCapability?.AvailableStates?.Count)
                    {
                        this.BracketingStepsCapability.AvailableStates[value].IsActiveState = true;
                    }
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    if(this.WBBracketingStepsCapability?.AvailableStates != null && value >= 0 && value < this.WBBracketingStepsCapability?.AvailableStates?.Count)
                    {
                        this.WBBracketingStepsCapability.AvailableStates[value].IsActiveState = true;
                    }
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    if(this.ADLBracketingStepsCapability?.AvailableStates != null && value >= 0 && value < this.ADLBracketingStepsCapability?.AvailableStates?.Count)
                    {
                        this.ADLBracketingStepsCapability.AvailableStates[value].IsActiveState = true;
                    }
                }

                // As with frames, always raised so the selector resyncs with the getter after an
                // ignored write.
                this.OnPropertyChanged("SelectedStepIndex");
            }
        }

        /// <summary>
        /// The short badge text for the scale. It returns "OFF" only when the auto bracketing
        /// capability reports false; a missing capability is not treated as off and falls through
        /// to the type checks. Flash only gives null, and so does any unrecognized type.
        /// </summary>
        public string StateText
        {
            get
            {
                // Off
                if (this.AutoBracketingCapability?.CurrentState == false)
                {
                    // The badge texts are fixed literals, not localized strings like the captions.
                    return "OFF";
                }

                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true
                )
                {
                    return "AE";
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true)
                {
                    return null;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    return "WB";
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return "ADL";
                }

                return null;
            }
        }

        /// <summary>
        /// Reports IsFuctional from the frames capability used by the active type, or false for an
        /// unknown type. It is refreshed through the "IsFuctional" branch of
        /// Capability_PropertyChanged.
        /// </summary>
        public bool FrameIsFunctional
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    return this.BracketingFramesCapability.IsFuctional;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingFramesCapability.IsFuctional;
                }
                return false;
            }
        }

        /// <summary>
        /// The same selection as FrameIsFunctional, but for steps, with white balance and ADL
        /// reading their own steps capabilities.
        /// </summary>
        public bool StepIsFunctional
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    return this.BracketingStepsCapability.IsFuctional;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    return this.WBBracketingStepsCapability.IsFuctional;
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    return this.ADLBracketingStepsCapability.IsFuctional;
                }
                return false;
            }
        }

        /// <summary>
        /// Builds the nine value labels shown above the shot numbers, with index 4 as the centre.
        /// It reads BottomItems first and, for the exposure and white balance types, leaves a slot
        /// empty wherever BottomItems has no shot, which keeps the two rows aligned. BottomItems
        /// must therefore never read TopItems, or the two getters would call each other without
        /// end.
        /// </summary>
        public string[] TopItems
        {
            get
            {
                if (this.AutoBracketingCapability?.CurrentState == false)
                {
                    // When auto bracketing is off, all nine slots are empty and no capability is
                    // parsed.
                    return Enumerable.Repeat<string>(String.Empty, 9).ToArray();
                }

                var topArray = Enumerable.Repeat<string>(String.Empty, 9).ToArray();
                var bottomArray = this.BottomItems;

                // Index 4 is the centre of the nine-slot scale, and the loops below walk up to
                // four slots either side of it.
                int middleIndex = 4;
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                )
                {
                    // Exposure labels put "0.0" at the centre, negative values in slots to the
                    // right and positive values in slots to the left. Each value is a multiple of
                    // the step size parsed from the Value of the current steps state.
                    topArray[middleIndex] = "0.0";
                    ParseNonAdlSteps(this.BracketingStepsCapability?.CurrentState?.Value, out double stepSize);

                    // A step that cannot be parsed gives 0, so only the centre label remains.
                    if (stepSize > 0)
                    {
                        for (int iter = 1; iter <= middleIndex; iter++)
                        {
                            // Example with "1/3": the step is 0.33, so iter 1 rounds to 0.3 and
                            // produces "-0.3" and "+0.3". Iter 3 gives 0.99, which rounds to 1;
                            // its text has no dot, so ".0" is appended to make "-1.0" and "+1.0".
                            double valToShow = Math.Round((stepSize * iter), 1);

                            // Splitting the text on the dot separates whole numbers, which need
                            // ".0" appended, from values that already show a decimal part.
                            var display = valToShow.ToString(CultureInfo.InvariantCulture).Split(new char[] { '.' });
                            if (String.IsNullOrEmpty(bottomArray[middleIndex + iter]) == false)
                            {
                                if (display.Length == 1)
                                {
                                    topArray[middleIndex + iter] = String.Format(CultureInfo.InvariantCulture, "-{0}.0", valToShow);
                                }
                                else
                                {
                                    topArray[middleIndex + iter] = String.Format(CultureInfo.InvariantCulture, "-{0}", valToShow);
                                }
                            }
                            else
                            {
                                topArray[middleIndex + iter] = String.Empty;
                            }

                            if (String.IsNullOrEmpty(bottomArray[middleIndex - iter]) == false)
                            {
                                if (display.Length == 1)
                                {
                                    topArray[middleIndex - iter] = String.Format(CultureInfo.InvariantCulture, "+{0}.0", valToShow);
                                }
                                else
                                {
                                    topArray[middleIndex - iter] = String.Format(CultureInfo.InvariantCulture, "+{0}", valToShow);
                                }
                            }
                            else
                            {
                                topArray[middleIndex - iter] = String.Empty;
                            }
                        }
                    }
                }
                else if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true)
                {
                    topArray[middleIndex] = "0.0";
                    // White balance reads the step size from the State of the WB steps capability
                    // and converts it to an integer with Convert.ToInt32, which rounds to the
                    // nearest integer and sends ties to the even one, so 2.5 becomes 2.
                    ParseNonAdlSteps(this.WBBracketingStepsCapability?.CurrentState?.State, out double stepSize);
                    int stepSizeInt = Convert.ToInt32(stepSize);

                    // Example with step 2 and shots at slots 3, 4 and 5: slot 3 gives "B2", slot 5
                    // gives "A2", and slot 4, with an empty prefix and a zero distance, gives "0".
                    // Slots with no shot keep their empty text.
                    for (int iter = 0; iter < 9; iter++)
                    {
                        if (String.IsNullOrWhiteSpace(bottomArray.Length > iter ? bottomArray[iter] : String.Empty) == false)
                        {
                            // Slots to the right of the centre get the "A" prefix, slots to the
                            // left get "B", and the centre gets none.
                            var blueAmber = iter - middleIndex > 0 ? "A" : iter == middleIndex ? String.Empty : "B";
                            int value = Math.Abs((middleIndex - iter) * stepSizeInt);
                            // The value is the distance from the centre in slots multiplied by the
                            // whole step, so it grows by one step per slot outwards.
                            topArray[iter] = String.Format("{0}{1}", blueAmber, value).Trim();
                        }
                    }
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    // ADL labels: slot 0 starts with the off label, which matches the first shot
                    // BottomItems places at slot 0. The remaining shots use the even slots 2, 4, 6
                    // and 8.
                    topArray[0] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_OFF);

                    var selectedAdlSteps = this.ADLBracketingStepsCapability?.CurrentState?.Value;
                    var selectedAdlFrame = this.ADLBracketingFramesCapability?.CurrentState?.Value;
                    // The shot count comes from SelectedFrame's State, while selectedAdlFrame uses
                    // the Value of the same current ADL frames state.
                    ParseAdlFrames(this.SelectedFrame?.State, out int shots);

                    // Nothing beyond the off label is shown until a step value is selected and the
                    // steps list exists, even for three to five shots, where the labels do not
                    // depend on the step.
                    if (this.ADLBracketingStepsCapability?.AvailableStates != null &&
                        String.IsNullOrEmpty(selectedAdlSteps) == false
                        )
                    {
                        switch (shots)
                        {
                            // With two shots only the chosen level is labelled, at the slot that
                            // matches its strength: low at 2, auto and normal at 4, high at 6, and
                            // the extra-high levels at 8. BottomItems places shot "2" at the same
                            // slot.
                            case 2:
                                if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_AUTO)) == true)
                                {
                                    topArray[4] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_AUTO);
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW)) == true)
                                {
                                    topArray[2] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW);
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL)) == true)
                                {
                                    topArray[4] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL);
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_HIGH)) == true)
                                {
                                    topArray[6] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_HIGH);
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH)) == true)
                                {
                                    topArray[8] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH);
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH1)) == true)
                                {
                                    topArray[8] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH1);
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH2)) == true)
                                {
                                    topArray[8] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH2);
                                }
                                break;
                            // Three, four and five shots fill the levels from low upwards in fixed
                            // slots, one level for each shot after the first.
                            case 3:
                                topArray[2] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW);
                                topArray[4] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL);
                                break;
                            case 4:
                                topArray[2] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW);
                                topArray[4] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL);
                                topArray[6] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_HIGH);
                                break;
                            case 5:
                                topArray[2] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW);
                                topArray[4] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL);
                                topArray[6] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_HIGH);
                                topArray[8] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH1);

                                // Five shots show EXTRAHIGH1 at slot 8 unless the steps list
                                // offers a plain EXTRAHIGH option, in which case that label is
                                // used.
                                foreach (var item in this.ADLBracketingStepsCapability.AvailableStates)
                                {
                                    if (item?.Value?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH)) == true)
                                    {
                                        topArray[8] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH);
                                        break;
                                    }
                                }

                                // For this five-shot frame option the row starts at low instead of
                                // off and ends at EXTRAHIGH2, moving every level one position left
                                // and overriding the labels set above. The shot numbers in
                                // BottomItems stay where they were.
                                if (selectedAdlFrame?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_SHOTS_EXTRAHIGH_5)) == true)
                                {
                                    topArray[0] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW);
                                    topArray[2] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL);
                                    topArray[4] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_HIGH);
                                    topArray[6] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH1);
                                    topArray[8] = BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH2);
                                }

                                break;
                        }
                    }
                }

                return topArray;
            }
        }

        /// <summary>
        /// Builds the nine shot-order numbers for the scale as strings, with empty slots where no
        /// frame is taken and index 4 as the centre. Lower indices hold the plus side and higher
        /// indices the minus side, which matches how TopItems assigns its "+" and "-" labels.
        /// </summary>
        public string[] BottomItems
        {
            get
            {
                if (this.AutoBracketingCapability.CurrentState == false)
                {
                    return Enumerable.Repeat<string>(String.Empty, 9).ToArray();
                }

                var bottomArray = Enumerable.Repeat<string>(String.Empty, 9).ToArray();
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true ||
                    bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_WB)) == true
                )
                {
                    // The shot count and side come from the label of the selected frame. An empty
                    // label gives no side and zero shots, which leaves only the "1" at the centre.
                    ParseNonAdlFrames(this.SelectedFrame?.State, out int shots, out string side);

                    int middleIndex = 4;
                    // The first shot always starts at the centre. The order branches below fill in
                    // the rest, and the order-1 branch may overwrite the centre.
                    bottomArray[middleIndex] = "1";

                    int middle = 0;
                    int forwardCounter = 1;
                    int backwardCounter = 0;
                    int step = 0;
                    // The order index is used as it is: 0 and 1 are handled, and any other value
                    // leaves only the centre shot.
                    int shootingOrder = this.BracketingOrderCapability.SelectedStateIndex;
                    // Order 0 starts at the centre. Each non-centre frame i goes to slot 4 +
                    // middle - step*i, and the numbers count on from backwardCounter. Example for
                    // "both" with 5 shots: middle is 2, so i = 0, 1, 3 and 4 land in slots 6, 5, 3
                    // and 2 with numbers 2, 3, 4 and 5, giving 5 4 1 3 2 across slots 2 to 6.
                    if (shootingOrder == 0)
                    {
                        switch (side)
                        {
                            case "plus":
                                // Plus side with 3 shots: i = 1 and 2 go to slots 3 and 2 with
                                // numbers 2 and 3, so the shots move left from the centre in
                                // order.
                                backwardCounter = forwardCounter + 1;
                                step = 1;
                                break;
                            case "minus":
                                // Minus side counts down: with 3 shots, i = 1 and 2 go to slots 5
                                // and 6 and receive 3 and 2, so the row reads 1 3 2 from the
                                // centre outwards.
                                backwardCounter = shots;
                                step = -1;
                                break;
                            case "both":
                                backwardCounter = forwardCounter + 1;
                                step = 1;
                                middle = shots / 2;
                                break;
                        }

                        // The frame whose i equals middle is skipped because it is the centre shot
                        // already set to "1". For the one-sided cases middle stays 0.
                        for (int i = 0; i < shots; i++)
                        {
                            if (i != middle)
                            {
                                bottomArray[middleIndex + (middle - (step * i))] = backwardCounter.ToString();
                                backwardCounter += step;
                            }
                        }
                    }
                    else if (shootingOrder == 1)
                    {
                        // Order 1 numbers every frame strictly in sequence from one end of the
                        // range, overwriting the centre "1".
                        switch (side)
                        {
                            case "plus":
                                backwardCounter = 1; // goes from 1 till the formax value (shot)
                                // With three shots, slots 4, 3 and 2 receive 1, 2 and 3. One-sided
                                // labels give at most three shots, so the walk never goes below
                                // slot 2.
                                forwardCounter = middleIndex;
                                while (backwardCounter <= shots)
                                {
                                    bottomArray[forwardCounter] = backwardCounter.ToString();
                                    forwardCounter--;
                                    backwardCounter++;
                                }
                                break;
                            case "minus":
                                backwardCounter = shots; // max value (shots) to 1
                                // With three shots, slots 4, 5 and 6 receive 3, 2 and 1, so the
                                // last shot sits at the centre.
                                forwardCounter = middleIndex;
                                while (backwardCounter > 0)
                                {
                                    bottomArray[forwardCounter] = backwardCounter.ToString();
                                    forwardCounter++;
                                    backwardCounter--;
                                }
                                break;
                            case "both":
                                // Both sides start at the far minus end. With 5 shots middle is 2,
                                // so slots 6 down to 2 receive 1 to 5; with 9 shots, slots 8 down
                                // to 0 receive 1 to 9.
                                backwardCounter = 1;
                                middle = shots / 2;
                                forwardCounter = middleIndex + middle; // (middle (shot/2)) until 1
                                while (backwardCounter <= shots)
                                {
                                    bottomArray[forwardCounter] = backwardCounter.ToString();
                                    forwardCounter--;
                                    backwardCounter++;
                                }
                                break;
                        }
                    }
                }
                else if(bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_ADLBRACKETING)) == true)
                {
                    // ADL places the first shot at slot 0, where TopItems shows the off label, and
                    // the later shots at the even slots that TopItems labels.
                    bottomArray[0] = "1";

                    var selectedAdlSteps = this.ADLBracketingStepsCapability?.CurrentState?.Value;
                    ParseAdlFrames(this.SelectedFrame?.State, out int shots);

                    // As in TopItems, later shots appear only once a step value is selected.
                    if (this.ADLBracketingStepsCapability.AvailableStates != null &&
                        String.IsNullOrEmpty(selectedAdlSteps) == false
                        )
                    {
                        switch (shots)
                        {
                            case 2:
                                // With two shots, shot "2" goes at the slot of the chosen level,
                                // using the same mapping as TopItems. An unmatched level leaves
                                // topIndex at -1, which the check below skips, so only shot 1
                                // shows.
                                int topIndex = -1;
                                if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_AUTO)) == true)
                                {
                                    topIndex = 4;
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_LOW)) == true)
                                {
                                    topIndex = 2;
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_NORMAL)) == true)
                                {
                                    topIndex = 4;
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_HIGH)) == true)
                                {
                                    topIndex = 6;
                                }
                                else if (selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH)) == true ||
                                         selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH1)) == true ||
                                         selectedAdlSteps?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_ADLBRACKETINGVC_STEPS_EXTRAHIGH2)) == true
                                         )
                                {
                                    topIndex = 8;
                                }
                                else
                                {
                                    topIndex = -1;
                                }

                                if (topIndex > 0)
                                {
                                    bottomArray[topIndex] = "2";
                                }
                                break;
                            // For three to five shots the numbers follow the fixed level slots 2,
                            // 4, 6 and 8 in order, matching the levels TopItems writes there.
                            case 3:
                                bottomArray[2] = "2";
                                bottomArray[4] = "3";
                                break;
                            case 4:
                                bottomArray[2] = "2";
                                bottomArray[4] = "3";
                                bottomArray[6] = "4";
                                break;
                            case 5:
                                bottomArray[2] = "2";
                                bottomArray[4] = "3";
                                bottomArray[6] = "4";
                                bottomArray[8] = "5";
                                break;
                        }
                    }
                }

                return bottomArray;
            }
        }

        /// <summary>
        /// The flash icon appears for AE plus flash and for flash only unless auto bracketing is
        /// explicitly off; a missing auto bracketing capability counts as on.
        /// </summary>
        public bool ShowFlashIcon
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                if (this.AutoBracketingCapability?.CurrentState != false &&
                    (bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_AEFLASH)) == true ||
                     bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == true
                    )
                )
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// True when bracketing is off, so that "OFF" shows, or when a type is set and it is not
        /// flash only. A null type makes the comparison null rather than false, so the text is
        /// hidden in that case too.
        /// </summary>
        public bool HasStateText
        {
            get
            {
                var bracketingType = this.BracketingTypeCapability?.CurrentState?.State;
                return this.AutoBracketingCapability?.CurrentState == false ||
                        bracketingType?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SET_FLASHONLY)) == false;
            }
        }
        #endregion

        /// <summary>
        /// Maps a localized frame option label to a shot count and to the side of the centre the
        /// extra frames fall on. Each one-sided option has a white balance variant label that maps
        /// to the same result; for example, the "minus 3" label and its WB variant both give 3 and
        /// "minus".
        /// </summary>
        public static void ParseNonAdlFrames(string state, out int frames, out string side)
        {
            // Empty input gives an empty side, which matches no case in BottomItems. An
            // unrecognized label further down gives side "both" with zero frames. Both outcomes
            // produce only the centre shot.
            if (String.IsNullOrWhiteSpace(state))
            {
                frames = 0;
                side = String.Empty;
                return;
            }

            if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_BOTH3)) == true)
            {
                frames = 3;
                side = "both";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_BOTH5)) == true)
            {
                frames = 5;
                side = "both";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_BOTH7)) == true)
            {
                frames = 7;
                side = "both";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_BOTH9)) == true)
            {
                frames = 9;
                side = "both";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_MINUS2)) == true ||
                     state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_MINUS2_WB)) == true
                )
            {
                frames = 2;
                side = "minus";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_MINUS3)) == true ||
                     state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_MINUS3_WB)) == true
                )
            {
                frames = 3;
                side = "minus";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_PLUS2)) == true ||
                     state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_PLUS2_WB)) == true
                )
            {
                frames = 2;
                side = "plus";
            }
            else if (state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_PLUS3)) == true ||
                     state?.Equals(BellerioManager.GetLocalizedString(IDS_ENUM.IDS_AUTOBRACKETINGVC_SHOTS_PLUS3_WB)) == true
                )
            {
                frames = 3;
                side = "plus";
            }
            else
            {
                // Not the options we are looking for
                frames = 0;
                side = "both";
            }
        }

        /// <summary>
        /// Reads an ADL frame count from the first character of the label after trimming.
        /// Whitespace-only input returns early, so the trimmed string always has at least one
        /// character for Substring. A first character that is not a digit gives 0, so results stay
        /// between 0 and 9.
        /// </summary>
        public static void ParseAdlFrames(string state, out int shots)
        {
            if (String.IsNullOrWhiteSpace(state))
            {
                // Null, empty and whitespace labels all count as zero shots, which makes
                // StepsApplicable false in ADL.
                shots = 0;
                return;
            }

            //First character is the number of frames
            if (Int32.TryParse(state?.Trim()?.Substring(0, 1), out shots) == false)
            {
                shots = 0;
            }
        }

        /// <summary>
        /// Turns a step label into a numeric step size. A plain number is parsed directly, a
        /// fraction is divided and rounded to two decimals, and a zero denominator yields the
        /// numerator. For example, "2/3" gives 0.67, "1.0" gives 1 and "1/0" gives 1; anything
        /// unparsable gives 0, which TopItems treats as no step.
        /// </summary>
        private static void ParseNonAdlSteps(string state, out double stepSize)
        {
            if (String.IsNullOrEmpty(state))
            {
                stepSize = 0;
                return;
            }

            // Form 1.5/3
            var split = state.ToLower().Split(new char[] { '/' });
            if (split.Length == 1)
            {
                // A single part that is not a number, such as a word label, falls back to 0.
                stepSize = double.TryParse(split[0], out double result) ? result : 0;
            }
            else if (split.Length >= 2 && double.TryParse(split[0], out double numerator) && double.TryParse(split[1], out double denominator))
            {
                // Parts after the second are ignored, so "1/3/9" also gives 0.33.
                stepSize = denominator == 0 ? numerator : Math.Round(numerator / denominator, 2);
            }
            else
            {
                stepSize = 0;
            }
        }

        /// <summary>
        /// Raised by the index setters and, on behalf of the derived properties, by
        /// Capability_PropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every caller in this class passes the property name explicitly. The CallerMemberName
        /// default applies only when the method is called from a member without an argument.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // The null-conditional invoke means a call with no subscribers does nothing, and a new
            // event args object is created for each notification.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
