using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AutomationMachine.UI.Common;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EnvironmentManager.Tests
{
    /// <summary>
    /// Runs the program's classes as the program joins them: a fresh copy of the sample share with the
    /// registry pointing at it, private members reached by reflection, modal boxes answered by a watcher.
    /// </summary>
    internal static class Harness
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        private static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Work = Path.Combine(Path.GetTempPath(), "environment-manager-tests-" + Guid.NewGuid());

        static Harness()
        {
            System.Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Work, "registry"));
            System.Environment.SetEnvironmentVariable("POWERSHELL_LOG", Path.Combine(Work, "powershell.log"));
            System.Environment.SetEnvironmentVariable("PATH", Path.GetFullPath(Path.Combine(Output, "../../../../../stubs/bin")) + ":" + System.Environment.GetEnvironmentVariable("PATH"));
        }

        public static string Share { get; private set; }

        /// <summary>A fresh copy of the sample share, the console stand-in in each bin folder, and AMCentralPath naming it.</summary>
        public static string FreshShare(bool withCentralPath = true)
        {
            Share = Path.Combine(Work, Guid.NewGuid().ToString("N"));
            foreach (var file in Directory.GetFiles(Path.Combine(Output, "share"), "*", SearchOption.AllDirectories))
            {
                var target = Share + file.Substring(Path.Combine(Output, "share").Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            foreach (var bin in Directory.GetDirectories(Share, "bin", SearchOption.AllDirectories))
            {
                File.Copy(Path.Combine(Output, "Automation Machine.exe"), Path.Combine(bin, "Automation Machine.exe"));
            }
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default).CreateSubKey("SOFTWARE\\Automation Machine"))
            {
                if (withCentralPath)
                {
                    key.SetValue("AMCentralPath", Share);
                }
                else
                {
                    key.DeleteValue("AMCentralPath", false);
                }
            }
            return Share;
        }

        /// <summary>Starts the main window as Program.Main does, on a fresh share; the licence question is answered No.</summary>
        public static MainForm StartMainForm(Watcher watcher, Action<string> prepareShare = null)
        {
            FreshShare();
            if (prepareShare != null) prepareShare(Share);
            AMSplashScreen.ShowSplashScreen();
            var form = new MainForm();
            form.Show();
            Pump(() => watcher.Texts.Any());
            Pump();
            return form;
        }

        public static T Get<T>(object target, string name)
        {
            var type = target as Type ?? target.GetType();
            for (; type != null; type = type.BaseType)
            {
                var field = type.GetField(name, Any);
                if (field != null) return (T)field.GetValue(target is Type ? null : target);
                var property = type.GetProperty(name, Any);
                if (property != null) return (T)property.GetValue(target is Type ? null : target);
            }
            throw new MissingMemberException(name);
        }

        public static object Call(object target, string name, params object[] args)
        {
            var result = target.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
            Pump();
            return result;
        }

        /// <summary>Processes window messages until the condition holds (or for a moment without one).</summary>
        public static void Pump(Func<bool> until = null, int milliseconds = 10000)
        {
            var end = DateTime.Now.AddMilliseconds(until == null ? 200 : milliseconds);
            while (DateTime.Now < end && (until == null || !until()))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static string TextOf(Control control)
        {
            return string.Join(" ", control.Controls.Cast<Control>().Select(c => c.Text + " " + TextOf(c)).Where(t => t.Trim().Length > 0)).Trim();
        }
    }

    /// <summary>
    /// Answers every modal form the program opens, from a thread of its own (a box may run on the splash
    /// thread): records its text and lets the handler act on it; a message box is otherwise answered
    /// with the given result.
    /// </summary>
    internal sealed class Watcher : IDisposable
    {
        private readonly HashSet<Form> _seen = new HashSet<Form>();
        private readonly Thread _thread;
        private volatile bool _stop;
        public readonly List<string> Texts = new List<string>();
        public DialogResult Answer = DialogResult.No;
        public Action<Form> Handler { get; set; }

        public Watcher()
        {
            _thread = new Thread(Watch) { IsBackground = true };
            _thread.Start();
        }

        private void Watch()
        {
            while (!_stop)
            {
                Thread.Sleep(100);
                Form[] forms;
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (var form in forms.Where(f => f.Modal && f.Visible && _seen.Add(f)))
                {
                    form.BeginInvoke((Action)(() =>
                    {
                        lock (Texts) Texts.Add(form.Text + ": " + Harness.TextOf(form));
                        if (Handler != null && !(form is Telerik.WinControls.RadMessageBoxForm)) Handler(form);
                        else form.DialogResult = Answer;
                    }));
                }
            }
        }

        public string Last { get { lock (Texts) return Texts.LastOrDefault() ?? ""; } }

        public void Dispose()
        {
            _stop = true;
            _thread.Join();
        }
    }
}
