/*
 * Shows a standard Windows Forms message box built from the program's own icon and button choices,
 * and returns the button the user pressed. The eight icons and two button sets are mapped onto the
 * fewer choices MessageBox offers. NewLine and NewLineX2 are ready-made breaks for building texts
 * of several lines.
 */
using System;
using System.Windows.Forms;

namespace BraroMex
{
    internal enum MyMessageBoxIcon { Alert, Error, Exclamation, Information, Question, Stop, Success, Warning }

    internal enum MyMessageBoxButtons { OK, YesNo }

    /// <summary>
    ///     The program's message box: a title, a text, an icon and the buttons.
    /// </summary>
    internal static class MyMessageBox
    {
        internal static readonly string NewLine = Environment.NewLine;
        internal static readonly string NewLineX2 = NewLine + NewLine;

        internal static DialogResult Show(string Title, string Text, MyMessageBoxIcon Icon = MyMessageBoxIcon.Information, MyMessageBoxButtons Buttons = MyMessageBoxButtons.OK)
        {
            MessageBoxIcon MessageBoxIcon;
            // Eight icons fold into four. Error and Stop show Error. Alert, Exclamation and
            // Warning show Warning. Question stays Question. Information, Success and any other
            // value fall to Information.
            switch (Icon)
            {
                case MyMessageBoxIcon.Error: case MyMessageBoxIcon.Stop: MessageBoxIcon = MessageBoxIcon.Error; break;
                case MyMessageBoxIcon.Alert: case MyMessageBoxIcon.Exclamation: case MyMessageBoxIcon.Warning: MessageBoxIcon = MessageBoxIcon.Warning; break;
                case MyMessageBoxIcon.Question: MessageBoxIcon = MessageBoxIcon.Question; break;
                default: MessageBoxIcon = MessageBoxIcon.Information; break;
            }
            // MessageBox.Show takes the text before the caption, so the two arguments swap order
            // here. Any button choice other than YesNo gives a single OK button.
            return MessageBox.Show(Text, Title, Buttons == MyMessageBoxButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK, MessageBoxIcon);
        }
    }
}
