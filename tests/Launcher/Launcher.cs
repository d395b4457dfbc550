/*
 * Runs the BravaRix launcher in this process against the GALDANEXWebServices program, which each
 * test starts on a free loopback port with its own users.json in a temporary folder. The
 * constructor points GALDANEX_SERVER, GALDANEX_API_V2 and GALDANEX_PROBE at that server, records
 * the folder as the install location, and builds fresh sign-in and main forms. Dispose kills the
 * server and removes the registry keys the tests add. Tests set private fields and call private
 * click handlers by reflection through Field and Call, while Answering closes each modal dialog a
 * handler opens and collects its text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using BravaRix;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The launcher against the stand-in web services (started per test on a free loopback port),
    /// with the uninstall entry written as the installer writes it. Dialogs are answered by a timer.
    /// </summary>
    public class Launcher : IDisposable
    {
        private const string Uninstall = @"Software\Microsoft\Windows\CurrentVersion\Uninstall\";
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
        private readonly Process Server;

        /// <summary>
        /// Single-quoted JSON that Json.NET accepts. UPDATE is replaced before the file is written,
        /// either by null or by an update object. The second account has one seat and already a
        /// session on another machine, so it has no seat left.
        /// </summary>
        private const string Users = @"{ 'update': UPDATE, 'notification': null, 'users': [
            { 'email': 'ana@example.com', 'password': 'clave', 'seats': 1, 'sessions': [], 'firstname': 'Ana', 'lastname': 'Pérez', 'company': 'Hidráulica',
              'position': '', 'profession': '', 'phone': '', 'mobile_phone': '', 'state': 13, 'town': 40, 'description': '', 'avatar': '' },
            { 'email': 'luis@example.com', 'password': 'clave', 'seats': 1, 'sessions': [ 'OTRA-MAQUINA' ], 'firstname': 'Luis', 'lastname': '', 'company': '',
              'position': '', 'profession': '', 'phone': '', 'mobile_phone': '', 'state': 0, 'town': 0, 'description': '', 'avatar': '' } ] }";

        public Launcher()
        {
            Directory.CreateDirectory(Folder);
            // Starts with no update on offer.
            File.WriteAllText(Path.Combine(Folder, "users.json"), Users.Replace("UPDATE", "null"));
            TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
            Free.Start();
            // Port 0 lets the system choose a free port, which is read before the listener is
            // released for the server to take.
            int Port = ((IPEndPoint)Free.LocalEndpoint).Port;
            Free.Stop();
            Server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALDANEXWebServices.exe") + "\" " + Port + " \"" + Path.Combine(Folder, "users.json") + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the server prints its first line, so no request is sent before it
            // answers.
            Server.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("GALDANEX_SERVER", "http://127.0.0.1:" + Port + "/api/");
            Environment.SetEnvironmentVariable("GALDANEX_API_V2", "http://127.0.0.1:" + Port + "/apiv2/shtp/");
            Environment.SetEnvironmentVariable("GALDANEX_PROBE", "http://127.0.0.1:" + Port + "/");
            // Written as the installer writes its uninstall entry, with this test's folder as the
            // install location.
            Registry.LocalMachine.CreateSubKey(Uninstall + "GALDANEX").SetValue("InstallLocation", Folder);
            // Passing false means no exception when the key is missing; this clears drawings and
            // choices saved by earlier tests.
            Registry.CurrentUser.CreateSubKey("Software").DeleteSubKeyTree("GALDANEX", false);
            Program.LoginForm = new LoginForm();
            Program.MainForm = new MainForm();
        }

        public void Dispose()
        {
            Program.MainForm.Dispose();
            Program.LoginForm.Dispose();
            Server.Kill();
            // Removes the AutoCAD 2024 entry that some tests add; false lets the call pass when
            // there is none.
            Registry.LocalMachine.DeleteSubKeyTree(Uninstall + "Autodesk AutoCAD 2024 - English", false);
            Registry.CurrentUser.CreateSubKey("Software").DeleteSubKeyTree("GALDANEX", false);
        }

        /// <summary>
        /// Rereads the file on every call, so it shows whatever the server has written since.
        /// </summary>
        private JObject Account(string Email) => (JObject)JObject.Parse(File.ReadAllText(Path.Combine(Folder, "users.json")))["users"].First(U => (string)U["email"] == Email);

        /// <summary>
        /// Only the method name is matched, among non-public instance methods.
        /// </summary>
        private static object Call(object Object, string Method, params object[] Arguments) =>
            Object.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Object, Arguments);

        private static T Field<T>(object Object, string Name) => (T)Object.GetType().GetField(Name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object);

        /// <summary>
        /// Runs Action while a timer answers each modal dialog with Answer (a file dialog gets the
        /// file File); returns the dialogs' texts.
        /// </summary>
        private static List<string> Answering(Action Action, DialogResult Answer = DialogResult.OK, string File = null)
        {
            List<string> Texts = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so it still fires while Action waits
            // inside a dialog's modal loop.
            Timer Timer = new Timer { Interval = 200 };
            Timer.Tick += (Object, EventArgs) =>
            {
                foreach (Form Form in Application.OpenForms.Cast<Form>().Where(F => F.Modal).ToList())
                {
                    // Only the form's controls and their direct children are searched.
                    IEnumerable<Control> Controls = Form.Controls.Cast<Control>().SelectMany(C => new[] { C }.Concat(C.Controls.Cast<Control>()));
                    // A plain ComboBox with DropDown style is taken to be the file dialog's name
                    // box. When File is given, the name is typed and the Open button clicked
                    // instead of recording a text.
                    ComboBox FileName = Controls.OfType<ComboBox>().FirstOrDefault(C => C.GetType() == typeof(ComboBox) && C.DropDownStyle == ComboBoxStyle.DropDown);
                    if (File != null && FileName != null)
                    {
                        FileName.Text = File;
                        Controls.OfType<Button>().First(B => B.Text.Contains("Open")).PerformClick();
                        continue;
                    }
                    // A message box's text comes from its non-public msgbox_text field when the
                    // form has one; otherwise the texts of its controls are joined with spaces.
                    Texts.Add(Form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(Form) as string ?? string.Join(" ", Controls.Select(C => C.Text)));
                    // Setting DialogResult closes the modal dialog with Answer.
                    Form.DialogResult = Answer;
                }
            };
            Timer.Start();
            // The timer is stopped even when Action throws, so it cannot answer dialogs from later
            // tests.
            try { Action(); }
            finally { Timer.Stop(); }
            return Texts;
        }

        private List<string> SignIn(string Email, string Password, DialogResult Answer = DialogResult.OK)
        {
            Field<TextBox>(Program.LoginForm, "TextBoxEmail").Text = Email;
            Field<TextBox>(Program.LoginForm, "TextBoxPassword").Text = Password;
            // The handler is called as a click would call it, with a null sender.
            return Answering(() => Call(Program.LoginForm, "ButtonStartSessionClick", null, EventArgs.Empty), Answer);
        }

        [Fact]
        public void SignInOpensTheMainWindowAndBindsTheSessionToThisMachine()
        {
            // A successful sign-in opens no dialog.
            Assert.Empty(SignIn("ana@example.com", "clave"));
            Assert.True(Program.MainForm.Visible);
            Assert.Equal("Hidráulica", Session.Company);
            Assert.Equal("Jalisco", Session.State);
            Assert.True(Session.Exists());
            // The session code is added to the account's sessions list on the server.
            Assert.Contains(Session.Code, Account("ana@example.com")["sessions"].Select(S => (string)S));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.Equal(new[] { "El correo, o la contraseña son incorrectos." }, SignIn("ana@example.com", "otra"));
            Assert.False(Program.MainForm.Visible);
            Assert.False(Session.Exists());
        }

        [Fact]
        public void AccountWhoseSeatsAreTakenIsRefused()
        {
            Assert.Equal(new[] { "Tu límite de sesiones a sido alcanzado." }, SignIn("luis@example.com", "clave"));
            Assert.False(Program.MainForm.Visible);
        }

        [Fact]
        public void NewerRevisionIsOffered()
        {
            // Offers revision 3.2.23, one above the 3.2.22 the plug-in reports in the start test.
            File.WriteAllText(Path.Combine(Folder, "users.json"), Users.Replace("UPDATE", "{ 'revision': '3.2.23', 'date': '2026-12-01', 'changes': 'Cambios', 'url': 'https://portal.example/x.exe' }"));
            // No declines the update, and sign-in goes on to the main window.
            List<string> Dialogs = SignIn("ana@example.com", "clave", DialogResult.No);
            Assert.Single(Dialogs);
            Assert.Contains("revisión 3.2.23", Dialogs[0]);
            Assert.True(Program.MainForm.Visible);
        }

        [Fact]
        public void ProfileIsSavedToTheServiceWithItsAvatar()
        {
            SignIn("ana@example.com", "clave");
            ProfileControl Profile = Field<ProfileControl>(Program.MainForm, "ProfileControl");
            Field<TabControl>(Program.MainForm, "TabControl").SelectedIndex = 1;
            Field<TextBox>(Profile, "TextBoxCompany").Text = "Aguas del Norte";
            // Changing a field enables Apply.
            Assert.True(Field<Button>(Profile, "ButtonApply").Enabled);
            Assert.Equal(new[] { "La actualización se realizo correctamente." }, Answering(() => Call(Profile, "ButtonApplyClick", null, EventArgs.Empty)));
            JObject Account = this.Account("ana@example.com");
            Assert.Equal("Aguas del Norte", (string)Account["company"]);
            Assert.Equal("Aguas del Norte", Session.Company);
            // The server keeps the avatar under avatars in the folder of users.json, named by the
            // account's email.
            Assert.True(File.Exists(Path.Combine(Folder, "avatars", "ana@example.com.png")));
        }

        [Fact]
        public void SignOutEndsTheSessionAndShowsTheSignInForm()
        {
            SignIn("ana@example.com", "clave");
            ProfileControl Profile = Field<ProfileControl>(Program.MainForm, "ProfileControl");
            // Yes confirms ending the session.
            Answering(() => Call(Profile, "ButtonCloseSessionClick", null, EventArgs.Empty), DialogResult.Yes);
            Assert.False(Program.MainForm.Visible);
            Assert.True(Program.LoginForm.Visible);
            Assert.Equal(string.Empty, Session.Email);
            // The session is removed from the account on the server as well.
            Assert.Empty(Account("ana@example.com")["sessions"]);
        }

        /// <summary>Two drawings added, listed newest first by their date (its text would put January before December) when added and when loaded; one removed.</summary>
        [Fact]
        public void RecentDrawingsAreListedNewestFirstThenRemoved()
        {
            string Drawing = Path.Combine(Folder, "Planta.dwg"), Older = Path.Combine(Folder, "Perfil.dwg");
            // Each file starts with the six-character header followed by 64 zero bytes.
            foreach (string Name in new[] { Older, Drawing })
                File.WriteAllBytes(Name, System.Text.Encoding.ASCII.GetBytes("AC1027").Concat(new byte[64]).ToArray());
            File.SetLastWriteTime(Older, new DateTime(2026, 1, 15));
            File.SetLastWriteTime(Drawing, new DateTime(2026, 12, 10));
            AutoCADControl Control = Field<AutoCADControl>(Program.MainForm, "AutoCADControl");
            DataGridView Files = Field<DataGridView>(Control, "DataGridViewFiles");
            // Each click answers the file dialog with one path, the older drawing first.
            Answering(() => Call(Control, "ButtonAddFileClick", null, EventArgs.Empty), DialogResult.OK, Older);
            Answering(() => Call(Control, "ButtonAddFileClick", null, EventArgs.Empty), DialogResult.OK, Drawing);
            // Listed newest first by write date, even though the older drawing was added first.
            Assert.Equal(new object[] { "Planta", "Perfil" }, Files.Rows.Cast<DataGridViewRow>().Select(Row => Row.Cells[2].Value));
            // Cells[1].Tag holds the release read from the drawing's header.
            Assert.Equal(2013, Files.Rows[0].Cells[1].Tag);
            // One key per drawing under the user's GALDANEX key.
            Assert.Equal(2, Registry.CurrentUser.OpenSubKey(@"Software\GALDANEX").GetSubKeyNames().Length);
            // LoadFiles rebuilds the list from those keys, in the same order.
            Call(Control, "LoadFiles");
            Assert.Equal(new object[] { "Planta", "Perfil" }, Files.Rows.Cast<DataGridViewRow>().Select(Row => Row.Cells[2].Value));

            // A left click on column 4 of the first row, Planta, answered Yes, removes that
            // drawing.
            Answering(() => Call(Control, "DataGridViewFilesCellMouseClick", null, new DataGridViewCellMouseEventArgs(4, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0))), DialogResult.Yes);
            // The handler removes the row once the click is done.
            Application.DoEvents();
            Assert.Equal("Perfil", Assert.Single(Files.Rows.Cast<DataGridViewRow>()).Cells[2].Value);
            // Its registry key goes with it.
            Assert.Single(Registry.CurrentUser.OpenSubKey(@"Software\GALDANEX").GetSubKeyNames());
        }

        /// <summary>Registers an AutoCAD 2024 install as its uninstall entry gives it; its acad.exe is an empty file.</summary>
        private string AutoCAD2024()
        {
            // The install folder holds a Support folder and an acad.exe that cannot run.
            string AutoCAD = Path.Combine(Folder, "AutoCAD 2024");
            Directory.CreateDirectory(Path.Combine(AutoCAD, "Support"));
            File.WriteAllText(Path.Combine(AutoCAD, "acad.exe"), "");
            RegistryKey Key = Registry.LocalMachine.CreateSubKey(Uninstall + "Autodesk AutoCAD 2024 - English");
            Key.SetValue("DisplayName", "Autodesk AutoCAD 2024 - English");
            // InstallLocation ends in '/', as this entry gives it.
            Key.SetValue("InstallLocation", AutoCAD + "/");
            Key.SetValue("DisplayIcon", Path.Combine(AutoCAD, "acad.exe"));
            return AutoCAD;
        }

        /// <summary>Two installs, listed newest first (the registry gives the older first), and drawn with their icons.</summary>
        [Fact]
        public void AutoCADInstallsAreListedFromTheRegistry()
        {
            AutoCAD2024();
            string Older = Path.Combine(Folder, "AutoCAD 2016");
            Directory.CreateDirectory(Path.Combine(Older, "Support"));
            RegistryKey Key = Registry.LocalMachine.CreateSubKey(Uninstall + "Autodesk AutoCAD 2016 - English");
            Key.SetValue("DisplayName", "Autodesk AutoCAD 2016 - English");
            Key.SetValue("InstallLocation", Older + "/");
            // The 2016 entry has no acad.exe of its own and takes its icon from the 2024 one.
            Key.SetValue("DisplayIcon", Path.Combine(Folder, "AutoCAD 2024", "acad.exe"));
            // The finally block removes the 2016 entry, because Dispose removes only the 2024 one.
            try
            {
                AutoCADControl Control = new AutoCADControl(Program.MainForm);
                DataGridView AutoCADS = Field<DataGridView>(Control, "DataGridViewAutoCADS");
                Assert.Equal(new object[] { "Autodesk AutoCAD 2024 - English", "Autodesk AutoCAD 2016 - English" }, AutoCADS.Rows.Cast<DataGridViewRow>().Select(Row => Row.Cells[1].Value));
                Assert.Equal(new object[] { 2018, 2013 }, AutoCADS.Rows.Cast<DataGridViewRow>().Select(Row => Row.Cells[0].Tag));
                Assert.True(Control.ButtonStart.Enabled);
                AutoCADS.Size = new System.Drawing.Size(273, 64);
                // Drawing the grid into a bitmap paints both rows with their icons; any failure
                // surfaces as an exception.
                AutoCADS.DrawToBitmap(new System.Drawing.Bitmap(273, 64), new System.Drawing.Rectangle(0, 0, 273, 64));
            }
            finally { Registry.LocalMachine.DeleteSubKeyTree(Uninstall + "Autodesk AutoCAD 2016 - English", false); }
        }

        /// <summary>
        /// These libc calls let the second start test swap this process's standard input and
        /// output, which a process it starts inherits.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("libc")] private static extern int open(string Path, int Flags, int Mode);
        [System.Runtime.InteropServices.DllImport("libc")] private static extern int dup(int Descriptor);
        [System.Runtime.InteropServices.DllImport("libc")] private static extern int dup2(int Descriptor, int Target);
        [System.Runtime.InteropServices.DllImport("libc")] private static extern int close(int Descriptor);

        /// <summary>
        /// "Iniciar" with the last chosen install: the plug-in is written, then starting the empty acad.exe fails (reported;
        /// the plug-in is removed and the window shows again). The plug-in as written, kept when the window hid to start
        /// AutoCAD, is put back, and the stand-in host put in its place loads ZenviTo through the written acad.lsp and runs
        /// commands that read its resources and its packed libraries.
        /// </summary>
        [Fact]
        public void StartWritesThePlugInThatAutoCADLoadsFromAcadLsp()
        {
            string AutoCAD = AutoCAD2024();
            // The last chosen install is stored before a new MainForm is built, so the new form
            // selects it.
            Program.RegistryKey.SetValue("CurrentAutoCAD", "Autodesk AutoCAD 2024 - English");
            Program.MainForm.Dispose();
            Program.MainForm = new MainForm();
            SignIn("ana@example.com", "clave");
            AutoCADControl Control = Field<AutoCADControl>(Program.MainForm, "AutoCADControl");
            string Plugin = Path.Combine(AutoCAD, "Plugins", "GALDANEX"), Written = Path.Combine(Folder, "Written");
            bool Bundle = false;
            // Runs when the window hides to start AutoCAD. It copies the plug-in files aside
            // before the failed start removes them, and notes whether the bundle's
            // PackageContents.xml existed at that moment.
            Program.MainForm.VisibleChanged += (Sender, Arguments) =>
            {
                if (Program.MainForm.Visible || !Directory.Exists(Plugin)) return;
                Directory.CreateDirectory(Written);
                foreach (string Name in Directory.GetFiles(Plugin)) File.Copy(Name, Path.Combine(Written, Path.GetFileName(Name)));
                Bundle = File.Exists(Path.Combine(Folder, "ApplicationPlugins", "GALDANEX.Bundle", "PackageContents.xml"));
            };
            List<string> Dialogs = Answering(() => Call(Control, "ButtonStartClick", null, EventArgs.Empty));
            // Starting the empty acad.exe fails and is reported in one dialog whose text begins
            // "Error: ".
            Assert.StartsWith("Error: ", Assert.Single(Dialogs));
            Assert.True(Program.MainForm.Visible);
            // After the failure, the plug-in folder and the bundle are both removed.
            Assert.False(Directory.Exists(Plugin));
            Assert.False(Directory.Exists(Path.Combine(Folder, "ApplicationPlugins", "GALDANEX.Bundle")));
            // The bundle did exist while AutoCAD was being started.
            Assert.True(Bundle);
            // The copy is moved back into the plug-in folder so the host can load it.
            Directory.Move(Written, Plugin);
            // Every library listed in GALDANEXPluginsDlls was written.
            foreach (string Name in Control.GALDANEXPluginsDlls) Assert.True(File.Exists(Path.Combine(Plugin, Name)), Name);
            Assert.False(File.Exists(Path.Combine(Folder, "ApplicationPlugins", "GALDANEX.zip")));

            // Each library that the written acad.exe.config redirects is written in the version it redirects to.
            foreach (System.Xml.Linq.XElement Library in System.Xml.Linq.XDocument.Load(Path.Combine(AutoCAD, "acad.exe.config")).Descendants().Where(E => E.Name.LocalName == "dependentAssembly"))
                Assert.Equal(Library.Elements().Last().Attribute("newVersion").Value, AssemblyName.GetAssemblyName(Path.Combine(AutoCAD, "Plugins", "GALDANEX", Library.Elements().First().Attribute("name").Value + ".dll")).Version.ToString());

            // The acad.exe and Autodesk.AutoCAD.dll from the test output replace the empty
            // acad.exe, giving a host that runs.
            foreach (string Name in new[] { "acad.exe", "Autodesk.AutoCAD.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Name), Path.Combine(AutoCAD, Name), true);
            // The user's windows are answered by the tests' Usuario, loaded after the plug-in as one more.
            Process Host = Process.Start(new ProcessStartInfo("mono", "acad.exe \"" + typeof(ZenviTo.Usuario).Assembly.Location + "\"") { WorkingDirectory = AutoCAD, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            // Draws a trace from 0,0 to 10,0 and ends it with an empty line, then runs
            // HTPDU_VERSION and HTPDU_REDES_RECONOCER with the selection all.
            Host.StandardInput.Write("HTPDU_REDES_TRAZO\n0,0\n10,0\n\nHTPDU_VERSION\nHTPDU_REDES_RECONOCER\nall\n");
            // Closing standard input leaves the host no more commands to read after these.
            Host.StandardInput.Close();
            // Output is read to its end before WaitForExit, so a full output pipe cannot stall the
            // host.
            string Output = Host.StandardOutput.ReadToEnd();
            Host.WaitForExit();
            Assert.Contains("NETLOAD " + Path.Combine(AutoCAD, "Plugins", "GALDANEX", "ZenviTo.dll"), Output);
            // The line is drawn on layer GALDANEXTrazos from the typed points.
            Assert.Contains("Line  21  layer \"GALDANEXTrazos\"  StartPoint (0,0,0)  EndPoint (10,0,0)", Output);
            Assert.Contains("GALDANEX Drenaje Urbano (Ver. 3.2.22)", Output);
            // HTPDU_REDES_RECONOCER leaves an entity on HTPDU_RED_A centred at the trace's end
            // point (10,0,0).
            Assert.Contains("layer \"HTPDU_RED_A\"  Center (10,0,0)", Output);
            Assert.DoesNotContain("Exception", Output);
        }

        /// <summary>
        /// "Iniciar" with two of three drawings ticked: the plug-in is written and the stand-in host in the install starts
        /// with the ticked drawings, opens them, loads ZenviTo through the written acad.lsp and runs the commands it reads
        /// (from this process's standard input, here a file; its output, here another file). When it exits, the plug-in is
        /// removed and the launcher window comes back.
        /// </summary>
        [Fact]
        public void StartOpensTheTickedDrawingsAndTheWindowComesBack()
        {
            string AutoCAD = AutoCAD2024();
            foreach (string Name in new[] { "acad.exe", "Autodesk.AutoCAD.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Name), Path.Combine(AutoCAD, Name), true);
            string[] Drawings = { Path.Combine(Folder, "Planta.dwg"), Path.Combine(Folder, "Perfil.dwg"), Path.Combine(Folder, "Corte.dwg") };
            foreach (string Drawing in Drawings)
            {
                File.WriteAllBytes(Drawing, System.Text.Encoding.ASCII.GetBytes("AC1027").Concat(new byte[64]).ToArray());
                // One key per drawing, named by its path with each '/' turned into '|'.
                RegistryKey Key = Registry.CurrentUser.CreateSubKey(@"Software\GALDANEX\" + Drawing.Replace('/', '|'));
                Key.SetValue("Location", Drawing);
                // Selected holds "True" or "False"; only the third drawing is unticked.
                Key.SetValue("Selected", (Drawing != Drawings[2]).ToString());
            }
            // The new MainForm reads these keys as it is built.
            Program.MainForm.Dispose();
            Program.MainForm = new MainForm();
            SignIn("ana@example.com", "clave");
            AutoCADControl Control = Field<AutoCADControl>(Program.MainForm, "AutoCADControl");

            string Output = Path.Combine(Folder, "output.txt");
            File.WriteAllText(Path.Combine(Folder, "input.txt"), "HTPDU_REDES_TRAZO\n0,0\n10,0\n\n");
            // The current standard input and output are saved with dup. The input file is opened
            // read-only (flags 0); the output file is opened with flags 0x241, which on Linux is
            // O_WRONLY | O_CREAT | O_TRUNC, and mode 420, which is 644 in octal.
            int[] Saved = { dup(0), dup(1) }, Opened = { open(Path.Combine(Folder, "input.txt"), 0, 0), open(Output, 0x241, 420) };
            List<string> Dialogs;
            try
            {
                // Descriptors 0 and 1 now point at the files, so the host started below inherits
                // them.
                dup2(Opened[0], 0);
                dup2(Opened[1], 1);
                Dialogs = Answering(() => Call(Control, "ButtonStartClick", null, EventArgs.Empty));
                // The window hides while the host runs.
                Assert.False(Program.MainForm.Visible);
                // Pumps messages for up to a minute until the window shows again after the host
                // exits.
                for (DateTime End = DateTime.Now.AddMinutes(1); !Program.MainForm.Visible && DateTime.Now < End; System.Threading.Thread.Sleep(20)) Application.DoEvents();
            }
            finally
            {
                // Restored in finally, so later output reaches the real standard output even when
                // the start fails.
                dup2(Saved[0], 0);
                dup2(Saved[1], 1);
                foreach (int Descriptor in Saved.Concat(Opened)) close(Descriptor);
            }
            // No dialog means the start raised no error.
            Assert.Empty(Dialogs);
            Assert.True(Program.MainForm.Visible);
            string Text = File.ReadAllText(Output);
            Assert.Contains("OPEN " + Drawings[0], Text);
            Assert.Contains("OPEN " + Drawings[1], Text);
            // The unticked drawing appears nowhere in the output.
            Assert.DoesNotContain(Drawings[2], Text);
            Assert.Contains("NETLOAD " + Path.Combine(AutoCAD, "Plugins", "GALDANEX", "ZenviTo.dll"), Text);
            Assert.Contains("layer \"GALDANEXTrazos\"  StartPoint (0,0,0)  EndPoint (10,0,0)", Text);
            // Once the host has exited, the plug-in folder, the bundle and the zip are all
            // removed.
            Assert.False(Directory.Exists(Path.Combine(AutoCAD, "Plugins", "GALDANEX")));
            Assert.False(Directory.Exists(Path.Combine(Folder, "ApplicationPlugins", "GALDANEX.Bundle")));
            Assert.False(File.Exists(Path.Combine(Folder, "ApplicationPlugins", "GALDANEX.zip")));
        }
    }
}
