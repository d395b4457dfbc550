/*
 * Identity and settings for the program, drawn from constants, the Windows registry and WMI
 * queries. Software gives fixed names and opens two registry keys: the uninstall key under
 * LocalMachine, which supplies the install folder, and a per-user key under CurrentUser. User
 * reads and writes its profile fields as strings in that per-user key and stores a picture file in
 * the install folder, named after the e-mail address. SystemSpecifications reads the OS caption
 * and the baseboard's serial, maker and product from WMI. User.GenerateCode hashes an e-mail
 * address together with the board product into a dashed hex access code.
 */
using Microsoft.Win32;
using System.Drawing;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Globalization;
using GALDANEX;
using System.Text;

/// <summary>
/// @GALDANEX - Highlights:
///
/// The software release changes the global values to strict software values.
/// </summary>
//// <see cref="Release"/>
//// <see cref="IsTest"/>
namespace GALDANEX
{
    /// <summary>
    /// Every member is static or const, so the class is never instantiated and is only used as
    /// Software.Member.
    /// </summary>
    abstract class Software
    {
        /// <summary>
        /// These are const, so any branch on them is fixed when the code is compiled, and changing
        /// them needs a rebuild.
        /// </summary>
        internal const bool Release = true;
        internal const bool IsTest = false;

        internal const string Name = "GALDANEX";
        internal const string Version = "2024";
        internal const string Revision = "3.2.22";
        internal const string Company = "Contoso Fluidics Ltd.";
        internal const string Copyright = "Copyright © Contoso Fluidics Ltd.";
        internal const string Trademark = "SOFTWARE GALDANEX";

        internal const string ProgramsRegistriesPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
        internal const string SoftwareRegistryPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\GALDANEX";
        internal const string OldSoftwareRegistryPath = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\GALDANEX 2021";

        /// <summary>
        /// <para>Get the current RegistryView flag.</para>
        /// <para>Additionally, use RegistryView when you're using "OpenSubKey" or
        /// "CreateSubKey" method calls.</para>
        /// <para>return: RegistryView.Registry64 or RegistryView.Registry32
        /// </para>
        /// </summary>
        internal static RegistryView RegistryView => Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

