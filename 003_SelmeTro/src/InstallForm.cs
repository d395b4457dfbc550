/*
 * Runs the install step of a setup wizard. Show starts two background workers. One advances the
 * progress display, copies three embedded resources into Program.ProgramInstallationPath, creates
 * shortcuts and writes an uninstall registry entry. The other cycles slide images and captions for
 * as long as the form is visible. Both workers reach controls only through Invoke. On success the
 * Next button is enabled, and clicking it hides this form and shows FinishForm. On an exception a
 * report goes to Internet.SendException and the form closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace SelmeTro
{
public partial class InstallForm : Form
{
ResumeForm ResumeForm;
FinishForm FinishForm;
ulong TotalSize = 0;
ulong ExtractedSize = 0;
ulong LastBytesTransfered = 0;
/// <summary>
/// Images and Descriptions are parallel arrays that Slides reads with the same index, so they must
/// keep the same length and order (15 each here). Slides wraps on Images.Length, so a shorter
/// Descriptions would throw inside the loop.
/// </summary>
Bitmap[] Images = new Bitmap[] { Properties.Resources.AutoCADS, Properties.Resources._00ReconocimientoDeRed, Properties.Resources._01Red, Properties.Resources._02Rasante, Properties.Resources._03SentidoDeFlujo, Properties.Resources._04CalculoHidraulico, Properties.Resources._05Excel, Properties.Resources._06EdicionDePerfiles, Properties.Resources._07Perfiles, Properties.Resources._08CalculoDeCanales, Properties.Resources._09IDF, Properties.Resources._10ReconocimientoDeCuenca, Properties.Resources._11ReconocimientoDeNubeDeEstaciones, Properties.Resources._12PoligonosDeThiessen, Properties.Resources._13DetallesSanitarios };
string[] Descriptions = new string[] { "Compatibilidad con Versiones de AutoCAD", "Reconocimiento de Redes", "Numeración de Pozos de Visita", "Asignación de Rasantes", "Cálculo de Sentido de Flujo", "Configuración de Cálculo Hidráulico", "Resultados de Cálculo Hidráulico", "Edición de Perfiles", "Ilustración de Perfiles", "Cálculo de Canales", "Intensidad - Duración - Frecuencia", "Reconocimiento de Cuencas", "Reconocimiento de Nube de Estaciones", "Polígonos de Thiessen", "Detalles Sanitarios" };

/// <summary>
/// Keeps the ResumeForm passed in and builds FinishForm once, handing it this form. FinishForm's
/// FormClosing is wired to close this form, so ending the finish step also ends this one.
/// </summary>
public InstallForm(ResumeForm ResumeForm)
{
// Both background workers marshal their control updates through Invoke; the cross-thread check is
// turned off here before any control exists.
Control.CheckForIllegalCrossThreadCalls = false;
InitializeComponent();
Text = "GALDANEX";
this.ResumeForm = ResumeForm;
FinishForm = new FinishForm(this);
FinishForm.FormClosing += new FormClosingEventHandler(Close);
}

/// <summary>
/// The new modifier hides Form.Show rather than overriding it. The workers start only when Show is
/// called through an InstallForm reference; a call through a Form variable runs the base Show and
/// installs nothing.
/// </summary>
public new void Show()
{
// The form is shown before the workers start because Slides loops only while Visible is true; on a
// hidden form it would exit at once.
base.Show();
CenterToScreen();
BackgroundWorkerInstallation = new System.ComponentModel.BackgroundWorker();
BackgroundWorkerInstallation.WorkerReportsProgress = true;
BackgroundWorkerInstallation.DoWork += new System.ComponentModel.DoWorkEventHandler(Installation);
BackgroundWorkerInstallation.RunWorkerAsync();
BackgroundWorkerSlides = new System.ComponentModel.BackgroundWorker();
BackgroundWorkerSlides.DoWork += new System.ComponentModel.DoWorkEventHandler(Slides);
BackgroundWorkerSlides.RunWorkerAsync();
}

private void Installation(object Object, System.ComponentModel.DoWorkEventArgs DoWorkEventArgs)
{
try
{
if (Directory.Exists(Program.ProgramInstallationPath) == false) { Directory.CreateDirectory(Program.ProgramInstallationPath); }
// Progress is not tied to the copying, which happens after the loop. Each pass shows the current
// value, then adds a random 0 to 10 and sleeps under one second. For example, 95.2 is shown, then
// adding 6.1 gives 101.3 and ends the loop, so the bar never gets a value above 100.
double Progress = 0;
do
{
Invoke((MethodInvoker)(() => { ProgressLabel.Text = "Instalación en Proceso... (" + Progress.ToString("F") + ")%"; ProgressBar.Value = Convert.ToInt32(Progress); }));
Progress += new Random().NextDouble() * 10;
Thread.Sleep(new Random().Next(1000));
}
while (Progress < 100);
// With the bar pinned at 100, the label then steps through fixed figures as each of the three
// files is written.
Invoke((MethodInvoker)(() => { ProgressBar.Value = 100; ProgressLabel.Text = "Instalación en Proceso... (99.97)%"; }));
// FileMode.Create overwrites an existing file, so running setup again replaces all three files.
FileStream GALDANEX = new FileStream(Program.ProgramInstallationPath + "\\GALDANEX.exe", FileMode.Create, FileAccess.Write);
Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEX.exe").CopyTo(GALDANEX);
GALDANEX.Close();
Invoke((MethodInvoker)(() => { ProgressLabel.Text = "Instalación en Proceso... (99.98)%"; }));
FileStream GALDANEXIcon = new FileStream(Program.ProgramInstallationPath + "\\GALDANEXIcon.ico", FileMode.Create, FileAccess.Write);
Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEXIcon.ico").CopyTo(GALDANEXIcon);
GALDANEXIcon.Close();
Invoke((MethodInvoker)(() => { ProgressLabel.Text = "Instalación en Proceso... (99.99)%"; }));
FileStream GALDANEXUninstaller = new FileStream(Program.ProgramInstallationPath + "\\GALDANEXUninstaller.exe", FileMode.Create, FileAccess.Write);
Assembly.GetExecutingAssembly().GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEXUninstaller.exe").CopyTo(GALDANEXUninstaller);
GALDANEXUninstaller.Close();
// The GALDANEX Start menu folder must exist before the two shortcuts are saved into it. The
// top-level Start menu and desktop shortcuts are added only when the matching Program flags are
// set.
if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\GALDANEX") == false) { Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\GALDANEX"); }
CreateDirectAccess(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\GALDANEX", "GALDANEX", "GALDANEX");
CreateDirectAccess(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\GALDANEX", "GALDANEXUninstaller", "GALDANEXUninstaller");
if (Program.DirectAccessStartMenu) { CreateDirectAccess(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), "GALDANEX", "GALDANEX"); }
if (Program.DirectAccessDesktop) { CreateDirectAccess(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "GALDANEX", "GALDANEX"); }
CreateRegistries();
// This is the only place ButtonNext is enabled, so FinishForm is reachable only after every step
// above has succeeded.
Invoke((MethodInvoker)(() => { ProgressLabel.Text = "Instalación Finalizada..."; ButtonNext.Enabled = true; ActiveControl = ButtonNext; }));
}
catch (Exception Exception)
{
// SendException returns quietly when offline or when sending fails, so the form closes either way.
Invoke((MethodInvoker)(() => { Internet.SendException(Assembly.GetExecutingAssembly().GetName().Name, Exception, this); Close(); }));
}
}

/// <summary>
/// Visible is read on the UI thread at the top of each pass, so the loop ends within one 5-second
/// sleep after ButtonNextClick hides the form. With 15 images, i runs 0 to 14 and then back to 0.
/// </summary>
private void Slides(object Object, System.ComponentModel.DoWorkEventArgs DoWorkEventArgs)
{
int i = 0;
while((bool)Invoke((Func<bool>)(() => Visible)))
{
// Invoke blocks until the lambda runs, so the lambda reads i before the increment on the next
// line.
Invoke((MethodInvoker)(() => { SlidePictureBox.BackgroundImage = Images[i]; DescriptionSlideLabel.Text = Descriptions[i]; }));
if (++i == Images.Length) { i = 0; }
Thread.Sleep(5000);
}
}

/// <summary>
/// Saves Path\Name.lnk through the WSH COM object. Its target is ProgramName.exe in the install
/// folder and its icon is the installed .ico, so it must run after those files are copied.
/// </summary>
private void CreateDirectAccess(string Path, string Name, string ProgramName)
{
IWshRuntimeLibrary.WshShell Shell = new IWshRuntimeLibrary.WshShell();
IWshRuntimeLibrary.IWshShortcut Shortcut = Shell.CreateShortcut(Path + "\\" + Name + ".lnk") as IWshRuntimeLibrary.IWshShortcut;
Shortcut.Description = Name;
Shortcut.IconLocation = Program.ProgramInstallationPath + "\\GALDANEXIcon.ico";
Shortcut.TargetPath = Program.ProgramInstallationPath + "\\" + ProgramName + ".exe";
Shortcut.Save();
}

/// <summary>
/// Writes the Uninstall entry that Windows reads for its installed-programs list. EstimatedSize is
/// in kilobytes, so Program.Size in bytes is divided by 1024 with truncation; for example,
/// 3,146,000 bytes gives 3072.
/// </summary>
private void CreateRegistries()
{
// Writing under HKLM needs administrator rights. GALDANEX.Software.RegistryView selects the 32-bit
// or 64-bit registry view.
RegistryKey GALDANEXSubkey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, GALDANEX.Software.RegistryView).CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\GALDANEX");
GALDANEXSubkey.SetValue("DisplayName", "GALDANEX", RegistryValueKind.String);
GALDANEXSubkey.SetValue("Publisher", "Compañía Ejemplo S.A. de C.V.", RegistryValueKind.String);
GALDANEXSubkey.SetValue("InstallLocation", Program.ProgramInstallationPath, RegistryValueKind.ExpandString);
GALDANEXSubkey.SetValue("DisplayIcon", Program.ProgramInstallationPath + "\\GALDANEXIcon.ico", RegistryValueKind.String);
GALDANEXSubkey.SetValue("UninstallString", Program.ProgramInstallationPath + "\\GALDANEXUninstaller.exe", RegistryValueKind.ExpandString);
GALDANEXSubkey.SetValue("DisplayVersion", "3.2.22", RegistryValueKind.String);
GALDANEXSubkey.SetValue("EstimatedSize", Program.Size / 1024, RegistryValueKind.DWord);
GALDANEXSubkey.Close();
}

private void Close(object Object, FormClosingEventArgs FormClosingEventArgs)
{
Close();
}

/// <summary>
/// Hiding sets Visible to false, which stops the Slides loop.
/// </summary>
private void ButtonNextClick(object Object, EventArgs EventArgs)
{
Hide();
FinishForm.Show();
}
}
}
