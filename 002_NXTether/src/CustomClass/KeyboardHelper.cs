/*
 * Gives a control the keyboard focus, so that keys such as the arrows act on a slider the user
 * has just pressed.
 */
using System.Windows;
using System.Windows.Input;

namespace NXTether.CustomClass
{
    public static class KeyboardHelper
    {
        /// <summary>
        /// Moves the keyboard focus to <paramref name="element"/> unless it already holds it.
        /// </summary>
        public static void Focus(UIElement element)
        {
            if (element != null && !element.IsKeyboardFocused)
            {
                Keyboard.Focus(element);
            }
        }
    }
}
