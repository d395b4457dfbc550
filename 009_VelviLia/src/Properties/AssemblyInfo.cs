using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("2.1.3")]
[assembly: InternalsVisibleTo("tests")]
