/*
 * Keeps the signed-in user's profile as string values under Software\GALDANEX in the current
 * user's registry hive, with the registry view chosen by the OS bitness. The avatar is kept as a
 * file in the Sessions folder under the install location, named after the stored Email.
 * StartSession and UpdateSession copy profile fields from a JSON collection into these stores.
 * Exists checks the stored Code against an MD5 digest of Email plus the motherboard serial, so a
 * session only counts as valid on the machine that produced that digest. FinishSession deletes the
 * whole key and the system-directory code file. Most getters write a default back when their value
 * is missing.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Management;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Generic;
using GALDANEX;
using BraroMex;
using System.Globalization;

namespace BravaRix
{
    public abstract class Session
    {
        private static readonly RegistryView RegistryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
        /// <summary>
        /// Every access opens a new handle and creates the subkey if it is absent. Callers
        /// therefore always get a key, even right after FinishSession has deleted the tree.
        /// </summary>
        private static RegistryKey RegistryKey
        {
            get { return RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView).CreateSubKey(@"Software\GALDANEX", true); }
        }

        public static string FirstName
        {
            set { RegistryKey.SetValue("UserFirstName", value, RegistryValueKind.String); }
            // A missing value is written back as an empty string, so later reads find an existing
            // empty value rather than null. The other plain string getters below follow the same
            // pattern.
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserFirstName") != null) Result = Convert.ToString(RegistryKey.GetValue("UserFirstName"));
                else FirstName = Result;
                return Result;
            }
        }
        public static string LastName
        {
            set { RegistryKey.SetValue("UserLastName", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserLastName") != null) Result = Convert.ToString(RegistryKey.GetValue("UserLastName"));
                else LastName = Result;
                return Result;
            }
        }
        public static string Email
        {
            set { RegistryKey.SetValue("UserEmail", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserEmail") != null) Result = Convert.ToString(RegistryKey.GetValue("UserEmail"));
                else Email = Result;
                return Result;
            }
        }
        public static Image Avatar
        {
            // The Sessions folder is created first so that both the read and the fallback write
            // have a directory to use.
            get
            {
                if (!Directory.Exists(Program.InstallLocation + @"\Sessions"))
                    Directory.CreateDirectory(Program.InstallLocation + @"\Sessions");

                try
                {
                    // The bytes are read into memory and the Bitmap is copied, so the returned
                    // image does not depend on the file staying open. An empty Email makes the
                    // file name just ".png".
                    using (Bitmap Bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(Program.InstallLocation + @"\Sessions\" + Email + ".png"))))
                        return new Bitmap(Bitmap);
                }
                catch
                {
                    // Reached when the file is missing or cannot be decoded. The embedded
                    // UserIcon.png resource is written to the same path and then loaded, so later
                    // reads find the default icon there.
                    FileStream FileStream = new FileStream(Program.InstallLocation + @"\Sessions\" + Email + ".png", FileMode.Create, FileAccess.Write);
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("BravaRix.Resources.UserIcon.png").CopyTo(FileStream);
                    FileStream.Close();

                    using (Bitmap Bitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(Program.InstallLocation + @"\Sessions\" + Email + ".png"))))
                        return new Bitmap(Bitmap);
                }
            }
            set
            {
                if (!Directory.Exists(Program.InstallLocation + @"\Sessions"))
                    Directory.CreateDirectory(Program.InstallLocation + @"\Sessions");

                // The image is re-encoded as JPEG in memory and reloaded, so RawFormat is JPEG.
                // The file gets JPEG bytes under a .png name, and the getter's Bitmap decodes by
                // content.
                using (MemoryStream MemoryStream = new MemoryStream())
                {
                    Bitmap Bitmap = new Bitmap(value);
                    Bitmap.Save(MemoryStream, ImageFormat.Jpeg);
                    Image Image = Image.FromStream(MemoryStream);

                    using (FileStream FileStream = File.Create(Program.InstallLocation + @"\Sessions\" + Email + ".png")) Image.Save(FileStream, Image.RawFormat);
                }
            }
        }
        public static string Company
        {
            set { RegistryKey.SetValue("UserCompany", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserCompany") != null) Result = Convert.ToString(RegistryKey.GetValue("UserCompany"));
                else Company = Result;
                return Result;
            }
        }
        public static string Position
        {
            set { RegistryKey.SetValue("UserPosition", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserPosition") != null) Result = Convert.ToString(RegistryKey.GetValue("UserPosition"));
                else Position = Result;
                return Result;
            }
        }
        public static string Profession
        {
            set { RegistryKey.SetValue("UserProfession", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserProfession") != null) Result = Convert.ToString(RegistryKey.GetValue("UserProfession"));
                else Profession = Result;
                return Result;
            }
        }
        public static string Phone
        {
            set { RegistryKey.SetValue("UserPhone", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserPhone") != null) Result = Convert.ToString(RegistryKey.GetValue("UserPhone"));
                else Phone = Result;
                return Result;
            }
        }
        public static string MobilePhone
        {
            set { RegistryKey.SetValue("UserMobilePhone", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserMobilePhone") != null) Result = Convert.ToString(RegistryKey.GetValue("UserMobilePhone"));
                else MobilePhone = Result;
                return Result;
            }
        }
        public static string State
        {
            set { RegistryKey.SetValue("UserState", value, RegistryValueKind.String); }
            get
            {
                // A missing or empty value is replaced by the first entry of Regions.States and
                // stored before the value is read back. Town does the same with Regions.Towns.
                if (RegistryKey.GetValue("UserState") == null || Convert.ToString(RegistryKey.GetValue("UserState")).Length == 0)
                    State = Regions.States[0];

                return Convert.ToString(RegistryKey.GetValue("UserState"));
            }
        }
        public static string Town
        {
            set { RegistryKey.SetValue("UserTown", value, RegistryValueKind.String); }
            get
            {
                if (RegistryKey.GetValue("UserTown") == null || Convert.ToString(RegistryKey.GetValue("UserTown")).Length == 0)
                    Town = Regions.Towns[0];

                return Convert.ToString(RegistryKey.GetValue("UserTown"));
            }
        }
        public static string Description
        {
            set { RegistryKey.SetValue("UserDescription", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserDescription") != null) Result = Convert.ToString(RegistryKey.GetValue("UserDescription"));
                else Description = Result;
                return Result;
            }
        }
        public static string Code
        {
            set { RegistryKey.SetValue("Code", value, RegistryValueKind.String); }
            // Looks in the registry first. If the value is absent, it falls back to code.galdanex
            // in the system directory and copies its text into the registry so later reads come
            // from there. If neither exists it returns an empty string, which can never match
            // GenerateCode's 39-character output.
            get
            {
                if (RegistryKey.GetValue("Code") != null)
                    return Convert.ToString(RegistryKey.GetValue("Code"));
                else if (File.Exists(Environment.SystemDirectory + @"\code.galdanex"))
                {
                    string Code = File.ReadAllText(Environment.SystemDirectory + @"\code.galdanex");
                    RegistryKey.SetValue("Code", File.ReadAllText(Environment.SystemDirectory + @"\code.galdanex"), RegistryValueKind.String);
                    return Code;
                }
                else return string.Empty;
            }
        }
        public static string LastAccess
        {
            set { RegistryKey.SetValue("UserLastAccess", value, RegistryValueKind.String); }
            get
            {
                string Result = string.Empty;
                if (RegistryKey.GetValue("UserLastAccess") != null) Result = Convert.ToString(RegistryKey.GetValue("UserLastAccess"));
                else LastAccess = Result = DateTime.Now.ToString();
                return Result;
            }
        }

        public static string CurrentUserName
        {
            get { return Environment.UserName; }
        }
        /// <summary>
        /// Informacion de Hardware
        /// </summary>
        public static string MotherBoardId
        {
            get
            {
                String ser = "";
                // Joins the SerialNumber of every baseboard instance in enumeration order. With no
                // instances the result is empty, and the code then depends only on Email.
                ManagementObjectSearcher mos = new ManagementObjectSearcher("Select * From Win32_BaseBoard");
                foreach (ManagementObject mo in mos.Get())
                {
                    ser += mo["SerialNumber"].ToString();
                }
                return ser;
            }
        }
        public static string TradeMark
        {
            get
            {
                string bName = "N/A";
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                // If several instances exist, the last one wins. With no instances the result
                // stays "N/A". Model follows the same rule for Product.
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    bName = Convert.ToString(mo["manufacturer"]);
                }

                return bName;
            }
        }
        public static string Model
        {
            get
            {
                string bName = "N/A";
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    bName = Convert.ToString(mo["Product"]);
                }

                return bName;
            }
        }

        /// <summary>
        /// Email is stored first because the avatar path built further down, and later Exists
        /// checks, use it. A missing text field becomes empty. For state and town, a missing field
        /// gives 0 and a negative index is raised to 0, but larger indexes are used as given. For
        /// example, a state of -3 stores Regions.States[0], and a state of 2 stores
        /// Regions.States[2].
        /// </summary>
        public static void StartSession(string Email, string Code, JsonObjectCollection JsonObjectCollection)
        {
            Session.Email = Email;
            Session.Code = Code;
            FirstName = JsonObjectCollection["firstname"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["firstname"].GetValue());
            LastName = JsonObjectCollection["lastname"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["lastname"].GetValue());
            Company = JsonObjectCollection["company"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["company"].GetValue());
            Position = JsonObjectCollection["position"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["position"].GetValue());
            Profession = JsonObjectCollection["profession"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["profession"].GetValue());
            Phone = JsonObjectCollection["phone"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["phone"].GetValue());
            MobilePhone = JsonObjectCollection["mobile_phone"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["mobile_phone"].GetValue());
            int I1 = JsonObjectCollection["state"] == null ? 0 : Convert.ToInt32(JsonObjectCollection["state"].GetValue());
            State = Regions.States[I1 < 0 ? 0 : I1];
            int I2 = JsonObjectCollection["town"] == null ? 0 : Convert.ToInt32(JsonObjectCollection["town"].GetValue());
            Town = Regions.Towns[I2 < 0 ? 0 : I2];
            Description = JsonObjectCollection["description"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["description"].GetValue());

            // The avatar is fetched only when the field is present and non-empty. Otherwise any
            // existing Sessions file for this Email is left as it is.
            if (JsonObjectCollection["avatar"] != null)
            {
                string url = Convert.ToString(JsonObjectCollection["avatar"].GetValue());
                if (url.Length > 0)
                {
                    if (!Directory.Exists(Program.InstallLocation + @"\Sessions"))
                        Directory.CreateDirectory(Program.InstallLocation + @"\Sessions");

                    Functions.UrlToImage(url, Program.InstallLocation + @"\Sessions\" + Email + ".png");
                }
            }

            LastAccess = DateTime.Now.ToString();
        }
        /// <summary>
        /// Same field mapping as StartSession, but Email and Code are left unchanged. The avatar is
        /// therefore saved under the Email already stored.
        /// </summary>
        public static void UpdateSession(JsonObjectCollection JsonObjectCollection)
        {
            FirstName = JsonObjectCollection["firstname"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["firstname"].GetValue());
            LastName = JsonObjectCollection["lastname"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["lastname"].GetValue());
            Company = JsonObjectCollection["company"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["company"].GetValue());
            Position = JsonObjectCollection["position"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["position"].GetValue());
            Profession = JsonObjectCollection["profession"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["profession"].GetValue());
            Phone = JsonObjectCollection["phone"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["phone"].GetValue());
            MobilePhone = JsonObjectCollection["mobile_phone"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["mobile_phone"].GetValue());
            int I1 = JsonObjectCollection["state"] == null ? 0 : Convert.ToInt32(JsonObjectCollection["state"].GetValue());
            State = Regions.States[I1 < 0 ? 0 : I1];
            int I2 = JsonObjectCollection["town"] == null ? 0 : Convert.ToInt32(JsonObjectCollection["town"].GetValue());
            Town = Regions.Towns[I2 < 0 ? 0 : I2];
            Description = JsonObjectCollection["description"] == null ? string.Empty : Convert.ToString(JsonObjectCollection["description"].GetValue());

            if (JsonObjectCollection["avatar"] != null)
            {
                string url = Convert.ToString(JsonObjectCollection["avatar"].GetValue());
                if (url.Length > 0)
                {
                    if (!Directory.Exists(Program.InstallLocation + @"\Sessions"))
                        Directory.CreateDirectory(Program.InstallLocation + @"\Sessions");

                    Functions.UrlToImage(url, Program.InstallLocation + @"\Sessions\" + Email + ".png");
                }
            }

            LastAccess = DateTime.Now.ToString();
        }
        public static void FinishSession()
        {
            try
            {
                // Removing the whole tree clears every profile value and the registry Code. The
                // fallback file is deleted next, so Code becomes empty and Exists returns false.
                // Avatar files in Sessions are not removed. Any error is shown in a message box
                // rather than thrown.
                RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView).CreateSubKey("Software").DeleteSubKeyTree("GALDANEX");

                if (File.Exists(Environment.SystemDirectory + @"\code.galdanex"))
                    File.Delete(Environment.SystemDirectory + @"\code.galdanex");
            }
            catch (Exception Exception)
            {
                MyMessageBox.Show("", Exception.Message);
            }
        }
        public static bool Exists()
        {
            // The code is recomputed from the stored Email and this machine's motherboard serial,
            // then compared ordinally, so case matters. A stored Code produced with a different
            // serial or Email does not match.
            return string.Equals(GenerateCode(Email), Code, System.StringComparison.Ordinal);
        }

        public static string GenerateCode(string Email)
        {
            // Encoding.ASCII turns characters outside ASCII into '?', so such emails hash as if
            // those characters were '?'. MD5 always gives 16 bytes.
            return GenerateCode(new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(Email + MotherBoardId)));
        }
        /// <summary>
        /// Formats the bytes as uppercase hex, two characters per byte, with a dash after every
        /// second byte except the last. For example, bytes 3F A0 07 give "3F", then "A0" plus a
        /// dash because two bytes are done and more follow, then "07", for "3FA0-07". Sixteen bytes
        /// give eight groups of four characters, 39 characters in all.
        /// </summary>
        private static string GenerateCode(IList<byte> Bytes)
        {
            string Code = string.Empty;

            for (int I = 0; I < Bytes.Count; I++)
            {
                int Number = Bytes[I];

                int Lower = Number & 0x0f;
                int Higher = (Number >> 4) & 0x0f;

                // For a nibble from 10 to 15, subtracting 10 and adding 65 gives 'A' to 'F'. For
                // example, 15 becomes 70, which is 'F'. Smaller nibbles are written as their
                // decimal digit.
                if (Higher > 9) Code += ((char)(Higher - 10 + 65)).ToString(CultureInfo.InvariantCulture);
                else Code += Higher.ToString(CultureInfo.InvariantCulture);

                if (Lower > 9) Code += ((char)(Lower - 10 + 65)).ToString(CultureInfo.InvariantCulture);
                else Code += Lower.ToString(CultureInfo.InvariantCulture);

                // The I + 1 check keeps a dash off the end. A dash is added only after a byte at
                // an even position that is not the final byte.
                if ((I + 1) != Bytes.Count && (I + 1) % 2 == 0)
                    Code += "-";
            }

            return Code;
        }
    }
}
