using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GALDANEX")]
[assembly: InternalsVisibleTo("GALDANEXSetup")]
[assembly: InternalsVisibleTo("BraroMex")]
[assembly: InternalsVisibleTo("ZenviTo")]
[assembly: InternalsVisibleTo("VelviLia")]
[assembly: InternalsVisibleTo("tests")]
