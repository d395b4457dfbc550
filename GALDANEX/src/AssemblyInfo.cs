using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GALDANEX")]
[assembly: InternalsVisibleTo("SelmeTro")]
[assembly: InternalsVisibleTo("BraroMex")]
[assembly: InternalsVisibleTo("ZenviTo")]
[assembly: InternalsVisibleTo("VelviLia")]
[assembly: InternalsVisibleTo("tests")]
