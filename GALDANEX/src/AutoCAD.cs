/*
 * Holds a fixed, hand-written table of AutoCAD and Civil 3D product entries, one or more per
 * release year from 2013 to 2025, and works out which release year the running assembly belongs
 * to. CurrentVersion reads only the executing assembly's file path and the Versions array. It
 * never consults Products, so matching the year against the table is left to callers.
 */
using System.Collections.Generic;
using System.Reflection;

namespace GALDANEX
{
    internal sealed class AutoCAD
    {
        /// <summary>
        /// Kept in ascending order because CurrentVersion returns the first year found in the path.
        /// A path containing both "2013" and "2020" therefore yields 2013. The last element also
        /// serves as the fallback.
        /// </summary>
        private static readonly int[] Versions = new int[] { 2013, 2014, 2015, 2016, 2017, 2018, 2019, 2020, 2021, 2022, 2023, 2024, 2025 };
        /// <summary>
        /// For 2013 to 2020 each Name ends in " -". From 2021 on, Names have no suffix and include
        /// an extra plain "AutoCAD &lt;year&gt;" form, giving four entries per year instead of
        /// three.
        /// </summary>
        internal static List<AutoCAD> Products = new List<AutoCAD>()
        {
            new AutoCAD("AutoCAD 2013 -", "AutoCAD", 2013, 2013),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2013 -", "Civil 3D", 2013, 2013),
            new AutoCAD("Autodesk Civil 3D 2013 -", "Civil 3D", 2013, 2013),

            new AutoCAD("Autodesk AutoCAD 2014 -", "AutoCAD", 2014, 2013),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2014 -", "Civil 3D", 2014, 2013),
            new AutoCAD("Autodesk Civil 3D 2014 -", "Civil 3D", 2014, 2013),

            new AutoCAD("Autodesk AutoCAD 2015 -", "AutoCAD", 2015, 2013),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2015 -", "Civil 3D", 2015, 2013),
            new AutoCAD("Autodesk Civil 3D 2015 -", "Civil 3D", 2015, 2013),

            new AutoCAD("Autodesk AutoCAD 2016 -", "AutoCAD", 2016, 2013),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2016 -", "Civil 3D", 2016, 2013),
            new AutoCAD("Autodesk Civil 3D 2016 -", "Civil 3D", 2016, 2013),

            new AutoCAD("Autodesk AutoCAD 2017 -", "AutoCAD", 2017, 2013),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2017 -", "Civil 3D", 2017, 2013),
            new AutoCAD("Autodesk Civil 3D 2017 -", "Civil 3D", 2017, 2013),
            
            new AutoCAD("Autodesk AutoCAD 2018 -", "AutoCAD", 2018, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2018 -", "Civil 3D", 2018, 2018),
            new AutoCAD("Autodesk Civil 3D 2018 -", "Civil 3D", 2018, 2018),

            new AutoCAD("Autodesk AutoCAD 2019 -", "AutoCAD", 2019, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2019 -", "Civil 3D", 2019, 2018),
            new AutoCAD("Autodesk Civil 3D 2019 -", "Civil 3D", 2019, 2018),

            new AutoCAD("Autodesk AutoCAD 2020 -", "AutoCAD", 2020, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2020 -", "Civil 3D", 2020, 2018),
            new AutoCAD("Autodesk Civil 3D 2020 -", "Civil 3D", 2020, 2018),

            new AutoCAD("AutoCAD 2021", "AutoCAD", 2021, 2018),
            new AutoCAD("Autodesk AutoCAD 2021", "AutoCAD", 2021, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2021", "Civil 3D", 2021, 2018),
            new AutoCAD("Autodesk Civil 3D 2021", "Civil 3D", 2021, 2018),

            new AutoCAD("AutoCAD 2022", "AutoCAD", 2022, 2018),
            new AutoCAD("Autodesk AutoCAD 2022", "AutoCAD", 2022, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2022", "Civil 3D", 2022, 2018),
            new AutoCAD("Autodesk Civil 3D 2022", "Civil 3D", 2022, 2018),

            new AutoCAD("AutoCAD 2023", "AutoCAD", 2023, 2018),
            new AutoCAD("Autodesk AutoCAD 2023", "AutoCAD", 2023, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2023", "Civil 3D", 2023, 2018),
            new AutoCAD("Autodesk Civil 3D 2023", "Civil 3D", 2023, 2018),

            new AutoCAD("AutoCAD 2024", "AutoCAD", 2024, 2018),
            new AutoCAD("Autodesk AutoCAD 2024", "AutoCAD", 2024, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2024", "Civil 3D", 2024, 2018),
            new AutoCAD("Autodesk Civil 3D 2024", "Civil 3D", 2024, 2018),

            new AutoCAD("AutoCAD 2025", "AutoCAD", 2025, 2018),
            new AutoCAD("Autodesk AutoCAD 2025", "AutoCAD", 2025, 2018),
            new AutoCAD("Autodesk AutoCAD Civil 3D 2025", "Civil 3D", 2025, 2018),
            new AutoCAD("Autodesk Civil 3D 2025", "Civil 3D", 2025, 2018)
        };

        internal static int CurrentVersion
        {
            // Rebuilds the year strings and reads the assembly location on every access; nothing
            // is cached.
            get
            {
                // Plain substring test on the full path. For example,
                // ".../Plugins/2022/GALDANEX.dll" contains "2022", so 2022 is returned.
                foreach (int v in Versions)
                    if (Assembly.GetExecutingAssembly().Location.Contains(v.ToString()))
                        return v;

                // When no year appears anywhere in the path, the newest listed year, 2025, is
                // assumed.
                return Versions[Versions.Length - 1];
            }
        }

        internal string Name { get; }
        internal string ProductName { get; }
        internal int Version { get; }
        /// <summary>
        /// Not the same as Version. In Products it is 2013 for releases 2013 to 2017 and 2018 for
        /// releases 2018 to 2025.
        /// </summary>
        internal int FileVersion { get; }

        /// <summary>
        /// Private, so the static Products list is the only source of instances.
        /// </summary>
        private AutoCAD(string Name, string ProductName, int Version, int FileVersion)
        {
            this.Name = Name;
            this.ProductName = ProductName;
            this.Version = Version;
            this.FileVersion = FileVersion;
        }
    }
}
