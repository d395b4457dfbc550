using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("VelviLia")]
[assembly: InternalsVisibleTo("tests")]
