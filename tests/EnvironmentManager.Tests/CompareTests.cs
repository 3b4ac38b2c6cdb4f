/*
 * Drives the DTAP compare dialog through the real Windows Forms controls and reads its two trees
 * back as text for assertions. A test either goes through MainForm's compare button or builds the
 * dialog directly with Open, which can also rewrite the two environments' content first. Rows and
 * Shown flatten a tree into one comma-separated string, with colours or only the visible rows.
 * FindDiff is reached by name through Harness.Call to check where placeholder rows go. Dispose
 * releases whatever a test created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AutomationMachine.Data;
using EnvironmentManager.Dtap_compare;
using Telerik.WinControls.UI;
using Xunit;
using Environment = AutomationMachine.Data.Environment;

namespace EnvironmentManager.Tests
{
    /// <summary>The compare dialog as MainForm opens it, its legend, and FindDiff's placement of placeholders.</summary>
    public class CompareTests : IDisposable
    {
        /// <summary>
        /// The folder names under the share that hold Development's and Test's content.xml;
        /// WriteContent and the saved-content check combine them with Harness.Share.
        /// </summary>
        private const string DevId = "d74620b9-208c-4547-8ad0-56666a0103b8";
        private const string TestId = "10c4a8b6-7ff9-4941-82ff-eed1afdaae54";
        /// <summary>
        /// Complete Package elements that WriteContent splices in as they are; the order they are
        /// passed in becomes the order of rows under Packages, which the placeholder tests depend
        /// on.
        /// </summary>
        private const string Adobe = "<Package Id=\"b557220a-c2f6-4cc0-be1c-7fb75891a543\" Name=\"Adobe Reader\" Version=\"11.0\" />";
        private const string Office = "<Package Id=\"143bd06b-1eb5-4721-a666-11e47dc9c1df\" Name=\"Microsoft Office\" Version=\"16.0\" />";
        private const string Zip = "<Package Id=\"7be7588e-1877-4169-8011-ec0868d9242b\" Name=\"7-Zip\" Version=\"19.0\" />";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own Watcher.
        /// </summary>
        private readonly Watcher _watcher = new Watcher();
        private MainForm _form;
        private DtapCompare _compare;

        /// <summary>
        /// Looked up by field name on every access, so it always reads the dialog currently in
        /// _compare; it needs Open to have run first.
        /// </summary>
        private RadTreeView Source { get { return Harness.Get<RadTreeView>(_compare, "TreeViewSource"); } }

        private RadTreeView Dest { get { return Harness.Get<RadTreeView>(_compare, "TreeViewDest"); } }

        public void Dispose()
        {
            _watcher.Dispose();
            // Both are null-checked because tests that only call Open never start a MainForm, and
            // a test can fail before _compare is set.
            if (_compare != null) _compare.Dispose();
            if (_form != null) _form.Dispose();
        }

        /// <summary>Opens the dialog on Development and Test as MainForm does: on the manager's live list, shown.</summary>
        private void Open(List<Environment> environments)
        {
            // First throws if either name is missing; the list is passed as well, so the dialog
            // works on the same Environment objects the caller holds.
            _compare = new DtapCompare(environments.First(e => e.Name == "Development"), environments.First(e => e.Name == "Test"), environments);
            _compare.Show();
            // Pumping after Show lets the dialog's queued work run before a test reads its trees.
            Harness.Pump();
        }

        /// <summary>A fresh share whose Development and Test hold the given packages, if any are given.</summary>
        private void Open(string[] devPackages = null, string[] testPackages = null)
        {
            Harness.FreshShare();
            // With no packages the sample content stays as it is; when devPackages is given,
            // testPackages must be given too, since string.Concat rejects a null array.
            if (devPackages != null)
            {
                WriteContent(DevId, devPackages);
                WriteContent(TestId, testPackages);
            }
            Open(new EnvironmentDataManager().Environments);
        }

        private static void WriteContent(string id, string[] packages)
        {
            // Replaces the whole file, and the packages are joined with no separator, so each
            // string must be a complete element.
            File.WriteAllText(Path.Combine(Harness.Share, id, "content.xml"), "<Content Version=\"5.2.0\">" + string.Concat(packages) + "</Content>");
        }

        /// <summary>The rows in order, each with its colour when it has one.</summary>
        private static string Rows(IEnumerable<RadTreeNode> nodes)
        {
            // An empty ForeColor marks an uncoloured row; otherwise the colour's name is appended,
            // so a placeholder row reads as its text followed by "(Gainsboro)".
            return string.Join(", ", nodes.Select(n => n.Text + (n.ForeColor.IsEmpty ? "" : " (" + n.ForeColor.Name + ")")));
        }

        /// <summary>The rows the user sees: the node and all its parents are visible.</summary>
        private static string Shown(RadTreeView tree)
        {
            // The delegate is declared as null first so the lambda can call itself while it walks
            // up the parents; a visible row under a hidden parent does not count as shown.
            Func<RadTreeNode, bool> seen = null;
            seen = n => n.Visible && (n.Parent == null || seen(n.Parent));
            return string.Join(", ", tree.FindNodes(n => seen(n)).Select(n => n.Text));
        }

        private void CompareInMainWindow(string source, string target)
        {
            // Selects the source, clicks compare, then selects the target; the test expects the
            // dialog to open, or a refusal to be reported, only after this second selection.
            var tree = Harness.Get<RadTreeView>(_form, "treeViewDtap");
            tree.SelectedNode = tree.Find(source);
            Harness.Pump();
            Harness.Call(_form, "buttonCompare_Click", _form, EventArgs.Empty);
            tree.SelectedNode = tree.Find(target);
            Harness.Pump();
        }

        [Fact]
        public void CompareColoursFiltersShowsVersionCopiesAcrossAndRefusesOtherVersions()
        {
            var opened = new List<string>();
            _form = Harness.StartMainForm(_watcher);
            // CopyWizard forms are finished at once; every other form is recorded as its name and
            // chosen environments, then closed with OK.
            _watcher.Handler = f =>
            {
                if (f.Name == "CopyWizard")
                {
                    ((Button)f.Controls.Find("buttonFinish", true)[0]).PerformClick();
                    return;
                }
                opened.Add(f.Name + " " + ((Environment)Harness.Get<RadDropDownList>(f, "dropDownListSourceEnvironment").SelectedValue).Name
                    + " -> " + ((Environment)Harness.Get<RadDropDownList>(f, "DropDownListDestEnvironment").SelectedValue).Name);
                f.DialogResult = DialogResult.OK;
            };

            CompareInMainWindow("Development", "Test");
            Assert.Equal(new[] { "DtapCompare Development -> Test" }, opened);
            // Development and Production differ in version, so no second dialog is recorded and
            // the watcher's last text carries the refusal.
            CompareInMainWindow("Development", "Production");
            Assert.Single(opened);
            Assert.Contains("Environment's versions must be the same", _watcher.Last);

            // Opened on MainForm's own list, so a move from this dialog updates the environments
            // the main window holds.
            Open(Harness.Get<List<Environment>>(_form, "environments"));
            // Red marks rows present on both sides but different, DodgerBlue a row only this side
            // has, and Gainsboro a placeholder for a row the other side has.
            Assert.Equal("Packages (Red), Adobe Reader, Microsoft Office (Red), 7-Zip (DodgerBlue), Collections (Red), Base applications, "
                + "Finance applications (Gainsboro), Layers, Windows 10 layer", Rows(Source.FindNodes(n => true)));
            Assert.Equal("Packages (Red), Adobe Reader, Microsoft Office (Red), 7-Zip (Gainsboro), Collections (Red), Base applications, "
                + "Finance applications (DodgerBlue), Layers, Windows 10 layer", Rows(Dest.FindNodes(n => true)));

            var filter = Harness.Get<RadDropDownList>(_compare, "dropDownFilter");
            // Index 1 keeps only the coloured rows and index 2 only the uncoloured ones, as the
            // two asserts show.
            filter.SelectedIndex = 1;
            Harness.Pump();
            Assert.Equal("Packages, Microsoft Office, 7-Zip, Collections, Finance applications", Shown(Source));
            filter.SelectedIndex = 2;
            Harness.Pump();
            Assert.Equal("Layers, Windows 10 layer", Shown(Dest));
            // Going back to index 0 shows every row again before the move.
            filter.SelectedIndex = 0;
            Harness.Pump();

            Source.SelectedNode = Source.Find("Microsoft Office");
            Harness.Pump();
            Assert.Equal("Item version: 16.0", Harness.Get<RadLabel>(_compare, "labelSourceItem").Text);

            // After the move both copies of the row lose their colour and Test's content.xml now
            // lists version 16.0.
            Harness.Call(_compare, "buttonMoveToDest_Click", _compare, EventArgs.Empty);
            Assert.True(Source.Find("Microsoft Office").ForeColor.IsEmpty);
            Assert.True(Dest.Find("Microsoft Office").ForeColor.IsEmpty);
            var saved = XDocument.Load(Path.Combine(Harness.Share, TestId, "content.xml")).Root.Elements("Package");
            Assert.Equal("16.0", (string)saved.Single(p => (string)p.Attribute("Name") == "Microsoft Office").Attribute("Version"));
        }

        [Fact]
        public void CompareLegendListsItsThreeItems()
        {
            Open();
            var legend = Harness.Get<RadDropDownList>(Harness.Get<LegendControl>(_compare, "legendControl1"), "legendDropDownList");
            var rows = new List<string>();
            // The formatting event fires for each list row as the drop-down draws it, so the rows
            // are recorded in display order along with whether each has an image.
            legend.VisualListItemFormatting += (s, e) => rows.Add(e.VisualItem.Text + (e.VisualItem.Image != null ? " [image]" : ""));

            legend.ShowDropDown();
            // Waits until three rows are drawn; Take(3) ignores any further formatting passes.
            Harness.Pump(() => rows.Count >= 3);
            legend.DroppedDown = false;

            Assert.Equal(new[]
            {
                "Item exists in both environments, but is not the same [image]",
                "Item exists in this environment only [image]",
                "Item does not exist in this environment [image]"
            }, rows.Take(3));
        }

        [Fact]
        public void PlaceholderGoesAtTheItemsOwnIndex()
        {
            // The item at index 1 exists only in Development, so its placeholder is inserted at
            // index 1 in Test, between the two shared rows.
            Open(new[] { Adobe, Zip, Office }, new[] { Adobe, Office });

            Assert.Equal("Adobe Reader, 7-Zip (Gainsboro), Microsoft Office", Rows(Dest.Find("Packages").Nodes));
        }

        [Fact]
        public void PlaceholderIsAppendedWhenTheOtherParentHasFewerChildren()
        {
            // Both listings of the twice-listed item match the one in Test, so Test's parent has fewer rows than 7-Zip's index.
            Open(new[] { Adobe, Adobe, Zip }, new[] { Adobe });

            // The missing item sits at index 2, but Test's Packages node holds a single row, so
            // the placeholder is appended after it.
            Assert.Equal("Adobe Reader, 7-Zip (Gainsboro)", Rows(Dest.Find("Packages").Nodes));
        }

        [Fact]
        public void NoPlaceholderWhenTheParentHasNoMatch()
        {
            Open();
            // Removing Layers from the destination gives the source's Layers children no parent to
            // match.
            Dest.Nodes.Remove(Dest.Find("Layers"));

            // FindDiff's step into the children of a parent the other tree lacks.
            Harness.Call(_compare, "FindDiff", Source.Find("Layers").Nodes, Dest);

            // No placeholder is added, and the source child keeps no colour.
            Assert.Null(Dest.Find("Windows 10 layer"));
            Assert.True(Source.Find("Windows 10 layer").ForeColor.IsEmpty);
        }
    }
}
