/*
 * Keeps the user's name, email and picture in a per-user registry key, and checks whether a stored
 * code matches one derived from the email and this machine's baseboard serial. Each property
 * reopens the key, creating it if absent, on every access, so no handle is held between calls.
 * Existe hashes email plus serial with MD5, formats the digest as dash-grouped uppercase hex and
 * compares it ordinally with Codigo.
 */
using System.Collections.Generic;
using System.Drawing;
using Sysc = System.Convert;
using Syse = System.Environment;
using Sysg = System.Globalization;
using Sysi = System.IO;
using Sysm = System.Management;
using Sysr = Microsoft.Win32;
using Syss = System.Security.Cryptography;
using Syst = System.Text;

namespace BraroMex
{
	abstract class Sesion
	{
		/// <summary>
		/// On a 64-bit OS the 64-bit view is used, so a 32-bit process reads the same key as a
		/// 64-bit one.
		/// </summary>
		private static readonly Sysr.RegistryView RegistryView = Syse.Is64BitOperatingSystem ? Sysr.RegistryView.Registry64 : Sysr.RegistryView.Registry32;
		private static Sysr.RegistryKey RegistryKey => Sysr.RegistryKey.OpenBaseKey(Sysr.RegistryHive.CurrentUser, RegistryView).CreateSubKey("Software\\GALDANEX", true);
		/// <summary>
		/// A missing value is first written as empty through the setter, so the getter returns an
		/// empty string and the value exists afterwards.
		/// </summary>
		internal static string Nombre { get => RegistryKey.GetValue("UserFirstName") == null ? (Nombre = string.Empty) : Sysc.ToString(RegistryKey.GetValue("UserFirstName")); set => RegistryKey.SetValue("UserFirstName", value, Sysr.RegistryValueKind.String); }
		internal static string Apellidos { get => RegistryKey.GetValue("UserLastName") == null ? (Apellidos = string.Empty) : Sysc.ToString(RegistryKey.GetValue("UserLastName")); set => RegistryKey.SetValue("UserLastName", value, Sysr.RegistryValueKind.String); }
		internal static string Correo { get => RegistryKey.GetValue("UserEmail") == null ? (Correo = string.Empty) : Sysc.ToString(RegistryKey.GetValue("UserEmail")); set => RegistryKey.SetValue("UserEmail", value, Sysr.RegistryValueKind.String); }
		internal static Image Foto
		{
			get
			{
				// When the value is unset or empty, the default icon is stored first, so the next
				// line always decodes a stored Base64 string.
				if (RegistryKey.GetValue("UserPicture") == null || Sysc.ToString(RegistryKey.GetValue("UserPicture")).Length == 0) Foto = Properties.Resources.UserIcon;
				return Funciones.StringToImage(Sysc.ToString(RegistryKey.GetValue("UserPicture")));
			}
			set => RegistryKey.SetValue("UserPicture", Funciones.ImageToBase64(value), Sysr.RegistryValueKind.String);
		}
		/// <summary>
		/// The registry value wins; otherwise the file in the System folder, then the one in
		/// SystemX86, is read; with none of them the result is empty.
		/// </summary>
		internal static string Codigo { get => RegistryKey.GetValue("Code") != null ? Sysc.ToString(RegistryKey.GetValue("Code")) : Sysi.File.Exists(Syse.GetFolderPath(Syse.SpecialFolder.System) + "\\code.galdanex") ? Sysi.File.ReadAllText(Syse.GetFolderPath(Syse.SpecialFolder.System) + "\\code.galdanex") : Sysi.File.Exists(Syse.GetFolderPath(Syse.SpecialFolder.SystemX86) + "\\code.galdanex") ? Sysi.File.ReadAllText(Syse.GetFolderPath(Syse.SpecialFolder.SystemX86) + "\\code.galdanex") : string.Empty; }
		internal static string MotherBoardId
		{
			get
			{
				string _1 = string.Empty;
				Sysm.ManagementObjectSearcher _2 = new Sysm.ManagementObjectSearcher("Select * From Win32_BaseBoard");
				foreach (Sysm.ManagementObject _3 in _2.Get())
				{
					// Serials of all baseboards found are concatenated in enumeration order; with
					// none, the result is empty.
					_1 += _3["SerialNumber"].ToString();
				}
				return _1;
			}
		}
		internal static bool Existe() => string.Equals(GenerateCode(Correo), Codigo, System.StringComparison.Ordinal);
		private static string GenerateCode(string Email) => GenerateCode(new Syss.MD5CryptoServiceProvider().ComputeHash(Syst.Encoding.ASCII.GetBytes(Email + MotherBoardId)));
		private static string GenerateCode(IList<byte> Bytes)
		{
			string _1 = string.Empty;
			for (int _2 = 0; _2 < Bytes.Count; _2++)
			{
				int _3 = Bytes[_2];
				int _4 = _3 & 15;
				int _5 = _3 >> 4 & 15;
				// Nibbles above 9 become letters from 65 ('A') up, so byte 171 gives high 10 and
				// low 11, written "AB".
				if (_5 > 9) _1 += ((char)(_5 - 10 + 65)).ToString(Sysg.CultureInfo.InvariantCulture);
				else _1 += _5.ToString(Sysg.CultureInfo.InvariantCulture);
				if (_4 > 9) _1 += ((char)(_4 - 10 + 65)).ToString(Sysg.CultureInfo.InvariantCulture);
				else _1 += _4.ToString(Sysg.CultureInfo.InvariantCulture);
				// A dash follows every second byte except the last, so a 16-byte MD5 digest yields
				// eight groups of four hex digits.
				if (_2 + 1 != Bytes.Count && (_2 + 1) % 2 == 0) _1 += "-";
			}
			return _1;
		}
	}
}
