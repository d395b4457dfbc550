/*
 * Entry point of the setup wizard. It refuses to start when another setup copy, the uninstaller or
 * the application itself is running, and otherwise runs WelcomeForm. The static fields carry the
 * install path and shortcut choices that InstallForm reads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SelmeTro
{
static class Program
{
public const bool Release = true;
public static string ProgramInstallationPath;
public static bool DirectAccessStartMenu;
public static bool DirectAccessDesktop;
/// <summary>
/// Sums the byte lengths of the three embedded install files, opening the streams anew on every
/// read. CreateRegistries turns this total into EstimatedSize.
/// </summary>
public static long Size
{
get
{
using (Stream GALDANEX = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEX.exe"))
using (Stream GALDANEXUninstaller = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEXUninstaller.exe"))
using (Stream GALDANEXIcon = Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEXIcon.ico"))
{
return GALDANEX.Length + GALDANEXUninstaller.Length + GALDANEXIcon.Length;
}
}
}

[STAThread]
static void Main()
{
// The current process is counted when its name is GALDANEXSetup, so a count above 1 means another
// copy is running.
if (Process.GetProcessesByName("GALDANEXSetup").Count() > 1) { MessageBox.Show("El asistente de instalación de GALDANEX esta en ejecución.", "Inicio", MessageBoxButtons.OK, MessageBoxIcon.Error); }
else if (Process.GetProcessesByName("GALDANEXUninstall").Length > 0 || Process.GetProcessesByName("GALDANEX").Length > 0) { MessageBox.Show("Imposible iniciar el asistente de instalación de GALDANEX.", "Inicio", MessageBoxButtons.OK, MessageBoxIcon.Error); }
else
{
Application.EnableVisualStyles();
Application.SetCompatibleTextRenderingDefault(false);
Application.Run(new WelcomeForm());
}
}
}
}
