using System.Reflection;
using System.Runtime.CompilerServices;

// HTPDU_VERSION shows this file version beside the revision it names, GALDANEX Rev. 3.2.22.
[assembly: AssemblyFileVersion("3.2.22")]
[assembly: InternalsVisibleTo("tests")]
