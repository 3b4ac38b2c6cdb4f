/*
 * Entry point. It shows a splash screen, checks that a registry key and its central-path value
 * exist under HKEY_LOCAL_MACHINE, then runs the main form until it closes. Any exception, whether
 * from the check or thrown out of Application.Run, is reported in a fatal-error box owned by the
 * main form if it still exists, otherwise by the splash screen. Showing the box is routed to the
 * owner's thread, and an unowned box is the fallback.
 */
using System;
using System.Windows.Forms;
using AutomationMachine.UI.Common;
using Microsoft.Win32;
using Telerik.WinControls;

namespace EnvironmentManager
{
    internal static class Program
    {
        /// <summary>
        /// Matches ShowErrorMessage so it can be passed to Control.Invoke.
        /// </summary>
        private delegate void ShowErrorMessageCallback(Form parentForm, string message, string caption);

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // Declared outside the try so the catch can tell whether the form was ever created.
            MainForm mainForm = null;
            AMSplashScreen.ShowSplashScreen();

            try
            {
                // The central path must be configured before the application can start.
                string keyPath = "SOFTWARE\\Automation Machine";
                // With RegistryView.Default, a 32-bit process on 64-bit Windows reads the 32-bit
                // view of the key.
                using (RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default))
                using (RegistryKey amKey = baseKey.OpenSubKey(keyPath))
                {
                    if (amKey == null)
                    {
                        throw new Exception("Unable to open Fabrikam AM registry key, make sure that HKEY_LOCAL_MACHINE\\" + keyPath + " exists");
                    }

                    // Only the value's presence is checked; it is not read here.
                    if (amKey.GetValue("AMCentralPath") == null)
                    {
                        throw new Exception("AMCentralPath registry value was not found in HKEY_LOCAL_MACHINE\\" + keyPath);
                    }
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                mainForm = new MainForm();
                Application.Run(mainForm);
            }
            catch (Exception exception)
            {
                IWin32Window owner = null;
                // A form that was created but is already disposed leaves the owner null, with no
                // splash-screen fallback.
                if (mainForm != null && !mainForm.IsDisposed)
                {
                    owner = mainForm;
                }
                else if (mainForm == null && AMSplashScreen.WaitForSplashscreen(5))
                {
                    owner = AMSplashScreen.MySplashScreen;
                }

                string message = exception.Message;
                Console.WriteLine(Application.OpenForms);

                try
                {
                    // The box shows in the taskbar, so it can still be found when it has no
                    // visible owner.
                    RadMessageBox.Instance.ShowInTaskbar = true;
                    ShowErrorMessage(owner as Form, message, "Fatal Error");
                }
                catch (Exception)
                {
                    // If showing the owned box throws, the message is shown again with no owner.
                    RadMessageBox.Show((IWin32Window)null, message, "Fatal Error", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }

        private static void ShowErrorMessage(Form parentForm, string message, string caption)
        {
            // Invoke reruns this method on the form's thread, where InvokeRequired is false, so
            // the box is shown there; a null parent shows it on the calling thread.
            if (parentForm != null && parentForm.InvokeRequired)
            {
                ShowErrorMessageCallback callback = ShowErrorMessage;
                parentForm.Invoke(callback, new object[] { parentForm, message, caption });
                return;
            }

            RadMessageBox.Show(parentForm, message, caption, MessageBoxButtons.OK, RadMessageIcon.Exclamation);
        }
    }
}
