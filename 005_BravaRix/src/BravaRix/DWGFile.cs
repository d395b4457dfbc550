/*
 * Wraps one registry subkey as a recent drawing. Each property reads or writes one named value of
 * that subkey on every access, and Delete removes the whole subkey through the parent key.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Win32;

namespace BravaRix
{
    /// <summary>
    ///     One recent drawing: a subkey of HKCU\Software\GALDANEX with its path, its tick and its
    ///     thumbnail.
    /// </summary>
    internal class DWGFile
    {
        private readonly RegistryKey Parent;
        private readonly RegistryKey RegistryKey;

        internal DWGFile(RegistryKey Parent, RegistryKey RegistryKey)
        {
            this.Parent = Parent;
            this.RegistryKey = RegistryKey;
        }

        internal string Location
        {
            get { return Convert.ToString(RegistryKey.GetValue("Location")); }
            set { RegistryKey.SetValue("Location", value, RegistryValueKind.String); }
        }

        internal bool Selected
        {
            get { return Convert.ToBoolean(RegistryKey.GetValue("Selected", false)); }
            // Stored as the text True or False, which Convert.ToBoolean parses back; a missing
            // value reads as false.
            set { RegistryKey.SetValue("Selected", value.ToString(), RegistryValueKind.String); }
        }

        internal Image Thumbnail
        {
            // Null when the value is missing or is not binary; otherwise the PNG bytes written by
            // the setter are decoded into a new image.
            get { return RegistryKey.GetValue("Thumbnail") is byte[] Bytes ? Image.FromStream(new MemoryStream(Bytes)) : null; }
            set
            {
                using (MemoryStream MemoryStream = new MemoryStream())
                {
                    value.Save(MemoryStream, ImageFormat.Png);
                    RegistryKey.SetValue("Thumbnail", MemoryStream.ToArray(), RegistryValueKind.Binary);
                }
            }
        }

        internal void Delete()
        {
            // Name holds the full key path, so only the text after its last backslash is passed to
            // the parent: for a name ending in \4, subkey 4 is deleted with everything under it.
            Parent.DeleteSubKeyTree(RegistryKey.Name.Substring(RegistryKey.Name.LastIndexOf('\\') + 1));
        }
    }
}
