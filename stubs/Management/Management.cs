// Stand-in for System.Management (WMI): Mono's throws NotImplementedException; this answers the queries the code makes from the machine's DMI and os-release files.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Management
{
    public class ManagementObject
    {
        private readonly Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementObject(Dictionary<string, object> Properties) { foreach (var P in Properties) this.Properties[P.Key] = P.Value; }

        /// <summary>
        /// A property name that is not present gives null here, whereas System.Management throws a
        /// ManagementException for an unknown property.
        /// </summary>
        public object this[string PropertyName] => Properties.TryGetValue(PropertyName, out object Value) ? Value : null;
    }

    public class ManagementObjectCollection : IEnumerable<ManagementObject>
    {
        private readonly List<ManagementObject> Objects;
        internal ManagementObjectCollection(List<ManagementObject> Objects) { this.Objects = Objects; }
        public int Count => Objects.Count;
        public IEnumerator<ManagementObject> GetEnumerator() => Objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Objects.GetEnumerator();
    }

    public class ManagementClass
    {
        private readonly string ClassName;
        public ManagementClass(string Path) { ClassName = Path; }
        public ManagementObjectCollection GetInstances() => Wmi.Instances(ClassName);
    }

    public class ManagementObjectSearcher
    {
        private readonly string ClassName;
        // Only "SELECT * FROM <class>" queries are made.
        public ManagementObjectSearcher(string QueryString) { ClassName = QueryString.Trim().Split(' ').Last(); }
        public ManagementObjectCollection Get() => Wmi.Instances(ClassName);
    }

    internal static class Wmi
    {
        private static string Dmi(string Name)
        {
            try { return File.ReadAllText("/sys/class/dmi/id/" + Name).Trim(); }
            catch { return string.Empty; }
        }

        private static string OsRelease(string Key)
        {
            try
            {
                foreach (string Line in File.ReadAllLines("/etc/os-release"))
                    if (Line.StartsWith(Key + "=")) return Line.Substring(Key.Length + 1).Trim('"');
            }
            catch { }
            return string.Empty;
        }

        internal static ManagementObjectCollection Instances(string ClassName)
        {
            var Objects = new List<ManagementObject>();
            // Any class other than these two gives an empty collection here, while WMI throws for
            // a class it does not know, and unreadable DMI or os-release files give empty strings.
            if (string.Equals(ClassName, "Win32_BaseBoard", StringComparison.OrdinalIgnoreCase))
                Objects.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Manufacturer", Dmi("board_vendor") },
                    { "Product", Dmi("board_name") },
                    { "SerialNumber", Dmi("board_serial") }
                }));
            else if (string.Equals(ClassName, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
                Objects.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Caption", OsRelease("PRETTY_NAME") },
                    { "OSArchitecture", Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit" }
                }));
            return new ManagementObjectCollection(Objects);
        }
    }
}
