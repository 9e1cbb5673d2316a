/*
 * Lets the user choose the grid colour through the Windows Forms colour dialog. It converts the
 * current WPF setting into a System.Drawing colour, seeds the dialog's custom colours, and writes
 * the choice back only when the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using OColor = System.Drawing.Color;
using ODColor = System.Windows.Media.Color;
using System.Windows.Input;

namespace NXTether.ViewModel.Commands
{
    public class ChangeGridColorCommand : ICommand
    {
        private readonly IGridSettings _settings;

        public ChangeGridColorCommand(IGridSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Handlers are discarded and CanExecute is constant, so the command is always enabled.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            OColor applyColor = OColor.FromArgb(_settings.GridDrawColor.A, _settings.GridDrawColor.R, _settings.GridDrawColor.G, _settings.GridDrawColor.B);
            var dialog = new System.Windows.Forms.ColorDialog()
            {
                Color = applyColor,
                AllowFullOpen = true,
                AnyColor = true,
                FullOpen = true,
                SolidColorOnly = true,
                ShowHelp = true
            };
            // On a little-endian machine this packs R into the low byte, then G, then B: R=1, G=2,
            // B=3 gives 0x030201, which is 197121.
            int num = BitConverter.ToInt32(new byte[] { applyColor.R, applyColor.G, applyColor.B, 0 }, 0);
            // Avoids listing the same value twice when the current colour already equals the fixed
            // entry.
            dialog.CustomColors = num == 13158600 ? new int[] { num } : new int[] { num, 13158600 };

            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Alpha is dropped, and FromRgb stores the chosen colour fully opaque.
                _settings.GridDrawColor = ODColor.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B);
            }
        }
    }
}