        /// <summary>
        /// Opens the current uninstall key with write access and falls back to the older key name
        /// when it is absent; if neither exists the result is null, and InstallLocation then throws
        /// NullReferenceException.
        /// </summary>
        internal static RegistryKey SoftwareRegistry => RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView).OpenSubKey(SoftwareRegistryPath, true) ?? RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView).OpenSubKey(OldSoftwareRegistryPath, true);

        /// <summary>
        /// CreateSubKey opens the key when it exists and creates it otherwise, so every User read
        /// or write gets a usable key through a fresh handle from here.
        /// </summary>
        internal static RegistryKey UserRegistry => RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView).CreateSubKey(@"Software\GALDANEX", true);

        /// <summary>
        ///     Retrieves the GALDANEX software install location, by reading
        ///     the Windows Registry.
        /// </summary>
        internal static string InstallLocation => Convert.ToString(SoftwareRegistry.GetValue("InstallLocation"));

        /// <summary>
        /// GetTempPath ends in a separator and Path.Combine does not resolve "..", so a temp folder
        /// "X\Temp\" yields "X\Temp\..\GALDANEX", which names X\GALDANEX when the path is used.
        /// </summary>
        internal static string TempLocation => Path.Combine(Path.GetTempPath(), @"..\" + Software.Name);
    }

    sealed class SystemSpecifications
    {
        /// <summary>
        /// Appends the caption, a space and the architecture for every instance WMI returns; if
        /// Caption is missing, the result starts with the space.
        /// </summary>
        internal static string OS
        {
            get
            {
                System.Management.ManagementObjectSearcher mos = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");

                string name = string.Empty;

                foreach (System.Management.ManagementObject managementObject in mos.Get())
                {
                    if (managementObject["Caption"] != null) name += managementObject["Caption"].ToString();
                    if (managementObject["OSArchitecture"] != null) name += " " + managementObject["OSArchitecture"].ToString();
                }

                return name;
            }
        }

        public static string UserName => Environment.UserName;
        /// <summary>
        /// Joins the SerialNumber of every baseboard instance with no separator; an instance whose
        /// SerialNumber is null throws NullReferenceException at ToString.
        /// </summary>
        public static string Model
        {
            get
            {
                string productName = string.Empty;

                System.Management.ManagementObjectSearcher objSearcher = new System.Management.ManagementObjectSearcher("Select * From Win32_BaseBoard");

                foreach (System.Management.ManagementObject wmi in objSearcher.Get())
                {
                    productName += wmi["SerialNumber"].ToString();
                }

                return productName;
            }
        }

        /// <summary>
        /// Only the last instance's manufacturer survives the loop, and Convert.ToString turns a
        /// missing value into an empty string.
        /// </summary>
        public static string TradeMark
        {
            get
            {
                string manufacturer = string.Empty;

                foreach (System.Management.ManagementObject motherBoard in new System.Management.ManagementClass("Win32_BaseBoard").GetInstances())
                    manufacturer = Convert.ToString(motherBoard["manufacturer"]);

                return manufacturer;
            }
        }

        /// <summary>
        /// GenerateCode mixes this value into its hash, so the access code for the same e-mail
        /// address changes whenever the reported board product changes; with no instances it is
        /// empty.
        /// </summary>
        public static string MotherBoardId
        {
            get
            {
                string product = string.Empty;

                foreach (System.Management.ManagementObject motherBoard in new System.Management.ManagementClass("Win32_BaseBoard").GetInstances())
                    product = Convert.ToString(motherBoard["Product"]);

                return product;
            }
        }
    }

    /// <summary>
    ///     User profile from software session.
    /// </summary>
    sealed class User
    {
        /// <summary>
        ///     The user first name in the software session.
        /// </summary>
        internal static string FirstName
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserFirstName") is null)
                    FirstName = string.Empty;
                // The value is read again after the possible first write, so the caller gets what
                // is stored; the same read-then-default pattern repeats in the string properties
                // below.
                return Convert.ToString(Software.UserRegistry.GetValue("UserFirstName"));
            }
            set
            {
                // SetValue always overwrites the old value, and a null value throws
                // ArgumentNullException, so callers must pass a string, even an empty one.
                Software.UserRegistry.SetValue("UserFirstName", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user last name in the software session.
        /// </summary>
        internal static string LastName
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserLastName") is null)
                    LastName = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserLastName"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserLastName", value, RegistryValueKind.String);
            }
        }

        internal static string Email
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserEmail") is null)
                    Email = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserEmail"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserEmail", value, RegistryValueKind.String);
            }
        }

        internal static System.Drawing.Image Picture
        {
            get
            {
                // Even a read creates the Sessions folder. The file name comes from the current
                // Email, so once Email changes, a picture saved earlier is no longer found.
                if (!Directory.Exists(Software.InstallLocation + "\\Sessions")) Directory.CreateDirectory(Software.InstallLocation + "\\Sessions");
                if (!File.Exists(Software.InstallLocation + "\\Sessions\\" + Email + ".png")) return null;
                // Copying into a new Bitmap before the using block disposes the original releases
                // the file, so the file is not left locked while the returned image lives.
                using (System.Drawing.Bitmap BitMap = new System.Drawing.Bitmap(Software.InstallLocation + "\\Sessions\\" + Email + ".png")) return new System.Drawing.Bitmap(BitMap);
            }
            set
            {
                // The picture is stored under the current Email, so Email should be set before the
                // picture is assigned.
                if (!Directory.Exists(Software.InstallLocation + "\\Sessions")) Directory.CreateDirectory(Software.InstallLocation + "\\Sessions");
                using (System.IO.MemoryStream MemoryStream = new System.IO.MemoryStream())
                {
                    // Save Bitmap into Memory stream
                    Bitmap Bitmap = new Bitmap(value);
                    // The image is encoded into memory as JPEG, loaded back from that stream, and
                    // then saved to the session path.
                    Bitmap.Save(MemoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    System.Drawing.Image Image = System.Drawing.Image.FromStream(MemoryStream);
                    Image.Save(Software.InstallLocation + "\\Sessions\\" + Email + ".png");
                }
            }
        }

        /// <summary>
        ///     The user company name in the software session.
        /// </summary>
        internal static string Company
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserCompany") is null)
                    Company = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserCompany"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserCompany", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user position in the software session.
        /// </summary>
        internal static string Position
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserPosition") is null)
                    Position = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserPosition"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserPosition", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user profession in the software session.
        /// </summary>
        internal static string Profession
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserProfession") is null)
                    Profession = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserProfession"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserProfession", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user telephone number in the software session.
        /// </summary>
        internal static string Phone
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserPhone") is null)
                    Phone = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserPhone"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserPhone", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user mobile phone number in the software session.
        /// </summary>
        internal static string MobilePhone
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserMobilePhone") is null)
                    MobilePhone = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserMobilePhone"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserMobilePhone", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user state in Mexico in the software session.
        /// </summary>
        internal static string State
        {
            // Unlike the other fields, an empty string also counts as unset here, so an empty
            // State is replaced with the fixed default on the next read.
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserState") is null || Convert.ToString(Software.UserRegistry.GetValue("UserState")).Length == 0)
                    State = "Aguascalientes";
                return Convert.ToString(Software.UserRegistry.GetValue("UserState"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserState", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user town or city in Mexico in the software session.
        /// </summary>
        internal static string Town
        {
            // Town has the same empty-or-null rule as State: an empty string written here comes
            // back as the default on the next read.
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserTown") is null || Convert.ToString(Software.UserRegistry.GetValue("UserTown")).Length == 0)
                    Town = "Aguascalientes";
                return Convert.ToString(Software.UserRegistry.GetValue("UserTown"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserTown", value, RegistryValueKind.String);
            }
        }

        internal static string Description
        {
            get
            {
                // @GALDANEX - This is the first time after the installation.
                if (Software.UserRegistry.GetValue("UserDescription") is null)
                    Description = string.Empty;
                return Convert.ToString(Software.UserRegistry.GetValue("UserDescription"));
            }
            set
            {
                Software.UserRegistry.SetValue("UserDescription", value, RegistryValueKind.String);
            }
        }

        /// <summary>
        ///     The user code that the supplier gives the customer.
        /// </summary>
        internal static string Code
        {
            get
            {
                // Lookup order: the "Code" value in the user key, then code.galdanex in the system
                // folder, then in the 32-bit system folder, and otherwise an empty string. Only
                // null is tested, so an empty registry value still wins, and file text is returned
                // exactly as stored.
                if (Software.UserRegistry.GetValue("Code") != null) return Convert.ToString(Software.UserRegistry.GetValue("Code"));
                if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\code.galdanex")) return File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\code.galdanex");
                else if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + @"\code.galdanex")) return File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.SystemX86) + @"\code.galdanex");
                else return string.Empty;
            }
        }

        /// <summary>
        /// WebProxy, ProxyUrl and ProxrPort return fixed values, null and zero.
        /// </summary>
        internal static System.Net.WebProxy WebProxy
        {
            get
            {
                return null;
            }
        }

        internal static string ProxyUrl => null;

        internal static int ProxrPort => 0;

        /// <summary>
        /// Phone and MobilePhone have no parameters: each is read and written back, which on the
        /// first run stores an empty string.
        /// </summary>
        internal static void Start(string FirstName, string LastName, string Company, string Position, string Profession, string Description)
        {
            User.FirstName = FirstName;
            User.LastName = LastName;
            User.Company = Company;
            User.Position = Position;
            User.Profession = Profession;
            User.Phone = Phone;
            User.MobilePhone = MobilePhone;
            User.Description = Description;
        }

        /// <summary>
        /// Performs the same writes as Start; since SetValue overwrites, calling either one again
        /// just replaces the stored values.
        /// </summary>
        internal static void Update(string FirstName, string LastName, string Company, string Position, string Profession, string Description)
        {
            User.FirstName = FirstName;
            User.LastName = LastName;
            User.Company = Company;
            User.Position = Position;
            User.Profession = Profession;
            User.Phone = Phone;
            User.MobilePhone = MobilePhone;
            User.Description = Description;
        }

        /// <summary>
        ///     Explicit destructor of all user values in the software
        ///     registry.
        /// </summary>
        internal static void Finish()
        {
            // Deletes the whole per-user key, including every profile value and the "Code" value;
            // DeleteSubKey throws ArgumentException if the key is already gone. The next
            // UserRegistry access creates the key again, empty.
            RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Software.RegistryView).CreateSubKey("Software").DeleteSubKey("GALDANEX");

            if (File.Exists(Environment.SystemDirectory + "\\code.galdanex")) File.Delete(Environment.SystemDirectory + "\\code.galdanex");
        }

        /// <summary>
        ///     Generate the software access code with the
        ///     user credentials.
        /// </summary>
        /// <param name="Email">Credentials from supplier: User code.</param>
        /// <returns>Software session access code.</returns>
        internal static string GenerateCode(string Email) => GenerateCode(new MD5CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes(Email + SystemSpecifications.MotherBoardId)));

        /// <summary>Convert of byte array to Hex data.</summary>
        /// <param name="Bytes">Computed hash with motherboard + email.</param>
        /// <returns>String Hex.</returns>
        private static string GenerateCode(IList<byte> Bytes)
        {
            // Builds the code from the 16 MD5 bytes: two hex digits per byte, upper nibble first,
            // with a dash after every second byte except the last.
            string Code = string.Empty;

            for (int x = 0; x < Bytes.Count; x++)
            {
                // The variable high holds the lower nibble and low the upper one, so byte 0x3C
                // gives low 3 and high 12, and the output "3C".
                int
                    high = Bytes[x] & 0x0f,
                    low = (Bytes[x] >> 4) & 0x0f;

                // Values 10 to 15 map to 'A' to 'F' by adding the code of 'A'; values 0 to 9 are
                // written as their decimal digit.
                if (low > 9) Code += ((char) (low - 10 + 0x41)).ToString(CultureInfo.InvariantCulture);
                else Code += low.ToString(CultureInfo.InvariantCulture);

                if (high > 9) Code += ((char) (high - 10 + 0x41)).ToString(CultureInfo.InvariantCulture);
                else Code += high.ToString(CultureInfo.InvariantCulture);

                // With 16 bytes, a dash follows bytes 2, 4 through 14, giving eight groups of four
                // digits and 39 characters in all.
                if (x + 1 != Bytes.Count && (x + 1) % 2 == 0) Code += "-";
            }

            return Code;
        }
    }
}
