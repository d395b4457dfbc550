/*
 * Input checks for the UI and a check that an external program is installed. The install check
 * looks for that program's uninstall entry under HKLM. ValidarNombre rejects empty names and names
 * that repeat a list entry, ignoring case. RemplazoEspaciosTextBox is a TextChanged handler that
 * turns typed or pasted spaces into underscores.
 */
using Autodesk.AutoCAD.Internal;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NortaVia
{
    public class Validaciones
    {
        public static string GALDANEXVersion = "GALDANEX 2021";
        /// <summary>
        /// The view is chosen from the OS bitness, so a 32-bit process on 64-bit Windows still
        /// reads the 64-bit registry.
        /// </summary>
        public static readonly RegistryView RegistryView =  Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

        /// <summary>
        /// The key is opened again on every read, for reading only. The result is null when no uninstall entry named
        /// GALDANEXVersion exists under HKLM.
        /// </summary>
        public static RegistryKey RegistryKey => RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView).OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\" + GALDANEXVersion, false);

        /// <summary>
        /// Comparison lowercases both sides, so "Eje" against ["eje"] returns false; an empty name
        /// also returns false.
        /// </summary>
        public static bool ValidarNombre(string Nombre, List<string> Nombres)
        {
            if (Nombre.Length > 0)
            {
                foreach (var item in Nombres)
                    if (item.ToLower() == Nombre.ToLower())
                        return false;
                return true;
            }

            return false;
        }

        public static void RemplazoEspaciosTextBox(object sender, TextChangedEventArgs e)
        {
            var box = sender as TextBox;

            // Inside the change block, each replacement swaps one space for one underscore, so the
            // length stays the same and later change offsets stay valid. The caret then moves to
            // the end of each insertion.
            using (box.DeclareChangeBlock())
            {
                foreach (var change in e.Changes)
                {
                    if (change.AddedLength != 0)
                    {
                        box.Select(change.Offset, change.AddedLength);

                        if (box.SelectedText.Contains(' '))
                            box.SelectedText = box.SelectedText.Replace(' ', '_');

                        box.Select(change.Offset + change.AddedLength, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the uninstall key opens.
        /// </summary>
        public static bool ComprobacionGALDANEX()
        {
            if (RegistryKey != null)
                return true;

            return false;
        }
    }
}
