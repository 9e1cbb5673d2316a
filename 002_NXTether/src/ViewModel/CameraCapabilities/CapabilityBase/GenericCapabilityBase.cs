/*
 * Turns a camera value into a typed state through the subclass's GetStateFromString and
 * GetStringValueFromState, with the key looked up once in the constructor. OnCapabilityStateChange
 * and a successful SetState both end in Apply, which compares the text forms of the old and new
 * states and raises StateChanged only when they differ. SetIndex hands the index to SetState as
 * text, so an index takes effect only when the subclass's parser accepts that text.
 */
using System;
using System.Linq;
using NXTether.Model;

namespace NXTether.ViewModel.CameraCapabilities.CapabilityBase
{
    /// <summary>
    /// A capability whose value the subclass turns into a typed state and back into text. It is
    /// read through BellerioManager.GetCapability under the key that the camera layer's
    /// dictionaries give the capability: a number (UnsignedPtr) comes as the index, anything else
    /// as the first value. A number is written back as the index, a structured value as its text.
    /// </summary>
    public abstract class GenericCapabilityBase<T> : ObjectBase
    {
        #region Variable Declarations

        private readonly string _name;
        private readonly eNkMAIDDataType _dataType;
        private readonly bool _isRange;

        #endregion

        #region Ctor

        protected GenericCapabilityBase(BellerioManager bellerioManager, eNkMAIDCapability capability, eNkMAIDDataType dataType, bool isRange)
            : base(bellerioManager, capability)
        {
            // The key is null when neither dictionary holds the capability;
            // OnCapabilityStateChange then reports it unsupported without calling the camera
            // layer.
            _name = FindCapabilityName(bellerioManager, capability);
            _dataType = dataType;
            _isRange = isRange;
        }

        #endregion

        #region Properties

        public T CurrentState { get; private set; }

        #endregion

        #region Functions

        protected abstract T GetDefaultValue();

        protected abstract T GetStateFromString(string stateName);

        protected abstract string GetStringValueFromState(T state, CapabilityChangedSource source);

        public override void OnCapabilityStateChange()
        {
            int value = 0;
            string[] values = null;
            CapabilityIsSupported = _name != null && BellerioManager.GetCapability(out value, out values, _name) == eNkMAIDResult.kNkMAIDResult_NoError;

            // The default state is applied both when the read fails and when the subclass cannot
            // parse the camera's value.
            T state = GetDefaultValue();
            if (CapabilityIsSupported)
            {
                try
                {
                    // For UnsignedPtr the integer goes in as its decimal text, so 3 becomes "3";
                    // otherwise the first string is used, or null when there is none.
                    state = GetStateFromString(_dataType == eNkMAIDDataType.kNkMAIDDataType_UnsignedPtr ? value.ToString() : values?.FirstOrDefault());
                }
                catch (Exception)
                {
                    CapabilityIsSupported = false;
                }
            }
            Apply(state, CapabilityChangedSource.CameraOrSDK);
        }

        public override void SetState(string state, CapabilityChangedSource source)
        {
            T newState;
            try
            {
                newState = GetStateFromString(state);
            }
            catch (Exception)
            {
                RefreshCurrentStateBindings();
                return;
            }

            uint number;
            string text = GetStringValueFromState(newState, source);
            // An UnsignedPtr value is written only if its text parses as uint, and a range
            // capability passes the same number again as the second argument while others pass 0.
            // Other values go as text. Any failure refreshes the bindings instead of applying.
            bool written = IsFuctional && (_dataType == eNkMAIDDataType.kNkMAIDDataType_UnsignedPtr
                ? uint.TryParse(text, out number) && BellerioManager.SetCapability(_name, number, _isRange ? number : 0) == eNkMAIDResult.kNkMAIDResult_NoError
                : BellerioManager.SetCapability(_name, text) == eNkMAIDResult.kNkMAIDResult_NoError);
            if (written)
                Apply(newState, source);
            else
                RefreshCurrentStateBindings();
        }

        public override void SetIndex(int index, CapabilityChangedSource source = CapabilityChangedSource.CameraOrSDK)
        {
            SetState(index.ToString(), source);
        }

        public override void RefreshCurrentStateBindings()
        {
            OnPropertyChanged(nameof(CurrentState));
        }

        private void Apply(T state, CapabilityChangedSource source)
        {
            string oldValue = GetStringValueFromState(CurrentState, source);
            string newValue = GetStringValueFromState(state, source);
            // CurrentState is replaced even when the two texts match, but then no binding refresh
            // and no StateChanged follow.
            CurrentState = state;
            if (oldValue == newValue) return;
            RefreshCurrentStateBindings();
            OnStateChanged(oldValue, newValue, source);
        }

        #endregion
    }
}
