/*
 * Drives the SelmeTro installer's forms inside the test process: the wizard from its first page to
 * its last, the installation on its own, and the requirements page under an older framework. Each
 * test gets its own temporary install folder, and the registry's .NET release is set to 528040
 * before and after every test. Dispose also closes any installer forms left open. Page, Control
 * and WaitFor find the one visible page, look up its controls by name, and pump the message loop
 * until a condition holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SelmeTro;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The installer's wizard and installation, into a temporary folder. The .NET 4.8 entry is
    /// written as stubs/registry/register-netfx.sh writes it.
    /// </summary>
    public class Installer : IDisposable
    {
        // Spelt as the check spells it: Mono caches a key once per spelling.
        private const string NETFramework = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\";
        /// <summary>
        /// A new GUID per instance, and xUnit builds one instance per test, so tests never share a
        /// folder.
        /// </summary>
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "installer-" + Guid.NewGuid().ToString("N"));

        public Installer()
        {
            // 528040 is the release at and above which the requirements page offers no framework
            // install, as the last test's name states.
            Release(528040);
            // No report may leave the machine (a probe set by other tests points at their local server).
            if (Environment.GetEnvironmentVariable("GALDANEX_PROBE") == null) Environment.SetEnvironmentVariable("GALDANEX_PROBE", "http://127.0.0.1:9/");
        }

        public void Dispose()
        {
            Release(528040);
            // The list is copied before disposing, because disposing a form removes it from
            // OpenForms.
            foreach (Form Form in Application.OpenForms.Cast<Form>().Where(F => F.GetType().Namespace == "SelmeTro").ToList()) Form.Dispose();
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }

        private static void Release(int Value)
        {
            using (RegistryKey Key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, GALDANEX.Software.RegistryView).CreateSubKey(NETFramework)) Key.SetValue("Release", Value, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Single fails if no installer form or more than one is visible, so each page must hide
        /// the one before it.
        /// </summary>
        private static Form Page => Application.OpenForms.Cast<Form>().Single(F => F.Visible && F.GetType().Namespace == "SelmeTro");

        private static T Control<T>(Form Form, string Name) where T : Control => (T)Form.Controls.Find(Name, true).Single();

        private static void WaitFor(Func<bool> Condition)
        {
            DateTime End = DateTime.Now.AddSeconds(90);
            // DoEvents keeps the forms' events running while waiting; the final assert fails the
            // test once 90 seconds have passed.
            while (!Condition() && DateTime.Now < End) { Application.DoEvents(); Thread.Sleep(50); }
            Assert.True(Condition());
        }

        [Fact]
        public void WizardShowsItsPagesInOrder()
        {
            WelcomeForm Welcome = new WelcomeForm();
            Welcome.Show();
            List<string> Pages = new List<string> { Page.Name };
            // Eight pages in all, counting the welcome page already added.
            while (Pages.Count < 8)
            {
                Form Current = Page;
                if (Current is UserAgreementForm)
                {
                    // Next stays disabled until the agreement box is ticked.
                    Assert.False(Control<Button>(Current, "ButtonNext").Enabled);
                    Control<CheckBox>(Current, "CheckBoxAcceptUserAgreement").Checked = true;
                }
                // Set before leaving the directory page, so the install lands in this test's
                // folder.
                if (Current is InstallationDirectoryForm) { Program.ProgramInstallationPath = Folder + "\\GALDANEX"; }
                WaitFor(() => Control<Button>(Current, "ButtonNext").Enabled);
                Control<Button>(Current, "ButtonNext").PerformClick();
                // Lets the next page show before Page looks for it.
                Application.DoEvents();
                Pages.Add(Page.Name);
            }
            Control<Button>(Page, "ButtonFinish").PerformClick();

            Assert.Equal(new[] { "WelcomeForm", "UserAgreementForm", "RequirementsForm", "InstallationDirectoryForm", "ShortcutsForm", "ResumeForm", "InstallForm", "FinishForm" }, Pages);
            Assert.True(Welcome.IsDisposed);
            Assert.True(File.Exists(Path.Combine(Folder, "GALDANEX", "GALDANEX.exe")));
        }

        [Fact]
        public void InstallationWritesTheFilesShortcutsAndUninstallEntry()
        {
            Program.ProgramInstallationPath = Folder + "\\GALDANEX";
            Program.DirectAccessStartMenu = false;
            Program.DirectAccessDesktop = true;
            InstallForm Install = new InstallForm(null);
            Install.Show();
            // Next becomes enabled once installation ends.
            WaitFor(() => Control<Button>(Install, "ButtonNext").Enabled);

            MemoryStream Launcher = new MemoryStream();
            typeof(Program).Assembly.GetManifestResourceStream("SelmeTro.Resources.Installation.GALDANEX.exe").CopyTo(Launcher);
            Assert.Equal(Launcher.ToArray(), File.ReadAllBytes(Path.Combine(Folder, "GALDANEX", "GALDANEX.exe")));
            Assert.True(File.Exists(Path.Combine(Folder, "GALDANEX", "GALDANEXIcon.ico")) && File.Exists(Path.Combine(Folder, "GALDANEX", "GALDANEXUninstaller.exe")));
            // The shortcuts are read as text holding Exec and Icon lines. The uninstaller's Start
            // menu shortcut is written even though DirectAccessStartMenu is false.
            Assert.Contains("Exec=\"" + Folder + "\\GALDANEX\\GALDANEXUninstaller.exe\"", File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "\\GALDANEX\\GALDANEXUninstaller.lnk"));
            Assert.Contains("Icon=" + Folder + "\\GALDANEX\\GALDANEXIcon.ico", File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\GALDANEX.lnk"));
            RegistryKey Key = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\GALDANEX");
            Assert.Equal(Folder + "\\GALDANEX", Key.GetValue("InstallLocation"));
            Assert.Equal(Folder + "\\GALDANEX\\GALDANEXUninstaller.exe", Key.GetValue("UninstallString"));
            // EstimatedSize is Program.Size in whole KiB, stored as an int.
            Assert.Equal((int)(Program.Size / 1024), Key.GetValue("EstimatedSize"));
        }

        [Fact]
        public void RequirementsOfferTheFrameworkInstallerBelowRelease528040()
        {
            // A release below 528040, so the page must offer the framework.
            Release(461808);
            RequirementsForm Requirements = new RequirementsForm(null);
            Requirements.Show();
            WaitFor(() => Control<Button>(Requirements, "ButtonNext").Enabled);

            Assert.Equal("Instalar", Control<Button>(Requirements, "ButtonNext").Text);
            Assert.True(Control<LinkLabel>(Requirements, "LinkLabelWindowsUpdate").Visible);
        }
    }
}
