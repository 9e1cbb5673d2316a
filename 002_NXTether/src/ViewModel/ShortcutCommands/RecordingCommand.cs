/*
 * Keyboard command that starts or stops movie recording on VMBellerioManager, using shortcut
 * settings inherited from ShortCutSettings. It re-raises CanExecuteChanged whenever one of the
 * manager properties that CanExecute reads changes, so bound inputs re-query it. The shortcut is
 * stored in one app setting as pipe-separated tokens: a Checked or Unchecked flag, then any of
 * Alt, Ctrl and Shift, and the key or Null last. SaveToConfguration writes that string, and
 * RestoreFromConfiguration parses it back.
 */
using System.Configuration;
using System.Linq;
using System.Text;
using System.Windows.Input;

namespace NXTether.ViewModel.ShortcutCommands
{
	public class RecordingCommand : ShortCutSettings,  ICommand
	{
		private readonly VMBellerioManager _vMBellerioManager;

		public RecordingCommand(VMBellerioManager vMBellerioManager)
		{
			_vMBellerioManager = vMBellerioManager;
			_vMBellerioManager.PropertyChanged += VMBellerioManager_PropertyChanged;
		}

		

		private void VMBellerioManager_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(_vMBellerioManager.IsShootingAreaEnabled) || e.PropertyName == nameof(_vMBellerioManager.IsRecording) || e.PropertyName == nameof(_vMBellerioManager.IsMovieMode))
				CanExecuteChanged?.Invoke(this,null);
		}

		public event System.EventHandler CanExecuteChanged;

		public bool CanExecute(object c)
		{
			// Needs movie mode; while recording it stays enabled so recording can always be
			// stopped, otherwise the shooting area must be enabled to start.
			return _vMBellerioManager.IsMovieMode && (_vMBellerioManager.IsRecording || _vMBellerioManager.IsShootingAreaEnabled);
		}

		public void Execute(object parameter)
		{
			// Does nothing while the shortcut is switched off; stopping is never blocked, but
			// starting is skipped while SuppressAllControls is set.
			if (UseShortCutKey)
			{
				if (!_vMBellerioManager.IsRecording)
				{
					if (!_vMBellerioManager.SuppressAllControls)
					{
						_vMBellerioManager.IsRecording = true;
					}
				}
				else
				{
					_vMBellerioManager.IsRecording = false;
				}
			}
		}

		public void RestoreFromConfiguration(Configuration configuration)
		{
			try
			{
				// A missing setting throws here, before the reset below, so the current values
				// then stay untouched.
				var settings = configuration.AppSettings.Settings["ShortCut_VideRecording"].Value;

				UseAltModifier = false;
				UseCtrlModifier = false;
				UseShiftModifier = false;
				Key = null;

				var settingsArray = settings.ToString().Split('|');
                // A value without any pipe leaves the modifiers off and Key null but keeps
                // UseShortCutKey as it was.
                if (settingsArray.Length > 1)
                {
                    var result = settingsArray.First();

                    switch (result)
                    {
                        case "Checked":
                            UseShortCutKey = true;
                            break;
                        case "Unchecked":
                            UseShortCutKey = false;
                            break;
                    }
                    //Das letzte Element ist immer die Taste
                    Key = settingsArray.Last();
                    Key = Key == "Null" ? null : Key;

                    // Only tokens between the first and the last are modifiers; for example,
                    // Checked|Ctrl|F5 gives UseShortCutKey true, Ctrl on and Key F5.
                    for (int r = 1; r < settingsArray.Length - 1; r++)
                    {
                        result = settingsArray[r];
                        switch (result)
                        {
                            case "Alt":
                                UseAltModifier = true;
                                break;
                            case "Ctrl":
                                UseCtrlModifier = true;
                                break;
                            case "Shift":
                                UseShiftModifier = true;
                                break;
                        }
                    }
                }
            }
			catch(System.Exception)
			{
				//Methode versucht einen Wert zu laden der noch nicht existiert, deswegen immer ein Try-Catch geben.
			}
		}

		public void SaveToConfguration(Configuration configuration)
		{
			try
			{
				var settings = new StringBuilder();
				settings.Append(UseShortCutKey ? "Checked|" : "Unchecked|");
				if (UseAltModifier)
					settings.Append("Alt|");
				if (UseCtrlModifier)
					settings.Append("Ctrl|");
				if (UseShiftModifier)
					settings.Append("Shift|");

				// A blank key is written as Null, which restoring turns back into a null Key, so a
				// key token is always present last.
				settings.Append(string.IsNullOrWhiteSpace(Key) ? "Null" : Key);

				configuration.AppSettings.Settings["ShortCut_VideRecording"].Value = settings.ToString().TrimEnd('|');
				configuration.Save();
			}
			catch (System.Exception)
			{
				//Methode versucht einen Wert zu speichern der noch nicht existiert, deswegen immer ein Try-Catch geben.
			}
		
		}
	}
}
