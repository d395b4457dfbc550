#!/bin/sh
# Stand-in for the .NET Framework 4.8 setup's registry entry: Mono runs the 4.8 profile but writes no NDP key, so this writes the one that setup would into Mono's registry (HKLM: /etc/mono/registry, or $MONO_REGISTRY_PATH; run as root).
set -e
test -d /usr/lib/mono/4.8-api || { echo "Mono's .NET Framework 4.8 profile is missing (apt-get install mono-complete)." >&2; exit 1; }
csharp -e '
var Key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full");
Key.SetValue("Install", 1, Microsoft.Win32.RegistryValueKind.DWord);
Key.SetValue("InstallPath", "/usr/lib/mono/4.5/", Microsoft.Win32.RegistryValueKind.String);
Key.SetValue("Release", 528040, Microsoft.Win32.RegistryValueKind.DWord);
Key.SetValue("Version", "4.8.03761", Microsoft.Win32.RegistryValueKind.String);
Key.Close();
print("HKLM\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full: Release " + 528040);
'
