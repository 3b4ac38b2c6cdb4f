using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AutomationMachine.UI.Common;
using Telerik.WinControls.UI;
using Xunit;

namespace EnvironmentManager.Tests
{
    /// <summary>One test a job of the main window, each on a fresh copy of the sample share.</summary>
    public class MainWindowTests : IDisposable
    {
        private readonly Watcher _watcher = new Watcher();
        private MainForm _form;

        private RadTreeView Tree { get { return Harness.Get<RadTreeView>(_form, "treeViewDtap"); } }

        private RadTreeNode Node(string text)
        {
            return Tree.FindNodes(n => n.Text == text).First();
        }

        public void Dispose()
        {
            _watcher.Dispose();
            if (_form != null) _form.Dispose();
        }

        [Fact]
        public void StartShowsChainsEnvironmentsUnassignedListAndLicenceWarning()
        {
            _form = Harness.StartMainForm(_watcher);

            Assert.Equal(new[] { "Finance DTAP", "Main DTAP", "Unassigned environments" }, Tree.Nodes.Select(n => n.Text));
            Assert.Equal(new[] { "Development", "Test", "Acceptance", "Production" }, Node("Main DTAP").Nodes.Select(n => n.Text));
            Assert.Equal(new[] { "Sandbox" }, Node("Unassigned environments").Nodes.Select(n => n.Text));
            Assert.Contains("licence", _watcher.Texts.Single(), StringComparison.OrdinalIgnoreCase);
        }

        [Fact]
        public void ProgramMainWithoutCentralPathReportsIt()
        {
            Harness.FreshShare(false);
            _watcher.Answer = DialogResult.OK;

            typeof(MainForm).Assembly.GetType("EnvironmentManager.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            AMSplashScreen.CloseSplash();

            Assert.Contains("AMCentralPath registry value was not found", _watcher.Last);
        }
    }
}
