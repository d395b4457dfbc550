using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("NortaVia")]
[assembly: InternalsVisibleTo("tests")]
