/*
 * Stores the user's first name, last name and email as string values under a per-user registry
 * subkey, and reads a code from a text file in the Windows system folders. Every string property
 * goes through the RegistryKey getter, which opens or creates the subkey on each access, so
 * nothing is cached between calls. GenerateCode turns a byte list into grouped uppercase hex text.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace ZennoZa.Internet
{
    abstract class Sesion
    {
        /// <summary>
        /// On a 64-bit OS the 64-bit view is forced, so the same registry location is used whether
        /// the process runs as 32- or 64-bit.
        /// </summary>
        static readonly RegistryView RegistryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

        static RegistryKey RegistryKey
        {
            get
            {
                // CreateSubKey opens the subkey if it exists and creates it otherwise, so callers
                // never get a missing key.
                return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView).CreateSubKey(@"Software\GALDANEX");
            }
        }

        internal static string Nombre
        {
            get
            {
                // When the value is absent, the assignment runs the setter and stores an empty
                // string, and that empty string is returned; later reads find the stored value.
                // Apellidos and Correo behave the same way.
                return Convert.ToString(RegistryKey.GetValue("UserFirstName") is null ? Nombre = string.Empty : RegistryKey.GetValue("UserFirstName"));
            }
            set
            {
                RegistryKey.SetValue("UserFirstName", value, RegistryValueKind.String);
            }
        }

        internal static string Apellidos
        {
            get
            {
                return Convert.ToString(RegistryKey.GetValue("UserLastName") is null ? Apellidos = string.Empty : RegistryKey.GetValue("UserLastName"));
            }
            set
            {
                RegistryKey.SetValue("UserLastName", value, RegistryValueKind.String);
            }
        }

        internal static string Correo
        {
            get
            {
                return Convert.ToString(RegistryKey.GetValue("UserEmail") is null ? Correo = string.Empty : RegistryKey.GetValue("UserEmail"));
            }
            set
            {
                RegistryKey.SetValue("UserEmail", value, RegistryValueKind.String);
            }
        }

        internal static string Codigo
        {
            get
            {
                // The System folder is checked first, then SystemX86; the file's whole text is
                // returned, or an empty string when neither file exists.
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\code.galdanex"))
                    return File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\code.galdanex");
                else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + @"\code.galdanex"))
                    return File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + @"\code.galdanex");
                else return string.Empty;
            }
        }

        private static string GenerateCode(IList<byte> Bytes)
        {
            string code = string.Empty;
            for (var x = 0; x < Bytes.Count; x++)
            {
                var b = Bytes[x];
                // Each byte becomes two uppercase hex digits, high nibble first.
                int n0 = (b & 0x0F);
                int n1 = ((b >> 4) & 0x0F);
                if (n1 > 9)
                    code += ((char)(n1 - 10 + (int)'A')).ToString(CultureInfo.InvariantCulture);
                else
                    code += n1.ToString(CultureInfo.InvariantCulture);
                if (n0 > 9)
                    code += ((char)(n0 - 10 + (int)'A')).ToString(CultureInfo.InvariantCulture);
                else
                    code += n0.ToString(CultureInfo.InvariantCulture);
                // A dash follows every second byte except the last: bytes 0x1A, 0x2B, 0x3C give
                // 1A2B-3C, and an empty list gives an empty string.
                if ((x + 1) != Bytes.Count && (x + 1) % 2 == 0)
                    code += "-";
            }
            return code;
        }
    }
}
