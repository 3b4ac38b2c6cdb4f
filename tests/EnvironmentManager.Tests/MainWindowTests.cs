/*
 * Starts the real MainForm on a fresh copy of the sample share through Harness and works it the
 * way a user would: selecting tree nodes, calling click handlers by name, editing nodes in place,
 * and letting Watcher answer, fill in or close each dialog that opens. Each result is checked both
 * in treeViewDtap and in the files on the share: environments.xml, configuration.xml and the
 * environment folders. The helpers look private fields up by name on every call, so they always
 * see the form's current controls, and Select and Rename pump messages so the form's handlers have
 * run before the next step. Form and Watcher are disposed after each test.
 */
using System;
using System.IO;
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
        /// <summary>
        /// Test's and Sandbox's ids, used both as Id attribute values in environments.xml and as
        /// folder names on the share.
        /// </summary>
        private const string TestId = "10c4a8b6-7ff9-4941-82ff-eed1afdaae54";
        private const string SandboxId = "dcd9d845-ac5f-4fbd-85b5-8e54c16e4128";
        private readonly Watcher Watcher = new Watcher();
        private MainForm Form;

        private RadTreeView Tree { get { return Field<RadTreeView>("treeViewDtap"); } }

        /// <summary>
        /// Reads the file again on each access, so an assert sees what is on disk at that moment;
        /// it throws if the file is missing.
        /// </summary>
        private static string Saved { get { return File.ReadAllText(Path.Combine(Harness.Share, "environments.xml")); } }

        private T Field<T>(string name)
        {
            return Harness.Get<T>(Form, name);
        }

        private RadTreeNode Node(string text)
        {
            // Searches the whole tree for an exact, case-sensitive text match; it returns null
            // when there is none, and Select then clears the selection.
            return Tree.FindNodes(n => n.Text == text).FirstOrDefault();
        }

        private void Select(string text)
        {
            Tree.SelectedNode = Node(text);
            Harness.Pump();
        }

        private void Click(string handler)
        {
            Harness.Call(Form, handler, Form, EventArgs.Empty);
        }

        private void Rename(string text, string newText)
        {
            // BeginEdit opens the in-place editor, the value is replaced, and EndEdit commits it,
            // which is when the form checks the new name and saves it or refuses it.
            Node(text).BeginEdit();
            Tree.ActiveEditor.Value = newText;
            Tree.EndEdit();
            Harness.Pump();
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws unless exactly one control anywhere below parent carries the name, so
            // a missing or repeated control fails the test at once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The chain a saved environment belongs to, read from the share's file.</summary>
        private static string SavedChainOf(string environmentId)
        {
            var xml = System.Xml.Linq.XDocument.Parse(Saved);
            // SingleOrDefault gives null for an environment that is in no chain, and throws if two
            // chains list it.
            return xml.Root.Elements("DtapChain").Where(c => c.Elements("Environment").Any(e => (string)e.Attribute("Id") == environmentId))
                .Select(c => (string)c.Attribute("Name")).SingleOrDefault();
        }

        public void Dispose()
        {
            Watcher.Dispose();
            if (Form != null) Form.Dispose();
        }

        [Fact]
        public void StartShowsChainsEnvironmentsAndUnassignedList()
        {
            Form = Harness.StartMainForm(Watcher);

            // The chains come first, sorted by name, with the unassigned list last.
            Assert.Equal(new[] { "Finance DTAP", "Main DTAP", "Unassigned environments" }, Tree.Nodes.Select(n => n.Text));
            Assert.Equal(new[] { "Development", "Test", "Acceptance", "Production" }, Node("Main DTAP").Nodes.Select(n => n.Text));
            Assert.Equal(new[] { "Sandbox" }, Node("Unassigned environments").Nodes.Select(n => n.Text));
        }

        [Fact]
        public void ProgramMainWithoutCentralPathReportsIt()
        {
            // The share is prepared with false, after which Main is expected to report the missing
            // AMCentralPath value.
            Harness.FreshShare(false);
            // OK dismisses the error box so Main can return.
            Watcher.Answer = DialogResult.OK;

            // Main is static and non-public and takes no arguments, so it is found by reflection
            // and invoked with null.
            typeof(MainForm).Assembly.GetType("EnvironmentManager.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            // Closes the splash screen Main leaves open, so it does not outlive the test.
            AMSplashScreen.CloseSplash();

            Assert.Contains("AMCentralPath registry value was not found", Watcher.Last);
        }

        [Fact]
        public void SelectingAChainThenAnEnvironmentShowsItsDetails()
        {
            Form = Harness.StartMainForm(Watcher);

            Select("Main DTAP");
            Assert.Equal("Main DTAP", Field<RadLabel>("labelItemName").Text);
            // For a chain nameValueLabel1 shows its environment count (4 for Main DTAP), while for
            // an environment it shows the type, as the Test checks further down show.
            Assert.Equal("4", Field<AutomationMachine.UI.Controls.NameValueLabel>("nameValueLabel1").Value);
            Assert.False(Field<RadButton>("buttonStartGui").Visible);

            Select("Test");
            Assert.Equal("Test", Field<RadLabel>("labelItemName").Text);
            Assert.Equal(TestId, Field<AutomationMachine.UI.Controls.NameValueLabel>("nameValueLabelId").Value);
            Assert.Equal("Testing", Field<AutomationMachine.UI.Controls.NameValueLabel>("nameValueLabel1").Value);
            Assert.Equal("TST", Field<AutomationMachine.UI.Controls.NameValueLabel>("namePrefixLabel").Value);
            Assert.Equal("5.2.0", Field<AutomationMachine.UI.Controls.NameValueLabel>("nameValueLabelVersion").Value);
            Assert.True(Field<RadButton>("buttonStartGui").Visible);
        }

        [Fact]
        public void CreatingADtapChainProposesAFreeNameAndSavesIt()
        {
            Form = Harness.StartMainForm(Watcher);

            // The proposed name goes into the in-place editor, and committing it unchanged saves
            // the chain.
            Click("ButtonCreateDtapChainClick");
            Assert.Equal("DTAP chain", Tree.ActiveEditor.Value);
            Tree.EndEdit();
            Harness.Pump();
            Assert.Contains("Name=\"DTAP chain\"", Saved);
            Assert.Equal("DTAP chain", Tree.SelectedNode.Text);

            Click("ButtonCreateDtapChainClick");
            // The first name is now taken, so the next proposal gets the suffix " (1)".
            Assert.Equal("DTAP chain (1)", Tree.ActiveEditor.Value);
            // Committing an empty name drops the new chain, so it is neither shown nor saved.
            Tree.ActiveEditor.Value = "";
            Tree.EndEdit();
            Harness.Pump();

            Assert.Equal(new[] { "DTAP chain", "Finance DTAP", "Main DTAP", "Unassigned environments" }, Tree.Nodes.Select(n => n.Text));
            Assert.DoesNotContain("DTAP chain (1)", Saved);
        }

        [Fact]
        public void RenamingInPlaceSavesAndRefusesATakenName()
        {
            Form = Harness.StartMainForm(Watcher);

            Rename("Finance DTAP", "Finance");
            // "main dtap" clashes with Main DTAP regardless of case and is refused; "TEST" is
            // refused the same way against Test, giving the two "already exists" messages.
            Rename("Finance", "main dtap");
            Rename("Sandbox", "Playground");
            Rename("Playground", "TEST");

            Assert.NotNull(Node("Finance"));
            Assert.NotNull(Node("Playground"));
            Assert.Contains("Name=\"Finance\"", Saved);
            Assert.Contains("Name=\"Playground\"", Saved);
            Assert.Equal(2, Watcher.Texts.Count(t => t.Contains("already exists")));
        }

        [Fact]
        public void CreatingAnEnvironmentFromATemplateCopiesItsFilesIntoTheChain()
        {
            Form = Harness.StartMainForm(Watcher);
            Select("Finance DTAP");
            Click("ButtonCreateEnvironmentClick");
            // The template is one of the form's own Environment objects, chosen by value rather
            // than by list index.
            Field<RadDropDownList>("dropDownEnvTemplate").SelectedValue = Field<System.Collections.Generic.List<AutomationMachine.Data.Environment>>("environments").Single(e => e.Name == "Test");
            Field<RadTextBox>("textBoxEnvName").Text = "Finance Test";

            // Neither of the first two saves creates the environment, as the null check shows;
            // only after comboBoxType is changed to index 1 does the third save go through.
            Field<RadTextBox>("textBoxPrefix").Text = "dev";
            Click("buttonSaveOk_Click");
            Field<RadTextBox>("textBoxPrefix").Text = "FTST";
            Click("buttonSaveOk_Click");
            Assert.Null(Node("Finance Test"));

            Field<RadDropDownList>("comboBoxType").SelectedIndex = 1;
            Click("buttonSaveOk_Click");
            // Waits until the new node appears, since creation may finish after the click returns.
            Harness.Pump(() => Node("Finance Test") != null);

            Assert.Equal("Finance Test", Tree.SelectedNode.Text);
            Assert.Equal("Finance DTAP", Tree.SelectedNode.Parent.Text);
            var id = ((AutomationMachine.Data.Environment)Tree.SelectedNode.Tag).Id.ToString();
            Assert.Equal("Finance DTAP", SavedChainOf(id));
            // The new environment's content.xml must match the template's byte for byte.
            Assert.Equal(File.ReadAllText(Path.Combine(Harness.Share, TestId, "content.xml")), File.ReadAllText(Path.Combine(Harness.Share, id, "content.xml")));
        }

        [Fact]
        public void EditingAnEnvironmentSavesItAndRefusesATypeTheChainHolds()
        {
            Form = Harness.StartMainForm(Watcher);
            Select("Test");
            Click("ButtonEditClick");
            Field<RadTextBox>("textBoxDescription").Text = "Edited";
            Click("buttonSaveOk_Click");
            Assert.Contains("Description=\"Edited\"", Saved);

            Click("ButtonEditClick");
            // Per the test's name, index 0 is a type Main DTAP already holds, so the save button
            // is disabled; cancelling keeps the type Testing and keeps the earlier description on
            // disk.
            Field<RadDropDownList>("comboBoxType").SelectedIndex = 0;
            Click("buttonSaveOk_Click");

            Assert.False(Field<RadButton>("buttonSaveOk").Enabled);
            Click("buttonCancel_Click");
            Assert.Equal(AutomationMachine.Data.EnvironmentType.Testing, ((AutomationMachine.Data.Environment)Tree.SelectedNode.Tag).Type);
            Assert.Contains("Name=\"Test\" Prefix=\"TST\" Description=\"Edited\" Type=\"Testing\"", Saved);
        }

        [Fact]
        public void RemovingAnEmptyChainAndAnEnvironmentAfterConfirmation()
        {
            Form = Harness.StartMainForm(Watcher);
            Click("ButtonCreateDtapChainClick");
            Tree.EndEdit();
            Harness.Pump();
            // Yes confirms each deletion prompt that follows.
            Watcher.Answer = DialogResult.Yes;

            Select("DTAP chain");
            Click("ButtonRemoveClick");
            Harness.Pump(() => Node("DTAP chain") == null);
            Select("Sandbox");
            Click("ButtonRemoveClick");
            Harness.Pump(() => Node("Sandbox") == null);
            Harness.Pump();

            // The quote after the name keeps this check from matching any other chain name that
            // contains "DTAP chain".
            Assert.DoesNotContain("DTAP chain\"", Saved);
            Assert.DoesNotContain(SandboxId, Saved);
            // Removing an environment also deletes its folder, and the unassigned group disappears
            // once its last environment is gone.
            Assert.False(Directory.Exists(Path.Combine(Harness.Share, SandboxId)));
            Assert.Null(Node("Unassigned environments"));
            Assert.Contains(Watcher.Texts, t => t.Contains("Are you sure you wish to delete the environment Sandbox"));
        }

        [Fact]
        public void CopyingAnEnvironmentIntoAChain()
        {
            Form = Harness.StartMainForm(Watcher);
            Watcher.Handler = dialog =>
            {
                Find<RadTextBox>(dialog, "textBoxName").Text = "Finance Test";
                Find<RadTextBox>(dialog, "textBoxPrefix").Text = "FTST";
                Find<RadButton>(dialog, "buttonOk").PerformClick();
            };
            Select("Test");
            var files = Path.Combine(Harness.Share, TestId);
            // With the source folder moved away, the copy reports the missing files and the tree
            // stays enabled; the folder is moved back before the second, successful copy.
            Directory.Move(files, files + ".away");
            Click("ButtonCopyClick");
            Harness.Pump(() => Watcher.Last.Contains("were not found"));
            Assert.True(Tree.Enabled);
            Directory.Move(files + ".away", files);
            Click("ButtonCopyClick");
            Harness.Pump(() => Node("Finance Test") != null);

            var copy = (AutomationMachine.Data.Environment)Node("Finance Test").Tag;
            Assert.Equal("Finance DTAP", Node("Finance Test").Parent.Text);
            Assert.Equal("Finance DTAP", SavedChainOf(copy.Id.ToString()));
            Assert.True(File.Exists(Path.Combine(Harness.Share, copy.Id.ToString(), "content.xml")));
        }

        [Fact]
        public void MovingAnEnvironmentByDialogAndByDragAndDrop()
        {
            Form = Harness.StartMainForm(Watcher);
            // The move dialog is accepted as it opens; per the later assert, Test lands in Finance
            // DTAP.
            Watcher.Handler = dialog => Find<RadButton>(dialog, "buttonOk").PerformClick();
            Select("Test");
            Click("ButtonMoveClick");
            // RadTreeView's non-public DropNode is invoked directly to act as a drag-and-drop onto
            // Finance DTAP.
            var drop = typeof(RadTreeView).GetMethod("DropNode", BindingFlags.Instance | BindingFlags.NonPublic);
            drop.Invoke(Tree, new object[] { Node("Acceptance"), Node("Finance DTAP"), DropPosition.AsChildNode });
            Harness.Pump();
            // This drop is refused because Finance DTAP already has a Development environment, so
            // the environment with this id stays in Main DTAP.
            drop.Invoke(Tree, new object[] { Node("Development"), Node("Finance DTAP"), DropPosition.AsChildNode });
            Harness.Pump();

            Assert.Equal(new[] { "Finance Development", "Test", "Acceptance" }, Node("Finance DTAP").Nodes.Select(n => n.Text));
            Assert.Equal("Finance DTAP", SavedChainOf(TestId));
            Assert.Equal("Finance DTAP", SavedChainOf("3d848835-b700-4217-9e0e-4ecc729c5dcf"));
            Assert.Equal("Main DTAP", SavedChainOf("d74620b9-208c-4547-8ad0-56666a0103b8"));
            Assert.Contains(Watcher.Texts, t => t.Contains("already contains an environment of type Development"));
        }

        [Fact]
        public void StartingTheConsoleAndTheAdminShell()
        {
            Form = Harness.StartMainForm(Watcher);
            Select("Test");
            Click("ButtonStartGuiClick");
            Click("ButtonStartAdminApiClick");
            var consoleRecord = Path.Combine(Harness.Share, TestId, "bin", "started.txt");
            // The admin shell's record path comes from the POWERSHELL_LOG environment variable,
            // while the console writes started.txt in the environment's bin folder.
            var shellRecord = System.Environment.GetEnvironmentVariable("POWERSHELL_LOG");
            // Waits until both processes have written their records.
            Harness.Pump(() => File.Exists(consoleRecord) && File.Exists(shellRecord));

            Assert.Contains("Arguments: -Environment " + TestId, File.ReadAllText(consoleRecord));
            Assert.Contains("Working folder: " + Path.Combine(Harness.Share, TestId, "bin"), File.ReadAllText(consoleRecord));
            // The shell is expected to import the admin module from the environment's bin folder
            // and pass the environment id as its argument.
            Assert.Contains("Import-Module '" + Harness.Share + "\\" + TestId + "\\bin\\modules\\admin\\Automation Machine.psm1' -ArgumentList " + TestId, File.ReadAllText(shellRecord));
        }

        [Fact]
        public void LicenceWarningOnShowAndTheLicenceManagerRefusesAPastedLicence()
        {
            // Yes answers the licence warning shown at start; the handler then fills in the
            // licence manager, applies the licence, records the result label and closes the
            // dialog.
            Watcher.Answer = DialogResult.Yes;
            Watcher.Handler = dialog =>
            {
                Find<TextBox>(dialog, "textBoxNewLicense").Text = "AM-PASTED-0002";
                Find<Button>(dialog, "buttonApply").PerformClick();
                Watcher.Texts.Add(Find<Label>(dialog, "labelResult").Text);
                dialog.Close();
            };
            Form = Harness.StartMainForm(Watcher);
            // Waits for three texts: the warning, one showing the current licence, and the result
            // label.
            Harness.Pump(() => Watcher.Texts.Count == 3);

            Assert.Contains("licence", Watcher.Texts[0], StringComparison.OrdinalIgnoreCase);
            Assert.Contains("AM-SAMPLE-0001", Watcher.Texts[1]);
            Assert.Contains("refused", Watcher.Texts[2]);
            // The refused licence must never reach configuration.xml.
            Assert.DoesNotContain("AM-PASTED-0002", File.ReadAllText(Path.Combine(Harness.Share, "configuration.xml")));
        }

        [Fact]
        public void MediaLocationChangeIsSaved()
        {
            Form = Harness.StartMainForm(Watcher);
            Watcher.Handler = dialog =>
            {
                Find<TextBox>(dialog, "textBoxMediaLocation").Text = "/srv/media/new";
                Find<Button>(dialog, "buttonSave").PerformClick();
            };
            Click("MediaLocationMenuItemClick");

            Assert.Contains("<MediaLocation>/srv/media/new</MediaLocation>", File.ReadAllText(Path.Combine(Harness.Share, "configuration.xml")));
        }
    
        [Fact]
        public void EnvironmentFieldRulesAllowSavingOnlyValidInput()
        {
            Form = Harness.StartMainForm(Watcher);
            // Sets one box's text and reads the save button, since the rules are checked as the
            // text changes.
            Func<string, string, bool> accepts = (box, text) =>
            {
                Field<RadTextBox>(box).Text = text;
                return Field<RadButton>("buttonSaveOk").Enabled;
            };
            Select("Test");
            Click("ButtonEditClick");
            // When editing, the environment's own name and prefix are accepted in any case, but
            // those of another environment are refused.
            Assert.True(accepts("textBoxEnvName", "test"));
            Assert.False(accepts("textBoxEnvName", "Development"));
            Assert.True(accepts("textBoxPrefix", "tst"));
            Assert.False(accepts("textBoxPrefix", "DEV"));

            Click("buttonCancel_Click");
            Click("ButtonCreateEnvironmentClick");
            // A new name must not be blank or have surrounding spaces; a prefix must be unused and
            // may contain letters, digits, underscores and hyphens but not dots; a login needs the
            // domain-backslash-user form.
            Assert.False(accepts("textBoxEnvName", " "));
            Assert.False(accepts("textBoxEnvName", " test "));
            Assert.True(accepts("textBoxEnvName", "New"));
            Assert.False(accepts("textBoxPrefix", "tst"));
            Assert.False(accepts("textBoxPrefix", "N.1"));
            Assert.True(accepts("textBoxPrefix", "N_1-x"));
            Assert.False(accepts("textBoxLogin", "user"));
            Assert.True(accepts("textBoxLogin", "DOMAIN\\user"));
        }

        [Fact]
        public void UnassignedListSkipsReservedIdsAndGoesWhenEmpty()
        {
            Form = Harness.StartMainForm(Watcher, share =>
            {
                var file = Path.Combine(share, "environments.xml");
                // An environment that belongs to no chain and carries a reserved id is inserted
                // before the first chain; per the test, the unassigned list must not show it.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<DtapChain ", "<Environment Id=\"00000000-0000-0000-0000-000000000001\" Name=\"Reserved\" Prefix=\"RES\" Description=\"\" Type=\"Testing\" Version=\"5.2.0\" />\n  <DtapChain "));
            });
            Assert.Equal(new[] { "Sandbox" }, Node("Unassigned environments").Nodes.Select(n => n.Text));

            Click("ButtonCreateDtapChainClick");
            Tree.EndEdit();
            Harness.Pump();
            Watcher.Handler = dialog => Find<RadButton>(dialog, "buttonOk").PerformClick();
            Select("Sandbox");
            Click("ButtonMoveClick");

            // Moving Sandbox into the new chain empties the unassigned group, which then
            // disappears.
            Assert.Null(Node("Unassigned environments"));
            Assert.Equal("DTAP chain", Node("Sandbox").Parent.Text);
            Assert.Equal("DTAP chain", SavedChainOf(SandboxId));
        }

        [Fact]
        public void ExpansionAndSelectionSurviveAReload()
        {
            Form = Harness.StartMainForm(Watcher);
            Node("Main DTAP").Collapse();
            Select("Finance Development");
            var before = Node("Finance Development");

            Harness.Call(Form, "RefreshData");
            // A new node instance shows that the tree was rebuilt, and the wait lasts until a
            // selection has been restored as well.
            Harness.Pump(() => Node("Finance Development") != before && Tree.SelectedNode != null);

            Assert.False(Node("Main DTAP").Expanded);
            Assert.True(Node("Finance DTAP").Expanded);
            Assert.Equal("Finance Development", Tree.SelectedNode.Text);
        }
    }
}
