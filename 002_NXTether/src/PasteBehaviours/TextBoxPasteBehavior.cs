/*
 * Cancels a paste into a TextBox when the pasted data has no string form or when its text contains
 * any of a fixed set of forbidden characters. The handler is added on attach and removed on
 * detach. Removal passes a new delegate built from the same instance method, which matches the
 * registered one because delegate equality compares the target and the method.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace NXTether.PasteBehaviours
{
    public class TextBoxPasteBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            DataObject.AddPastingHandler(AssociatedObject,
                 new DataObjectPastingEventHandler(MaskSpecialcharacterPaste));
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            DataObject.RemovePastingHandler(AssociatedObject,
                new DataObjectPastingEventHandler(MaskSpecialcharacterPaste));
        }
        private void MaskSpecialcharacterPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Data with no string form, such as images or file lists, is cancelled outright.
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string pasteText = (string)e.DataObject.GetData(typeof(String));
                if (!Validatespecialcharacter(pasteText))
                {
                    e.CancelCommand(); 
                }
            }
            else
            {
                e.CancelCommand();
            }
        }

        /// <summary>
        /// Returns true only when none of the listed characters occur in the input, so an empty
        /// string is valid. A null input throws from Contains.
        /// </summary>
        public bool Validatespecialcharacter(string input)
        {
            bool isvalid = true;
            // The verbatim literal holds ten characters, with the double quote doubled as its
            // escape. Pasting "a.b" finds the period and is cancelled.
            string specialcharacter = @"""\|/?.<>*:";
            for (int i = 0; i < specialcharacter.Length; i++)
            {
                if (input.Contains(Convert.ToString(specialcharacter[i])))
                {
                    isvalid = false;
                    break;
                }
            }
            return isvalid;
        }
    }
}
