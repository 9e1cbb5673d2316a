/*
 * An ICommand that can always execute and, on Execute, plays the system beep while ignoring its
 * parameter.
 */
using System;
using System.Media;
using System.Windows.Input;

namespace NXTether.ViewModel.ShortcutCommands
{
   public class BeepSoundCommand : ICommand
   {
      public event EventHandler CanExecuteChanged { add { } remove { } }

      public bool CanExecute(object c)
      {
         return true;
      }

      public void Execute(object c)
      {
         SystemSounds.Beep.Play();
      }
   }
}
