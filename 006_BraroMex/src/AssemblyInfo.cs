using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("ZenviTo")]
[assembly: InternalsVisibleTo("tests")]
