/*
 * Runs the client's startup. It can first wait for a parent process, given by its process ID, to
 * exit. It then refuses to start if the install key is missing, another instance is running, or a
 * setup, uninstall or updater process is active. Otherwise it writes the name and version into
 * that key. It builds all three forms up front in static fields and shows the splash modally. Then
 * it runs the main form if Session.Exists accepts the stored session, or the login form if not.
 * Any exception that escapes is passed to WebService.SendException.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Management;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows.Forms;
using GALDANEX;
using BraroMex;
using System.Linq;

namespace BravaRix
{
    public static class Program
    {
        public static SplashForm SplashForm;
        public static LoginForm LoginForm;
        public static MainForm MainForm;

        public static readonly RegistryView RegistryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
        public static RegistryKey RegistryKey
        {
            get { return Software.SoftwareRegistry; }
        }
        public static readonly Image[] LoadingImages = { Properties.Resources.GreenLoading, Properties.Resources.BlueLoading };
        public static readonly Color[] Colors = { Color.YellowGreen, Color.DodgerBlue };
        public static string InstallLocation
        {
            get { return Software.InstallLocation; }
        }

        [STAThread]
        public static void Main(string[] Arguments)
        {
            try
            {
                if (Arguments.Length != 0)
                {
                    // The first argument must be an integer process ID. Text that does not parse
                    // throws, and the outer catch reports it.
                    int Parent = Convert.ToInt32(Arguments[0]);
                    try
                    {
                        // Spins until GetProcessById throws because that process is gone. The
                        // empty catch then lets startup continue.
                        while (Process.GetProcessById(Parent) != null) { }
                    }
                    catch { }
                }

                // A null key from Software.SoftwareRegistry ends startup with an error box before
                // any form is created.
                if (RegistryKey == null)
                {
                    MyMessageBox.Show("GALDANEX", "GALDANEX no esta instalado correctamente." + MyMessageBox.NewLine + "Intente instalarlo nuevamente.", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                    return;
                }

                // The current process is included in this count when it runs under this name, so
                // only a count above one means another instance is open.
                if (Process.GetProcessesByName("GALDANEX").Count() > 1)
                {
                    MyMessageBox.Show("GALDANEX", "GALDANEX esta en ejecución.", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                    return;
                }
                else if (Process.GetProcessesByName("GALDANEXSetup").Length != 0 || Process.GetProcessesByName("GALDANEXUninstall").Length != 0 || Process.GetProcessesByName("GALDANEXUpdater").Length != 0)
                {
                    // Reached when any setup, uninstall or updater process is running, so startup
                    // does not touch the installation while one of them is active.
                    MyMessageBox.Show("GALDANEX", "Imposible iniciar GALDANEX." + MyMessageBox.NewLine + "Un programa similar esta interactuando con la instalación.", MyMessageBoxIcon.Error, MyMessageBoxButtons.OK);
                    return;
                }

                RegistryKey.SetValue("DisplayName", "GALDANEX");
                RegistryKey.SetValue("DisplayVersion", "3.2.22");

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(true);

                SplashForm = new SplashForm();
                LoginForm = new LoginForm();
                MainForm = new MainForm();

                // ShowDialog blocks until the splash closes, so Session.Exists is checked only
                // after the splash is dismissed.
                SplashForm.ShowDialog();

                if (Session.Exists())
                    Application.Run(MainForm);
                else
                    Application.Run(LoginForm);
            }
            catch (Exception Exception)
            {
                // Covers every step above, including a bad parent ID and failures inside the forms
                // run by Application.Run.
                WebService.SendException(Assembly.GetExecutingAssembly(), Exception);
            }
        }
    }
}
