/*
 * The list of capability changes that the user made, each kept as a script: the key "###" plus the
 * capability's property name and the state text it was set to. The switching state tells which
 * way the last step went: adding a script sets it, and reverting the last script clears it. Undo
 * reverts only while it is set and redo re-adds only while it is clear, so an undo or redo that
 * sets a capability, and so comes back through the capability's change event, stops after one
 * step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NXTether.ViewModel
{
    public class SettingsManager
    {
        private readonly List<AddAction> _scripts = new List<AddAction>();
        private bool _switchingState;

        /// <summary>
        /// Number of scripts kept.
        /// </summary>
        public int Count => _scripts.Count;

        /// <summary>
        /// The script at <paramref name="index"/>, the oldest first.
        /// </summary>
        public AddAction this[int index] => _scripts[index];

        /// <summary>
        /// Adds a script from a key and a state text and sets the switching state.
        /// </summary>
        public void AddScript(Tuple<string, string> script)
        {
            _scripts.Add(new AddAction(script.Item1, script.Item2));
            _switchingState = true;
        }

        /// <summary>
        /// True after a script was added, false after one was reverted.
        /// </summary>
        public bool GetSwitchingState()
        {
            return _switchingState;
        }

        /// <summary>
        /// Drops the newest script, if any, and clears the switching state.
        /// </summary>
        public Task RevertSettings()
        {
            if (_scripts.Count > 0)
            {
                _scripts.RemoveAt(_scripts.Count - 1);
            }
            _switchingState = false;
            return Task.CompletedTask;
        }
    }
}
