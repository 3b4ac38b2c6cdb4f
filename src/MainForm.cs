/*
 * Runs the main window of the environment manager. A tree shows DTAP chains, each with its
 * environments, plus a made-up "unassigned" group for environments that no chain lists. A side
 * panel shows the details of the selected node and holds the add/edit form. Every change goes
 * through EnvironmentDataManager and is then sent out through DtapSynchronizationBroadcaster.
 * Because rebinding the tree rebuilds its nodes, the expanded state, selection and scroll position
 * are saved before a data change and restored after it. The text of buttonCompare doubles as a
 * mode switch: while it reads "Cancel", the next selected environment becomes the target of a
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using AutomationMachine.Licensing.AMLicenseReader.Exceptions;
using AutomationMachine.Data;
using AutomationMachine.Data.Types;
using AutomationMachine.UI.Common;
using AutomationMachine.UI.Common.Properties;
using AutomationMachine.UI.Controls;
using AutomationMachine.UI.Entities;
using EnvironmentManager.Properties;
using Environment = AutomationMachine.Data.Environment;
using IWshRuntimeLibrary;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;


namespace EnvironmentManager
{
    public partial class MainForm : RadForm
    {
        /// <summary>
        /// Created again on every LoadData. All adds, edits, deletes, validations and license calls
        /// go through this instance, and both environments and _dataSource are read from it.
        /// </summary>
        private EnvironmentDataManager _manager;
        /// <summary>
        /// Binding source of the tree. It holds one UIDtapChain wrapper per manager chain, plus,
        /// while some environment belongs to no chain, an unassigned wrapper with Id Guid.Empty.
        /// Adding or removing an item here adds or removes a top-level node.
        /// </summary>
        private BindingList<UIDtapChain> _dataSource;
        /// <summary>
        /// Set to the same list reference as _manager.Environments in LoadData. It feeds the
        /// template drop-down, the name and prefix uniqueness checks and the environment counts
        /// used by compare and the button states.
        /// </summary>
        private List<Environment> environments;
        /// <summary>
        /// Keyed by the IAMObject Id of each bound node, so states survive a rebind that creates
        /// new node objects. SaveExpandedStates fills it and RestoreExpandedStates reads it.
        /// </summary>
        private readonly Dictionary<Guid, State> _nodeStates = new Dictionary<Guid, State>();
        /// <summary>
        /// Built by HelpPopoutMenu in the constructor; shown from the help button.
        /// </summary>
        private PopOutMenuForm _helpMenu;
        /// <summary>
        /// Built in LoadSettingsMenu with the License Manager and Media Location items.
        /// </summary>
        private PopOutMenuForm _settingsMenu;
        /// <summary>
        /// Set when a new chain fails validation, or when a label edit is cancelled on a new node
        /// or left blank. treeViewDtap_Edited then removes the node and clears the flag.
        /// treeViewDtap_ValueValidating does nothing while the flag is set.
        /// </summary>
        private bool _removeLastNode;
        /// <summary>
        /// True while the edit panel is in Add mode (set by ButtonCreateEnvironmentClick) and false
        /// in Edit mode (set by ButtonEditClick). buttonSaveOk_Click and the name and prefix checks
        /// branch on it.
        /// </summary>
        private bool _createNewToggle;
        /// <summary>
        /// Environment picked when compare mode starts. treeViewDtap_SelectedNodeChanged compares
        /// the next selection against it, and DisableCompare finds its node again by name.
        /// </summary>
        private Environment sourceEnvironment;

        /// <summary>
        /// Appended after the license exception message in CheckLicense, separated by a space.
        /// </summary>
        private const string InquiryToOpenLicenseManager = "Would you like to open the license manager?";

        /// <summary>
        /// The order matters here: LoadData must run before SetEnvironmentViewComponentVisibility
        /// and before the template drop-down is bound, because both read _manager and environments.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
            // The name label, details panel, edit and remove buttons stay hidden or empty until a
            // node is selected.
            labelItemName.Text = "";
            panelContents.Visible = false;
            buttonEdit.Visible = false;
            buttonRemove.Visible = false;
            buttonCreateEnvironment.Enabled = false;
            // Sorting is ascending, with DtapTreeViewComparer deciding the order of sibling nodes.
            treeViewDtap.TreeViewElement.SortOrder = SortOrder.Ascending;
            treeViewDtap.TreeViewElement.Comparer = new DtapTreeViewComparer(treeViewDtap.TreeViewElement);
            // A double-click anywhere in the tree starts the GUI of the selected environment
            // through OpenGui.
            treeViewDtap.MouseDoubleClick += TreeViewDtapOnMouseDoubleClick;
            LoadData();
            // No environment is selected yet, so the environment-only buttons start hidden.
            SetEnvironmentViewComponentVisibility(false);
            topMenuButtonHelp.Image = GlobalResources.help;
            topMenuButtonHelp.Click += topMenuButtonHelp_Click;
            topMenuButtonOptions.Image = GlobalResources.options;
            topMenuButtonOptions.Click += settingsButton_Click;
            // The help menu is anchored to the help button and owned by this form.
            _helpMenu = HelpPopoutMenu.GetHelpPopoutMenu(topMenuButtonHelp, this);
            LoadSettingsMenu();

            // The license check waits for Shown, so that any warning or license dialog opens over
            // a visible window.
            Shown += MainForm_Shown;
            ApplyStyles();
            AMSplashScreen.CloseSplash();

            // The items are the enum member names as strings. ReadFields turns the selected name
            // back with Enum.Parse, and PopulateFields selects an item by matching that same text.
            comboBoxType.DataSource = System.Enum.GetNames(typeof(EnvironmentType));

            dropDownEnvTemplate.DropDownStyle = RadDropDownStyle.DropDownList;
            dropDownEnvTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            dropDownEnvTemplate.FormattingEnabled = true;
            // Bound to the same list as the manager. SelectedValue is an Environment, which
            // buttonSaveOk_Click uses as the template for its id-independent data and version.
            dropDownEnvTemplate.DataSource = environments;
            dropDownEnvTemplate.DisplayMember = "Name";
            // Starts on the first environment, or on null when there are none.
            dropDownEnvTemplate.SelectedValue = environments.FirstOrDefault();
        }

        /// <summary>
        /// Runs after constructor when UI is loaded
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Expanding and then selecting the first root node raises SelectedNodeChanged, which
            // fills the details panel. With an empty tree, nothing is selected.
            if (treeViewDtap.Nodes.Any())
            {
                treeViewDtap.ExpandAll();
                treeViewDtap.SelectedNode = treeViewDtap.Nodes.FirstOrDefault();
            }
        }

        private void LoadData()
        {
            // The old manager and its lists are dropped; anything still holding the earlier
            // environments list keeps pointing at stale objects until the later reassignment.
            _manager = new EnvironmentDataManager();
            // Every environment whose Version equals a default-constructed Version (0.0) is passed
            // to EditEnvironment on each load. ToList takes a snapshot first, so the loop does not
            // enumerate the live list while calling into the manager.
            _manager.Environments.Where(env => env.Version == new Version()).ToList().ForEach(env =>
            {
                _manager.EditEnvironment(env.Id);
            });

            // Each manager chain is wrapped in a UIDtapChain, which is what the tree binds to and
            // what the node handlers test for with "is UIDtapChain".
            _dataSource = new BindingList<UIDtapChain>(_manager.DtapChains.Select(c => new UIDtapChain(c)).ToList());

            // This must run after _dataSource is built, because it adds the unassigned wrapper to
            // that list or removes it.
            RefreshUnassignedEnvironments();

            treeViewDtap.DataSource = _dataSource;
            // The backslash-separated paths give one member per tree level: both levels display
            // Name, and the Environments of each chain wrapper supply its child nodes.
            treeViewDtap.DisplayMember = "Name\\Name";
            treeViewDtap.ChildMember = "DtapChains\\Environments";

            // This is the same reference as the manager's list, so files copied by the manager
            // show up in the uniqueness checks and the template list without another assignment.
            environments = _manager.Environments;
        }

        /// <summary>
        /// Reloads everything from a new manager. States are saved first because LoadData rebinds
        /// the tree and creates new nodes, and they are restored after the broadcast. As an async
        /// void method it returns to its caller at the first await. Any failure, including a
        /// broadcast failure, is shown in a message box.
        /// </summary>
        private async void RefreshData()
        {
            try
            {
                SaveExpandedStates();
                LoadData();
                await BroadcastUpdate(Guid.Empty, Guid.Empty);
                RestoreExpandedStates();
            }
            catch (Exception e)
            {
                AMMessageBox.ShowErrorMessage(e);
            }
        }

        /// <summary>
        /// Rebuilds the unassigned group in place. It finds the wrapper with Id Guid.Empty or
        /// creates one, clears it, refills it, and removes it again when it ends up empty. Example:
        /// with 3 environments of which chains list 2, the group shows 1 child; once all 3 are
        /// listed, the node disappears. Nothing happens while _dataSource is null.
        /// </summary>
        private void RefreshUnassignedEnvironments()
        {
            if (_dataSource != null)
            {
                var unassigned = _dataSource.FirstOrDefault(c => c.Id == Guid.Empty);
                if (unassigned == null)
                {
                    unassigned = new UIDtapChain
                    {
                        Id = Guid.Empty,
                        IsUnassigned = true,
                        Name = Resources.MainForm_DtapTreeView_UnassignedNodeText
                    };
                    _dataSource.Add(unassigned);
                }

                // Clearing first makes repeated calls idempotent: an environment that has since
                // joined a chain drops out, and none is listed twice.
                unassigned.Environments.Clear();
                // An environment counts as unassigned only when no chain lists its Id. With zero
                // chains, All returns true, so every environment lands here, except those removed
                // by the Id prefix filter in the Where below.
                foreach (var environment in _manager.Environments
                    .Select(environment => new
                    {
                        environment,
                        isUnassigned = _manager.DtapChains.All(chain =>
                            chain.Environments.FirstOrDefault(e => e.Id == environment.Id) == null)
                    })
                    .Where(c => c.isUnassigned && !c.environment.Id.ToString().StartsWith(@"00000000-0000-0000-0000-"))
                    .Select(c => c.environment))
                {
                    unassigned.Environments.Add(environment);
                }

                // Removing the wrapper when it is empty means the group node exists only while it
                // has children.
                if (unassigned.Environments.Count == 0)
                {
                    _dataSource.Remove(unassigned);
                }
            }
        }

        /// <summary>
        /// The grace-period check runs before the license is fetched. An expiring license only
        /// shows a warning. Any other AmLicenseException asks whether to open the license manager,
        /// and a No answer just continues with no license action.
        /// </summary>
        private void CheckLicense()
        {
            try
            {
                _manager.CheckLicenseGracePeriod();
                _manager.TryGetLicense();
            }
            catch (LicenseExpiringException ex)
            {
                AMMessageBox.ShowWarningMessage(ex.Message);
            }
            catch (AmLicenseException ex)
            {
                var result =
                    AMMessageBox.ShowWarningMessage(string.Format("{0} {1}", ex.Message, InquiryToOpenLicenseManager),
                        MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // The dialog receives the manager's ApplyLicense as a callback and the
                    // currently read license as its starting value. It is disposed as soon as it
                    // closes.
                    using (var toolForm = new LicenseManagerForm(_manager.ApplyLicense)
                    {
                        License = _manager.ReadLicense()
                    })
                    {
                        toolForm.ShowDialog(this);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the theme package from the embedded resource with the given name and makes it the
        /// application-wide Telerik theme. The panel and form colours are set separately.
        /// </summary>
        private void ApplyStyles()
        {
            ThemeResolutionService.LoadPackageResource("EnvironmentManager.AMThemes.AMTheme.tssp");
            ThemeResolutionService.ApplicationThemeName = "AMTheme";
            radPanel1.BackColor = AMColors.Color1();
            this.BackColor = AMColors.Color1();
        }

        /// <summary>
        /// Builds the options pop-out once. Its items stay in place for the life of the form, and
        /// each one opens a modal dialog.
        /// </summary>
        private void LoadSettingsMenu()
        {
            _settingsMenu = new PopOutMenuForm(topMenuButtonOptions);
            // A click outside the menu re-activates the main form before hiding the menu, so focus
            // returns here.
            _settingsMenu.ClickOutside += settingsMenu_ClickOutside;

            // License manager
            var licenseManagerMenuItem = new PopOutMenuItem
            {
                Text = "License Manager"
            };
            licenseManagerMenuItem.Click += LicenseManagerMenuItemClick;
            _settingsMenu.Items.Add(licenseManagerMenuItem);

            //Change media location
            var changeMediaLocationMenuItem = new PopOutMenuItem
            {
                Text = "Media Location"
            };
            changeMediaLocationMenuItem.Click += MediaLocationMenuItemClick;
            _settingsMenu.Items.Add(changeMediaLocationMenuItem);
        }

        /// <summary>
        /// Enabling follows data counts, and visibility follows the argument, which is true only
        /// when an environment node is selected. Counts are over all environments, not the selected
        /// chain. Example: with one real chain and one environment, Copy is enabled while Move and
        /// Compare are disabled; with no real chain, all three are disabled.
        /// </summary>
        private void SetEnvironmentViewComponentVisibility(bool isVisible)
        {
            // New wrappers are built from the manager's chains just to read IsUnassigned. If any
            // of them is not flagged unassigned, a real chain exists.
            if (_manager.DtapChains.Select(c => new UIDtapChain(c)).Any(uichain => !uichain.IsUnassigned))
            {
                if (environments.Count > 1)
                {
                    buttonMove.Enabled = true;
                    buttonCompare.Enabled = true;
                }
                else
                {
                    buttonMove.Enabled = false;
                    buttonCompare.Enabled = false;
                }
                buttonCopy.Enabled = environments.Count > 0;
            }
            else
            {
                buttonMove.Enabled = false;
                buttonCompare.Enabled = false;
                buttonCopy.Enabled = false;
            }
            // Only these eight controls are shown or hidden here. Edit and Remove are handled in
            // treeViewDtap_SelectedNodeChanged.
            buttonCopy.Visible = isVisible;
            buttonMove.Visible = isVisible;
            buttonCreateShortcuts.Visible = isVisible;
            nameValueLabelVersion.Visible = isVisible;
            labelStart.Visible = isVisible;
            buttonStartGui.Visible = isVisible;
            buttonStartAdminApi.Visible = isVisible;
            buttonCompare.Visible = isVisible;
        }

        /// <summary>
        /// Creates a broadcaster for each call. Callers pass Guid.Empty for both ids after bulk
        /// changes, and real ids after a single move or rename. Some callers await this method;
        /// others block on it through Task.Run(...).Wait().
        /// </summary>
        private async Task BroadcastUpdate(Guid environmentId, Guid dtapId)
        {
            DtapSynchronizationBroadcaster broadcaster = new DtapSynchronizationBroadcaster();
            await broadcaster.BroadcastEnvironmentUpdate(environmentId, dtapId);
        }

        #region Main window

        /// <summary>
        /// Picks a free name compared case-insensitively against manager chains: the base text,
        /// then "base (1)", "base (2)" and so on. Example: with "New" and "New (1)" taken, i
        /// reaches 2 and the result is "New (2)". The node is added as IsNew and opened for
        /// editing. The manager learns of the chain only when ValueValidating commits the edit.
        /// </summary>
        private void ButtonCreateDtapChainClick(object sender, EventArgs e)
        {
            try
            {
                // States are saved because adding to _dataSource rebinds the tree and would
                // otherwise collapse the existing nodes.
                SaveExpandedStates();
                int i = 1;
                string newDtapChainNodeName = Resources.MainForm_DtapTreeView_NewDtapChainNodeText;
                while (_manager.DtapChains.FirstOrDefault(c => String.Equals(c.Name, newDtapChainNodeName, StringComparison.OrdinalIgnoreCase)) != null)
                {
                    newDtapChainNodeName = string.Format("{0} ({1})", Resources.MainForm_DtapTreeView_NewDtapChainNodeText, i);
                    i++;
                }

                // The bound name carries a trailing space, while the editor below gets the name
                // without it, so the committed text always differs from the stored value.
                var newDtapChain = new UIDtapChain
                {
                    IsNew = true,
                    IsAdded = true,
                    Name = newDtapChainNodeName + " "
                };

                _dataSource.Add(newDtapChain);
                
                RestoreExpandedStates();

                // The node is looked up by its bound object after the restore. If binding produced
                // no node, an exception reports the failure.
                var newNode = treeViewDtap.Nodes.FirstOrDefault(n => n.DataBoundItem == newDtapChain);
                if (newNode == null)
                {
                    throw new Exception("Could not add new DTAP chain.");
                }
                newNode.BeginEdit();
                treeViewDtap.ActiveEditor.Value = newDtapChainNodeName;
                // Sends Ctrl+A to the open editor so that typing replaces the suggested name.
                SendKeys.SendWait("^a");
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// Switches the shared edit panel into Add mode. It moves the service-account, login,
        /// password and description controls back to their Add positions, because ButtonEditClick
        /// moves them elsewhere. Fields are pre-filled from the selected environment, or from the
        /// first environment when a chain is selected. The top buttons stay disabled until Save or
        /// Cancel.
        /// </summary>
        private void ButtonCreateEnvironmentClick(object sender, EventArgs e)
        {
            if (treeViewDtap.SelectedNode == null)
            {
                return;
            }
            labelServAcc.Location = new Point(5, 193);
            textBoxLogin.Location = new Point(7, 214);
            textBoxPassword.Location = new Point(212, 214);
            labelDescription.Location = new Point(5, 241);
            textBoxDescription.Location = new Point(7, 262);
             textBoxDescription.Size = new Size(396,44);
             

            try
            {
                _createNewToggle = true;
                // The validation tooltip is switched off while the fields are filled
                // programmatically, so the TextChanged handlers do not pop up warnings, and
                // switched on again at the end.
                toolTipEditAddValidation.Active = false;
                // Rebind picks up environments added or removed since the drop-down was last
                // bound.
                dropDownEnvTemplate.Rebind();
                if (treeViewDtap.SelectedNode != null && treeViewDtap.SelectedNode.Tag is Environment)
                {
                    PopulateFields((Environment)treeViewDtap.SelectedNode.Tag);
                }
                else
                {
                    PopulateFields(environments.FirstOrDefault());
                }
                panelTopButtons.Enabled = false;
                panelEditAdd.Visible = true;
                buttonSaveOk.Text = "Add";
                labelEnvTemplate.Visible = true;
                dropDownEnvTemplate.Visible = true;

                toolTipEditAddValidation.Active = true;
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
            }
        }

        /// <summary>
        /// A chain node is renamed inline in the tree. An environment node opens the edit panel in
        /// Save mode with the template row hidden. That empty row is reused: the description takes
        /// the old service-account slot, and the service-account label, login and password move up
        /// to the template row.
        /// </summary>
        private void ButtonEditClick(object sender, EventArgs e)
        {
            var selectedNode = treeViewDtap.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.Tag is UIDtapChain)
            {
                treeViewDtap.SelectedNode.BeginEdit();
            }
            var environment = selectedNode.Tag as Environment;
            if (environment != null)
            {
                try
                {
                    panelEditAdd.Visible = true;
                    panelTopButtons.Enabled = false;
                    buttonSaveOk.Text = "Save";
                    labelEnvTemplate.Visible = false;
                    dropDownEnvTemplate.Visible = false;
                    _createNewToggle = false;
                    labelServAcc.Location = new Point(5, 193);
                    textBoxLogin.Location = new Point(7, 214);
                    // The description must copy the service-account and login positions before
                    // those two controls are moved to the template row below; reversing the order
                    // would stack them on top of each other.
                    labelDescription.Location = labelServAcc.Location;
                    textBoxDescription.Location = textBoxLogin.Location;
                    textBoxDescription.Height = 80;
                    labelServAcc.Location = labelEnvTemplate.Location;
                    textBoxLogin.Location = new Point(textBoxLogin.Location.X, dropDownEnvTemplate.Location.Y);
                    textBoxPassword.Location = new Point(textBoxPassword.Location.X, dropDownEnvTemplate.Location.Y);

                    PopulateFields(environment);
                }
                catch (Exception exception)
                {
                    RadMessageBox.Show(exception.Message, "Environment Manager", MessageBoxButtons.OK,
                        RadMessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the selected chain or environment after a confirmation. A chain is removed from
        /// the tree source and from the manager; Remove is enabled for chains only while they are
        /// empty. An environment is detached from its parent wrapper, and its files are deleted on
        /// a worker thread. A Yes answer is needed in both cases, and any failure is shown with the
        /// message of the exception.
        /// </summary>
        private async void ButtonRemoveClick(object sender, EventArgs e)
        {
            if (treeViewDtap.SelectedNode == null)
            {
                return;
            }

            var uiChain = treeViewDtap.SelectedNode.Tag as UIDtapChain;
            if (uiChain != null)
            {
                try
                {
                    if (AMMessageBox.ShowConfirmationMessage(
                            string.Format(Resources.MainForm_DeleteDtap_ConfirmationMessage,
                                treeViewDtap.SelectedNode.Text), MessageBoxButtons.YesNo) ==
                        DialogResult.Yes)
                    {
                        treeViewDtap.BeginUpdate();
                        SaveExpandedStates();
                        _dataSource.Remove(uiChain);
                        _manager.DeleteDtapChain(uiChain.Id);
                        treeViewDtap.EndUpdate();
                        RestoreExpandedStates();
                        // Calling the selection handler with a null node hides the details panel
                        // and leaves only Create DTAP chain enabled, because the removed chain's
                        // node is gone.
                        treeViewDtap_SelectedNodeChanged(sender, new RadTreeViewEventArgs(null));
                        await BroadcastUpdate(Guid.Empty, Guid.Empty);
                    }
                }
                catch (Exception ex)
                {
                    AMMessageBox.ShowErrorMessage(string.Format("Error occured while trying to delete DTAP chain.\n{0}",
                        ex.Message));
                }
            }
            else
            {
                var environment = treeViewDtap.SelectedNode.Tag as Environment;
                if (environment != null)
                {
                    try
                    {
                        if (AMMessageBox.ShowConfirmationMessage(
                                string.Format(Resources.MainForm_DeleteEnvironment_ConfirmationMessage,
                                    treeViewDtap.SelectedNode.Text), MessageBoxButtons.YesNo) ==
                            DialogResult.Yes)
                        {
                            var parentDtapNode = treeViewDtap.SelectedNode.Parent;
                            if (parentDtapNode != null)
                            {
                                var parentUiChain = parentDtapNode.Tag as UIDtapChain;
                                if (parentUiChain != null)
                                {
                                    // The instance removed is the manager's environment with the
                                    // same Id, not the node's Tag object. The parent chain is
                                    // saved only when it is a real chain, since the unassigned
                                    // group is never stored.
                                    parentUiChain.Environments.Remove(_manager.Environments.FirstOrDefault(env => env.Id == environment.Id));
                                    if (!parentUiChain.IsUnassigned)
                                    {
                                        _manager.EditDtapChain(parentUiChain.Id);
                                    }
                                }
                            }

                            // The delete runs on a worker thread so that the UI stays responsive;
                            // the await resumes on the UI thread for the tree updates that follow.
                            await Task.Run(() =>
                            {
                                _manager.DeleteEnvironment(environment.Id);
                            });

                            treeViewDtap.Refresh();

                            if (parentDtapNode != null)
                            {
                                treeViewDtap.SelectedNode = parentDtapNode;
                                SaveExpandedStates();
                                var parentUiChain = parentDtapNode.Tag as UIDtapChain;
                                // When the last environment of the unassigned group is deleted,
                                // the rebuild removes the now empty group node.
                                if (parentUiChain != null && parentUiChain.IsUnassigned && parentUiChain.Environments.Count == 0)
                                {
                                    RefreshUnassignedEnvironments();
                                }
                                RestoreExpandedStates();
                            }
                            await BroadcastUpdate(Guid.Empty, Guid.Empty);
                        }
                    }
                    catch (Exception ex)
                    {
                        AMMessageBox.ShowErrorMessage(string.Format("Error occured while trying to delete environment.\n{0}", ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Only an environment node can be copied. On any failure the error is shown and
        /// RefreshData reloads everything, so the tree and manager match again.
        /// </summary>
        private async void ButtonCopyClick(object sender, EventArgs e)
        {
            try
            {
                if (treeViewDtap.SelectedNode == null || !(treeViewDtap.SelectedNode.Tag is Environment))
                {
                    throw new Exception("Please select environment node to perform Copy operation.");
                }

                await CopyEnvironment(treeViewDtap.SelectedNode);
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
                RefreshData();
            }
        }

        /// <summary>
        /// Works only when the source node's parent is a chain wrapper. The dialog lists every
        /// chain except the unassigned group, sorted by name, and validates the new copy with the
        /// manager's ValidateEnvironment. After OK, the files are copied on a worker thread while
        /// the edit panel and tree are disabled. The copy is then added to the chosen chain and the
        /// chain is saved.
        /// </summary>
        private async Task CopyEnvironment(RadTreeNode environmentSourceNode)
        {
            if (environmentSourceNode.Parent.Tag is UIDtapChain)
            {
                var chains = _dataSource.OrderBy(c => c.Name).ToList();
                // When there is no unassigned wrapper, FirstOrDefault yields null, Remove finds no
                // such item, and the list is unchanged.
                chains.Remove(_dataSource.FirstOrDefault(c => c.IsUnassigned));
                var selectedTemplateEnvironment = environmentSourceNode.Tag as Environment;
                
                if (selectedTemplateEnvironment != null)
                {
                    using (var dialog = new EnvironmentCopyDialog(chains, selectedTemplateEnvironment, _manager.ValidateEnvironment))
                    {
                        if (dialog.ShowDialog(this) == DialogResult.OK)
                        {
                            EditPanelControlsEnabled(false);
                            try
                            {
                                await Task.Run(() =>
                                {
                                    _manager.CopyEnvironmentFiles(selectedTemplateEnvironment.Id, dialog.EnvironmentCopy);
                                });
                                dialog.SelectedChain.Environments.Add(dialog.EnvironmentCopy);
                                _manager.EditDtapChain(dialog.SelectedChain.Id);
                            }
                            finally
                            {
                                // Controls are re-enabled in finally so that a failed copy does
                                // not leave the tree locked. The exception still reaches
                                // ButtonCopyClick.
                                EditPanelControlsEnabled(true);
                            }
                            await BroadcastUpdate(Guid.Empty, Guid.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves an environment to another real chain through EnvironmentMoveDialog.
        /// targetChainNode, when given, only preselects the dialog's chain. The method returns
        /// silently when there is no data source, when the source is not an environment, when a
        /// given target is not a chain, or when the source's parent is not a chain wrapper. This
        /// local variable hides the compare-mode field of the same name inside the method.
        /// </summary>
        private void MoveEnvironment(RadTreeNode environmentSourceNode, RadTreeNode targetChainNode = null)
        {
            var sourceEnvironment = environmentSourceNode.Tag as Environment;
            if (_dataSource == null || sourceEnvironment == null || targetChainNode != null && !(targetChainNode.Tag is UIDtapChain))
            {
                return;
            }

            var sourceChain = environmentSourceNode.Parent.Tag as UIDtapChain;
            if (sourceChain == null)
            {
                return;
            }

            // Example: with chains A and B plus the unassigned group, moving from A leaves only B
            // to offer. Moving from the unassigned group offers A and B.
            var chains = _dataSource.OrderBy(c => c.Name).ToList();
            chains.Remove(sourceChain);//Removes source chain from the list.
            chains.Remove(_dataSource.FirstOrDefault(c => c.IsUnassigned));//Removes unassigned environments option from the dialog.

            // The list holds neither the source chain nor the unassigned list, so any chain left
            // in it is a target.
            if (chains.Count == 0)
            {
                ShowWarningToolTip("There is only one DTAP and nowhere to move", this.buttonMove, 24);
                return;
            }

            using (EnvironmentMoveDialog dialog = new EnvironmentMoveDialog(chains, sourceEnvironment))
            {
                if (targetChainNode != null)
                {
                    dialog.SelectedChain = targetChainNode.Tag as UIDtapChain;
                }

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    treeViewDtap.BeginUpdate();
                    SaveExpandedStates();
                    // The source wrapper is changed first and saved only when it is a real chain.
                    // The target is always saved. When the source was the unassigned group, it is
                    // rebuilt and may disappear.
                    sourceChain.Environments.Remove(sourceEnvironment);
                    if (!sourceChain.IsUnassigned)
                    {
                        _manager.EditDtapChain(sourceChain.Id);
                    }
                    var targetChain = dialog.SelectedChain;
                    targetChain.Environments.Add(sourceEnvironment);
                    _manager.EditDtapChain(targetChain.Id);
                    if (sourceChain.IsUnassigned)
                    {
                        RefreshUnassignedEnvironments();
                    }
                    RestoreExpandedStates();
                    treeViewDtap.EndUpdate();

                    // The moved node is found under the target chain by reference and selected, so
                    // the details panel follows the environment.
                    var newTargetNode = treeViewDtap.Nodes.FirstOrDefault(n => n.Tag == targetChain);
                    if (newTargetNode != null)
                    {
                        var targetEnvironment = newTargetNode.Nodes.FirstOrDefault(n => n.Tag == sourceEnvironment);
                        if (targetEnvironment != null)
                        {
                            targetEnvironment.Selected = true;
                        }
                    }
                    // The broadcast carries the moved environment and the target chain ids, and it
                    // runs to completion before the handler returns.
                    Task.Run(() => BroadcastUpdate(sourceEnvironment.Id, targetChain.Id)).Wait();
                }
            }
        }

        /// <summary>
        /// A failure from the dialog or the manager is shown, and RefreshData reloads the tree so
        /// that it matches the stored chains again.
        /// </summary>
        private void ButtonMoveClick(object sender, EventArgs e)
        {
            try
            {
                if (treeViewDtap.SelectedNode == null)
                {
                    return;
                }
                MoveEnvironment(treeViewDtap.SelectedNode);
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
                RefreshData();
            }
        }

        /// <summary>
        /// The button text is the mode flag: "Compare" starts compare mode and "Cancel" leaves it.
        /// Starting requires a selected environment and at least 2 environments in total. The
        /// source's node is disabled so it cannot be picked as its own target. The other buttons
        /// are disabled, and KeyPreview routes Esc to EscapeCancelCompare. The actual comparison
        /// happens in treeViewDtap_SelectedNodeChanged.
        /// </summary>
        private void buttonCompare_Click(object sender, EventArgs e)
        {
            try
            {
                if (buttonCompare.Text == "Compare")
                {

                    if (treeViewDtap.SelectedNode == null)
                    {
                        return;
                    }
                    var environment = treeViewDtap.SelectedNode.Tag as Environment;

                    if (_dataSource == null || environment == null)
                    {
                        return;
                    }

                    // Example: with a single environment, the tooltip explains that there is
                    // nothing to compare with, and DisableCompare resets the mode.
                    if (environments.Count < 2)
                    {
                        ShowWarningToolTip("There are no environments to compare", this.buttonCompare, 20);
                        DisableCompare();
                        return;
                    }

                    sourceEnvironment = environment;
                    treeViewDtap.SelectedNode.Enabled = false;
                    treeViewDtap.ClearSelection();
                    buttonCompare.Text = "Cancel";
                    treeViewDtap.MultiSelect = true;
                    EnableButtons(false);
                    ShowInfoToolTip("Please select the environment you wish to compare to.", this.buttonCompare, 24);
                    KeyPreview = true;
                    KeyDown += EscapeCancelCompare;
                }
                else
                {
                    DisableCompare();
                }
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
                RefreshData();
            }
        }

        /// <summary>
        /// Attached only while compare mode is active; any key other than Escape is ignored.
        /// </summary>
        private void EscapeCancelCompare(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                DisableCompare();
            }
        }

        /// <summary>
        /// Undoes everything buttonCompare_Click set up. The source node is found again by the
        /// environment's name, re-enabled and selected, and the Esc handler is detached so it is
        /// not attached twice the next time.
        /// </summary>
        private void DisableCompare()
        {
            toolTipEditAddValidation.RemoveAll();
            buttonCompare.Text = "Compare";
            var source = treeViewDtap.Find(sourceEnvironment.Name);
            source.Enabled = true;
            treeViewDtap.ClearSelection();
            treeViewDtap.MultiSelect = false;
            source.Selected = true;
            EnableButtons(true);
            KeyPreview = false;
            KeyDown -= EscapeCancelCompare;
        }

        /// <summary>
        /// Covers the seven action buttons only. Compare and the two start buttons are left alone,
        /// so compare mode can still be cancelled.
        /// </summary>
        private void EnableButtons(bool isEnabled)
        {
            this.buttonCreateEnvironment.Enabled = isEnabled;
            this.buttonCreateDtapChain.Enabled = isEnabled;
            this.buttonCreateShortcuts.Enabled = isEnabled;
            this.buttonEdit.Enabled = isEnabled;
            this.buttonRemove.Enabled = isEnabled;
            this.buttonCopy.Enabled = isEnabled;
            this.buttonMove.Enabled = isEnabled;
        }

        private void ButtonStartGuiClick(object sender, EventArgs e)
        {
            OpenGui();
        }

        /// <summary>
        /// Opens a PowerShell window that stays open with -NoExit and imports the admin module from
        /// "&lt;AMFileShare&gt;\&lt;environment id&gt;\bin\modules\admin\Automation Machine.psm1",
        /// passing the environment id as the module argument. It reads DataBoundItem rather than
        /// Tag; both hold the same object once NodeDataBound has run. Nodes other than environments
        /// do nothing.
        /// </summary>
        private void ButtonStartAdminApiClick(object sender, EventArgs e)
        {
            var selectedNode = treeViewDtap.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            var environment = selectedNode.DataBoundItem as Environment;
            if (environment != null)
            {
                var psi = new System.Diagnostics
                    .ProcessStartInfo()
                {
                    WorkingDirectory =
                        System.Environment
                            .GetFolderPath(System.Environment.SpecialFolder.Personal),
                    FileName = "powershell.exe",
                    Arguments =
                        "-NoExit -Command \"Import-Module '" + string.Format("{0}\\{1}\\bin\\modules\\admin\\Automation Machine.psm1", _manager.AMFileShare, environment.Id) +
                        string.Format("' -ArgumentList \"{0}\" \" ", environment.Id),
                };
                System.Diagnostics.Process.Start(psi);
            }
        }

        /// <summary>
        /// Only environment nodes get shortcuts; a chain selection is ignored.
        /// </summary>
        private void ButtonCreateShortcutsClick(object sender, EventArgs e)
        {
            var selectedNode = treeViewDtap.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            var environment = selectedNode.Tag as Environment;
            if (environment != null)
            {
                CreateShortcuts(environment);
            }
        }

        #endregion

        #region Method binder to the dialog form

        /// <summary>
        /// Writes two icon files into the "Automation Machine" folder under the common application
        /// data folder, overwriting any existing ones. It then puts two shortcuts on the current
        /// user's desktop: one for the environment's "Automation Machine.exe" with -Environment
        /// "&lt;id&gt;" and its bin folder as working directory, and one with the same PowerShell
        /// command as ButtonStartAdminApiClick. Any exception produces a single generic error box
        /// without its details.
        /// </summary>
        private void CreateShortcuts(Environment environment)
        {
            try
            {
                var directoryPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData), "Automation Machine");
                // CreateDirectory is skipped when the folder already exists, so repeated calls are
                // harmless.
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                using (var fs = new FileStream(directoryPath + "\\Admin_Logo.ico", FileMode.Create))
                {
                    Resources.AM_Admin_API.Save(fs);
                }

                using (var fs = new FileStream(directoryPath + "\\AM_Logo.ico", FileMode.Create))
                {
                    Resources.AMGUI.Save(fs);
                }

                CreateShortcut(string.Format("{0} - UI", environment.Name), System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop),
                    string.Format("{0}\\{1}\\bin\\Automation Machine.exe", _manager.AMFileShare, environment.Id), string.Format("-Environment \"{0}\"", environment.Id),
                    "", directoryPath + "\\AM_Logo.ico", string.Format("{0}\\{1}\\bin", _manager.AMFileShare, environment.Id));

                CreateShortcut(string.Format("{0} - Admin API", environment.Name), System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop),
                    "powershell.exe",
                        "-NoExit -Command \"Import-Module '" + string.Format("{0}\\{1}\\bin\\modules\\admin\\Automation Machine.psm1", _manager.AMFileShare, environment.Id) +
                        string.Format("' -ArgumentList \"{0}\" \" ", environment.Id),
                    "", directoryPath + "\\Admin_Logo.ico");

                RadMessageBox.Show(this,
                    string.Format("Shortcuts for \"{0}\" were successfully created on the desktop.", environment.Name), Text,
                    MessageBoxButtons.OK,
                    RadMessageIcon.Info);
            }
            catch
            {
                RadMessageBox.Show(this,
                    string.Format("Exception occured during creation of shortcuts for \"{0}\".", environment.Name), Text,
                    MessageBoxButtons.OK,
                    RadMessageIcon.Error);
            }
        }

        /// <summary>
        /// Finds a free file name first: "X.lnk", then "X (1).lnk", "X (2).lnk" and so on. Example:
        /// with "Dev - UI.lnk" and "Dev - UI (1).lnk" on the desktop, the result is "Dev - UI
        /// (2).lnk". An empty workingDirectory falls back to the user's Personal folder.
        /// </summary>
        private void CreateShortcut(string name, string path, string target, string arguments, string description, string iconLocation, string workingDirectory = "")
        {
            var shortcutPath = Path.Combine(path, name + ".lnk");
            int i = 1;
            while (System.IO.File.Exists(shortcutPath))
            {
                shortcutPath = Path.Combine(path, string.Format("{0} ({1}).lnk", name, i));
                i++;
            }

            // Creates the COM object registered under this CLSID and calls CreateShortcut through
            // dynamic binding. The result is cast to IWshShortcut so that its properties can be
            // set with static types; nothing is written until Save.
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.Description = description;
            shortcut.IconLocation = iconLocation;
            shortcut.TargetPath = target;
            shortcut.Arguments = arguments;

            if (String.IsNullOrEmpty(workingDirectory))
            {
                workingDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }
            shortcut.WorkingDirectory = workingDirectory;
            shortcut.Save();
        }

        #endregion

        #region Settings menu events

        /// <summary>
        /// Re-activating the form before hiding keeps focus on the main window after the pop-out
        /// closes.
        /// </summary>
        private void settingsMenu_ClickOutside(object sender, EventArgs e)
        {
            this.Activate();
            _settingsMenu.Hide();
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            _settingsMenu.Show(this);
        }

        /// <summary>
        /// Opened directly, without the error check in CheckLicense. The dialog receives
        /// ApplyLicense as its callback and the current license, and it is disposed when it closes.
        /// </summary>
        private void LicenseManagerMenuItemClick(object sender, EventArgs e)
        {
            using (var toolForm = new LicenseManagerForm(_manager.ApplyLicense)
            {
                License = _manager.ReadLicense()
            })
            {
                toolForm.ShowDialog(this);
            }
        }

        /// <summary>
        /// MediaLocationForm reads and stores the media location itself; nothing here is refreshed
        /// afterwards.
        /// </summary>
        private void MediaLocationMenuItemClick(object sender, EventArgs e)
        {
            using (var toolForm = new MediaLocationForm())
            {
                toolForm.ShowDialog(this);
            }
        }

        #endregion

        #region Top menu button events

        /// <summary>
        /// Click event handler of the Help button
        /// </summary>
        private void topMenuButtonHelp_Click(object sender, EventArgs e)
        {
            _helpMenu.Show(this);
        }

        #endregion
        /// <summary>
        /// The license check runs first, so its dialogs appear before the window is pulled to the
        /// front.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            CheckLicense();

            // Activate and request focus for this window
            TopMost = true;
            // Toggling TopMost true and then false brings the window in front of others without
            // keeping it always on top.
            this.Focus();
            this.BringToFront();
            TopMost = false;
        }

        #region Treeview event handlers

        /// <summary>
        /// Central handler for the details panel, also called directly after edits to refresh it. A
        /// null node hides the panel and leaves only Create DTAP chain enabled. Nodes whose Tag is
        /// not an IAMObject are ignored. In compare mode the selection is treated as the compare
        /// target. Otherwise any open edit is discarded and the chain or environment branch fills
        /// the panel.
        /// </summary>
        private void treeViewDtap_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            if (e.Node == null)
            {
                panelContents.Visible = false;
                this.EnableButtons(false);
                buttonCreateDtapChain.Enabled = true;
                return;
            }

            if (!(e.Node.Tag is IAMObject))
            {
                return;
            }

            // In compare mode, any environment becomes the target, and selecting anything else
            // ends the mode. The versions must be equal for DtapCompare to open, and only an OK
            // result leaves compare mode; any other result keeps it active for another pick.
            if (buttonCompare.Text == "Cancel" && sourceEnvironment != null)
            {
                var target = e.Node.Tag as Environment;
                if (target == null)
                {
                    DisableCompare();
                    return;
                }
                if (sourceEnvironment.Version == target.Version)
                {
                    using (var dtapCompare = new DtapCompare(sourceEnvironment, target, environments))
                    {
                        if (dtapCompare.ShowDialog() == DialogResult.OK)
                        {
                            DisableCompare();
                        }
                    }
                }
                else
                {
                    AMMessageBox.ShowWarningMessage("Environment's versions must be the same", MessageBoxButtons.OK);
                    DisableCompare();
                }
                return;
            }
            // Calling the Cancel handler hides the edit panel and clears its fields, so switching
            // nodes drops any unsaved edit.
            buttonCancel_Click(e, new EventArgs());
            labelItemName.Text = ((IAMObject)e.Node.Tag).Name;
            nameValueLabelId.Value = ((IAMObject)e.Node.Tag).Id.ToString();
            var chain = e.Node.Tag as UIDtapChain;
            if (chain != null)
            {
                // A chain still being named (IsNew) shows no panel and no Edit or Remove button
                // until ValueValidating adds it to the manager.
                panelContents.Visible = !chain.IsNew;
                if (panelContents.Visible)
                {
                    // The unassigned group has no Id of its own to show, so the first label shows
                    // the environment count instead, and Edit and Remove are disabled.
                    if (chain.IsUnassigned)
                    {
                        panelEditAdd.Visible = false;
                        nameValueLabelId.Label = "Environment count:";
                        nameValueLabelId.Value = chain.Environments.Count.ToString(CultureInfo.InvariantCulture);
                        nameValueLabel1.Visible = false;
                        buttonEdit.Enabled = false;
                        buttonRemove.Enabled = false;
                        namePrefixLabel.Visible = false;
                        nameDescriptionLabel.Visible = false;
                    }
                    else
                    {
                        nameValueLabelId.Label = "DTAP chain ID:";
                        nameValueLabel1.Label = "Environment count:";
                        nameValueLabel1.Value = chain.DtapChain.Environments.Count.ToString(CultureInfo.InvariantCulture);
                        nameValueLabel1.Visible = true;
                        buttonEdit.Enabled = true;
                        panelEditAdd.Visible = false;
                        namePrefixLabel.Visible = false;
                        nameDescriptionLabel.Visible = false;
                        // A real chain can be removed only while it holds no environments; the
                        // count is read from the wrapped DtapChain.
                        buttonRemove.Enabled = chain.DtapChain.Environments.Count == 0;
                    }
                    // New environments can be added under real chains only, never under the
                    // unassigned group.
                    buttonCreateEnvironment.Enabled = !chain.IsUnassigned;
                }
                
                buttonEdit.Visible = panelContents.Visible;
                buttonRemove.Visible = panelContents.Visible;
            }

            var environment = e.Node.Tag as Environment;
            if (environment != null)
            {
                panelContents.Visible = true;
                nameValueLabelId.Label = "Environment ID:";
                nameValueLabel1.Label = "Type";
                nameValueLabel1.Value = environment.Type.ToString();
                nameValueLabel1.Visible = true;
                nameValueLabelVersion.Value = environment.Version.ToString();
                namePrefixLabel.Visible = true;
                nameDescriptionLabel.Visible = true;
                namePrefixLabel.Value = environment.Prefix;
                nameDescriptionLabel.Value = environment.Description;
                buttonEdit.Visible = true;
                buttonEdit.Enabled = true;
                buttonRemove.Visible = true;
                buttonRemove.Enabled = true;
                // The parent decides whether Add is possible: no Add under the unassigned group,
                // nor when the parent is not a chain wrapper.
                var parentUiChain = e.Node.Parent.Tag as UIDtapChain;
                if (parentUiChain != null)
                {
                    buttonCreateEnvironment.Enabled = !parentUiChain.IsUnassigned;
                }
                else
                {
                    buttonCreateEnvironment.Enabled = false;
                }
            }
            // The environment-only buttons show exactly when an environment is selected; their
            // enabled state is recalculated from the counts each time.
            SetEnvironmentViewComponentVisibility(environment != null);
        }

        /// <summary>
        /// Copies DataBoundItem into Tag for every node that binds, and the rest of the form reads
        /// Tag. Environment nodes and the unassigned group refuse drops, so a real chain is the
        /// only valid drop target. The icon is set here, so it follows every rebind.
        /// </summary>
        private void treeViewDtap_NodeDataBound(object sender, RadTreeViewEventArgs e)
        {
            if (e.Node == null)
            {
                return;
            }

            e.Node.Tag = e.Node.DataBoundItem;
            var environment = e.Node.DataBoundItem as Environment;
            var chain = e.Node.DataBoundItem as UIDtapChain;
            if (environment != null || (chain != null && chain.IsUnassigned))
            {
                e.Node.AllowDrop = false;
            }

            UpdateIcon(e.Node);
        }

        private void TreeViewDtapOnMouseDoubleClick(object sender, MouseEventArgs mouseEventArgs)
        {
            OpenGui();
        }

        /// <summary>
        /// Starts "Automation Machine.exe" from the environment's bin folder on AMFileShare with
        /// -Environment and the id, and uses that folder as the working directory. Nodes other than
        /// environments do nothing. SEE_MASK_NOZONECHECKS is set to 1 in this process before the
        /// start; the Windows shell reads this variable to skip the zone-check security prompt when
        /// it runs files from other zones.
        /// </summary>
        private void OpenGui()
        {
            var selectedNode = treeViewDtap.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }
            var environment = selectedNode.Tag as Environment;
            if (environment != null)
            {
                var startInfo = new System.Diagnostics.ProcessStartInfo();
                startInfo.WorkingDirectory = string.Format("{0}\\{1}\\bin", _manager.AMFileShare, environment.Id);
                startInfo.FileName = string.Format("{0}\\{1}\\bin\\Automation Machine.exe", _manager.AMFileShare, environment.Id);
                startInfo.Arguments = string.Format("-Environment {0}", environment.Id);
                System.Environment.SetEnvironmentVariable("SEE_MASK_NOZONECHECKS", "1");
                System.Diagnostics.Process.Start(startInfo);
            }
        }

        /// <summary>
        /// Environment nodes get the icon for their type, and a type outside these four keeps the
        /// current image. Chain nodes get the folder icon, or the unassigned icon for the
        /// unassigned group. Any other node has its image cleared.
        /// </summary>
        private void UpdateIcon(RadTreeNode node)
        {
            if (node == null)
            {
                return;
            }

            var environment = node.DataBoundItem as Environment;
            if (environment != null)
            {
                switch (environment.Type)
                {
                    case EnvironmentType.Development:
                        node.Image = Resources.development;
                        break;
                    case EnvironmentType.Testing:
                        node.Image = Resources.testing;
                        break;
                    case EnvironmentType.Acceptance:
                        node.Image = Resources.acceptance;
                        break;
                    case EnvironmentType.Production:
                        node.Image = Resources.production;
                        break;
                }
            }
            else
            {
                if (node.Tag is UIDtapChain)
                {
                    var dtapChain = node.DataBoundItem as UIDtapChain;
                    if (dtapChain != null && dtapChain.IsUnassigned)
                    {
                        node.Image = Resources.dtap_unassigned;
                    }
                    else
                    {
                        node.Image = Resources.dtap_folder;
                    }
                }
                else
                {
                    node.Image = null;
                }
            }
        }

        /// <summary>
        /// Runs when an inline label edit is committed. On the chain level: the unassigned group
        /// cannot be renamed; a new chain gets its name, is validated as new and added to the
        /// manager; an existing chain is validated and saved. On the environment level, the
        /// environment is renamed, validated and saved. A validation failure cancels the edit and
        /// restores the old name. A failure on a new chain instead marks the node for removal.
        /// </summary>
        private void treeViewDtap_ValueValidating(object sender, TreeNodeValidatingEventArgs e)
        {
            // Returns early for a node already marked for removal or for an edit something else
            // has cancelled, so a failed new chain is not validated twice.
            if (_removeLastNode || e.Cancel)
            {
                return;
            }

            if (e.Node.Level == 0) //DTAP chain node
            {
                var chain = e.Node.Tag as UIDtapChain;
                if (chain != null && chain.IsUnassigned)
                {
                    e.Cancel = true;
                    return;
                }
                else if (chain != null && chain.IsNew)
                {
                    try
                    {
                        // A NewValue that is not a string becomes a null name, and
                        // ValidateDTAPChain then sees that null.
                        chain.Name = (e.NewValue as string);
                        _manager.ValidateDTAPChain(chain.DtapChain, true);
                        _manager.AddDtapChain(chain.DtapChain);
                        chain.IsNew = false;
                        treeViewDtap.Refresh();
                        // IsNew is cleared before the refresh, so the selection handler now shows
                        // the details panel for the freshly added chain.
                        treeViewDtap_SelectedNodeChanged(sender, new RadTreeViewEventArgs(e.Node));
                    }
                    catch (Exception exception)
                    {
                        // Setting _removeLastNode makes treeViewDtap_Edited drop the unsaved
                        // wrapper from _dataSource after the editor closes.
                        _removeLastNode = true;
                        e.Cancel = true;
                        AMMessageBox.ShowErrorMessage(exception.Message);
                    }
                }
                else if (chain != null && !chain.IsNew)
                {
                    try
                    {
                        chain.Name = (e.NewValue as string);
                        _manager.ValidateDTAPChain(chain.DtapChain, false);
                        _manager.EditDtapChain(chain.Id);
                        treeViewDtap_SelectedNodeChanged(sender, new RadTreeViewEventArgs(e.Node));
                    }
                    catch (Exception exception)
                    {
                        e.Cancel = true;
                        chain.Name = e.OldValue as string;
                        AMMessageBox.ShowErrorMessage(exception.Message);
                    }
                }
                // Every chain-level path that gets here broadcasts, including a failed one; only
                // the unassigned case returned earlier.
                Task.Run(() => BroadcastUpdate(Guid.Empty, Guid.Empty)).Wait();
            }
            else if (e.Node.Level == 1)
            {
                var environment = e.Node.Tag as Environment;
                if (environment != null)
                {
                    try
                    {
                        environment.Name = (e.NewValue as string);
                        _manager.ValidateEnvironment(environment, false);
                        _manager.EditEnvironment(environment.Id);
                        // The broadcast names the renamed environment and completes before the
                        // panel is refreshed.
                        Task.Run(() => BroadcastUpdate(environment.Id, Guid.Empty)).Wait();
                        treeViewDtap_SelectedNodeChanged(sender, new RadTreeViewEventArgs(e.Node));
                    }
                    catch (Exception exception)
                    {
                        e.Cancel = true;
                        environment.Name = e.OldValue as string;
                        AMMessageBox.ShowErrorMessage(exception.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the editor closes and removes the node when needed. Removal happens when the
        /// edit was cancelled on a node with no Tag or on a new chain, or when the committed text
        /// is empty or only whitespace. A chain is removed through _dataSource so that the binding
        /// drops it; any other node is removed from the tree directly. The flag is always reset.
        /// </summary>
        private void treeViewDtap_Edited(object sender, TreeNodeEditedEventArgs e)
        {
            if (e.Canceled)
            {
                var chain = e.Node.Tag as UIDtapChain;
                if (e.Node.Tag == null || (chain != null && chain.IsNew))
                {
                    _removeLastNode = true;
                }
            }
            else if (String.IsNullOrEmpty(e.Node.Text) || String.IsNullOrEmpty(e.Node.Text.Trim()))
            {
                _removeLastNode = true;
            }

            if (_removeLastNode)
            {
                treeViewDtap.BeginUpdate();
                var chain = e.Node.Tag as UIDtapChain;
                if (chain != null)
                {
                    _dataSource.Remove(chain);
                }
                else
                {
                    treeViewDtap.Nodes.Remove(e.Node);
                }
                RestoreExpandedStates();
                treeViewDtap.EndUpdate();
            }

            _removeLastNode = false;
        }

        /// <summary>
        /// Runs before a drop is committed. It records the source chain in _draggedChain for
        /// DragEnded and asks the target whether it can take the environment. An exception from
        /// that check cancels the drop with a warning. Only a true result sends the broadcast. Node
        /// states are saved here so that DragEnded can restore them after the tree changes.
        /// </summary>
        private void treeViewDtap_DragEnding(object sender, RadTreeViewDragCancelEventArgs e)
        {
            try
            {
                var sourceEnvironment = e.Node.Tag as Environment;
                if (sourceEnvironment == null)
                {
                    throw new Exception("Source environment cannot be null.");
                }
                _draggedChain = e.Node.Parent.Tag as UIDtapChain;
                if (_draggedChain == null)
                {
                    throw new Exception("Source DTAP chain cannot be null.");
                }
                var targetChain = e.TargetNode.Tag as UIDtapChain;
                if (targetChain == null)
                {
                    throw new Exception("Target DTAP chain cannot be null.");
                }

                try
                {
                    if (targetChain.CanAddEnvironment(sourceEnvironment, true))
                    {
                        Task.Run(() => BroadcastUpdate(sourceEnvironment.Id, targetChain.Id)).Wait();
                    }
                }
                catch (Exception exception)
                {
                    AMMessageBox.ShowWarningMessage(exception.Message);
                    e.Cancel = true;
                }

                if (!e.Cancel)
                {
                    SaveExpandedStates();
                }
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Only a drop as a child node is allowed, and chain nodes themselves cannot be dragged.
        /// Together with AllowDrop set to false on environment and unassigned nodes, this leaves
        /// real chains as the only targets.
        /// </summary>
        private void treeViewDtap_DragOverNode(object sender, RadTreeViewDragCancelEventArgs e)
        {
            if (e.TargetNode == null || e.DropPosition != DropPosition.AsChildNode || e.Node.Tag is UIDtapChain)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs after the tree has carried out the drop. It saves the source chain unless it is the
        /// unassigned group, saves the target chain and broadcasts. On error it shows the message
        /// and reloads everything. The finally block always clears _draggedChain and restores the
        /// saved node states.
        /// </summary>
        private void treeViewDtap_DragEnded(object sender, RadTreeViewDragEventArgs e)
        {
            try
            {
                var sourceEnvironment = e.Node.Tag as Environment;
                if (sourceEnvironment == null)
                {
                    throw new Exception("Source environment cannot be null.");
                }
                var targetChain = e.TargetNode.Tag as UIDtapChain;
                if (targetChain == null)
                {
                    throw new Exception("Target DTAP chain cannot be null.");
                }
                if (!_draggedChain.IsUnassigned)
                {
                    _manager.EditDtapChain(_draggedChain.Id);
                }
                _manager.EditDtapChain(targetChain.Id);
                Task.Run(() => BroadcastUpdate(Guid.Empty, Guid.Empty)).Wait();
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
                RefreshData();
            }
            finally
            {
                _draggedChain = null;
                RestoreExpandedStates();
            }
        }

        /// <summary>
        /// Set in DragEnding and read and cleared in DragEnded; it is null between drags.
        /// </summary>
        private UIDtapChain _draggedChain;

        #endregion

        #region Node states handling

        /// <summary>
        /// Walks the tree depth-first. A node without a bound item is not recorded, but its
        /// children still are. A repeated Id overwrites the earlier entry.
        /// </summary>
        private void SaveExpandedStates(RadTreeNode nodeToSave)
        {
            if (nodeToSave != null && nodeToSave.DataBoundItem != null)
            {
                var item = (IAMObject)nodeToSave.DataBoundItem;
                if (!_nodeStates.ContainsKey(item.Id))
                {
                    _nodeStates.Add(item.Id, new State(nodeToSave.Expanded, nodeToSave.Selected));
                }
                else
                {
                    _nodeStates[item.Id] = new State(nodeToSave.Expanded, nodeToSave.Selected);
                }
            }

            if (nodeToSave != null)
            {
                foreach (var node in nodeToSave.Nodes)
                {
                    SaveExpandedStates(node);
                }
            }
        }

        /// <summary>
        /// Applies the saved Expanded flag to every node whose Id was recorded; nodes added since
        /// the save keep their default state. Selection is restored only when restoreSelection is
        /// true, and when several stored nodes were selected, the last one visited wins.
        /// </summary>
        private void RestoreExpandedStates(RadTreeNode nodeToRestore, bool restoreSelection)
        {
            if (nodeToRestore != null && nodeToRestore.DataBoundItem != null && _nodeStates.ContainsKey(((IAMObject)nodeToRestore.DataBoundItem).Id))
            {
                var item = (IAMObject)nodeToRestore.DataBoundItem;
                nodeToRestore.Expanded = _nodeStates[item.Id].Expanded;
                if (restoreSelection && _nodeStates[item.Id].Selected)
                {
                    treeViewDtap.SelectedNode = nodeToRestore;
                }
            }

            if (nodeToRestore != null)
            {
                foreach (var node in nodeToRestore.Nodes)
                {
                    RestoreExpandedStates(node, restoreSelection);
                }
            }
        }

        private void RestoreExpandedStates(bool restoreSelection = true)
        {
            // The scroll position is set before the nodes expand again, using the value stored by
            // the last SaveExpandedStates.
            treeViewDtap.VScrollBar.Value = _scrollBarValue;
            foreach (var node in treeViewDtap.Nodes)
            {
                RestoreExpandedStates(node, restoreSelection);
            }
        }

        private void SaveExpandedStates()
        {
            // Clearing first drops the Ids of deleted objects, so a later restore cannot touch
            // stale entries.
            _nodeStates.Clear();
            foreach (var node in treeViewDtap.Nodes)
            {
                SaveExpandedStates(node);
            }
            _scrollBarValue = treeViewDtap.VScrollBar.Value;
        }

        /// <summary>
        /// Vertical scroll position captured by SaveExpandedStates and reapplied by
        /// RestoreExpandedStates.
        /// </summary>
        private int _scrollBarValue;

        /// <summary>
        /// Immutable pair of flags stored per node Id.
        /// </summary>
        private struct State
        {
            public bool Expanded { get; private set; }

            public bool Selected { get; private set; }

            public State(bool expanded, bool selected) : this()
            {
                this.Expanded = expanded;
                this.Selected = selected;
            }
        }

        #endregion

        #region Environment edit and add dialog methods

        /// <summary>
        /// Also called from the selection handler. The tooltip is switched off while the fields are
        /// cleared, so the empty-field warnings from the TextChanged handlers do not appear, and
        /// then switched on again.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            toolTipEditAddValidation.Active = false;
            CleanFields();
            toolTipEditAddValidation.Active = true;
            panelEditAdd.Visible = false;
            panelTopButtons.Enabled = true;
        }

        /// <summary>
        /// In Add mode it builds a new environment from the fields with a fresh Guid and the
        /// template's version, validates it with the manager and against the parent chain, and
        /// copies the template's files on a worker thread. It then attaches the environment to the
        /// chain and selects it. In Edit mode it validates a copy and then writes into the bound
        /// environment. Field checks run first through ValidateInput in both modes.
        /// </summary>
        private async void buttonSaveOk_Click(object sender, EventArgs e)
        {
            if (treeViewDtap.SelectedNode == null)
            {
                return;
            }

            if (_createNewToggle)
            {
                try
                {
                    if (!ValidateInput())
                    {
                        return;
                    }

                    UIDtapChain parentDtap = null;
                    RadTreeNode parentNode = null;
                    // A selected chain node is the parent; a selected environment node makes its
                    // own parent chain the parent.
                    if (treeViewDtap.SelectedNode.Level == 0)
                    {
                        parentNode = treeViewDtap.SelectedNode;
                        parentDtap = parentNode.Tag as UIDtapChain;
                    }
                    else if (treeViewDtap.SelectedNode.Level == 1)
                    {
                        parentNode = treeViewDtap.SelectedNode.Parent;
                        parentDtap = parentNode.Tag as UIDtapChain;
                    }
                    //create a new environment from the selected template and put it in the right chain node
                    var templateEnvironment = (Environment)dropDownEnvTemplate.SelectedValue;

                    var environmentNew = new Environment();
                    ReadFields(environmentNew);
                    environmentNew.Id = Guid.NewGuid();

                    // The new environment takes the template's version, while name, prefix,
                    // description and type come from the form.
                    environmentNew.Version = templateEnvironment.Version;
                    _manager.ValidateEnvironment(environmentNew, true);

                    if (ValidateChain(environmentNew, parentDtap))
                    {
                        treeViewDtap.BeginUpdate();
                        EditPanelControlsEnabled(false);
                        await Task.Run(() =>
                        {
                            _manager.CopyEnvironmentFiles(templateEnvironment.Id, environmentNew);
                        });
                        
                        if (parentDtap != null)
                        {
                            // The environment is looked up in the manager's list after the copy
                            // rather than using environmentNew, so the chain receives the
                            // manager's own instance. When it is not found there, nothing is
                            // attached and the panel stays open.
                            var newlyCreatedEnvironment = environments.FirstOrDefault(env => env.Id == environmentNew.Id);
                            if (newlyCreatedEnvironment != null)
                            {
                                parentDtap.Environments.Add(newlyCreatedEnvironment);
                                _manager.EditDtapChain(parentDtap.Id);
                                var newNode = parentNode.Nodes.FirstOrDefault(n => n.Tag != null && ((IAMObject)n.Tag).Id == environmentNew.Id);
                                treeViewDtap.SelectedNode = newNode;
                                panelEditAdd.Visible = false;
                                panelTopButtons.Enabled = true;
                            }
                        }
                        await BroadcastUpdate(Guid.Empty, Guid.Empty);
                    }
                }
                catch (InvalidOperationException ioex)
                {
                    RadMessageBox.Show(ioex.ToString(), @"Invalid operation exception", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                catch (Exception ex)
                {
                    RadMessageBox.Show(ex.Message, "Environment Manager", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
                finally
                {
                    // The finally block re-enables the controls and ends the tree update even when
                    // validation or the copy throws.
                    EditPanelControlsEnabled(true);
                    treeViewDtap.EndUpdate();
                    treeViewDtap.Refresh();
                }
            }
            else //Edit node
            {
                try
                {
                    if (!ValidateInput())
                    {
                        return;
                    }

                    var selectedNode = treeViewDtap.SelectedNode;
                    if (selectedNode == null)
                    {
                        return;
                    }
                    var modifiedEnvironment = selectedNode.Tag as Environment;
                    if (modifiedEnvironment == null)
                    {
                        return;
                    }
                    var parentChain = treeViewDtap.SelectedNode.Parent.Tag as UIDtapChain;

                    // The fields are validated on a copy; only a save writes them into the bound Environment.
                    var environment = new Environment { Id = modifiedEnvironment.Id };
                    ReadFields(environment);
                    _manager.ValidateEnvironment(environment, false);
                    if (ValidateEnvironmentType(environment, parentChain))
                    {
                        ReadFields(modifiedEnvironment);
                        treeViewDtap.BeginUpdate();
                        // Only the Id is passed to EditEnvironment, which is why ReadFields into
                        // the bound object runs first.
                        _manager.EditEnvironment(environment.Id);
                        treeViewDtap.EndUpdate();
                        treeViewDtap.Refresh();
                        // The icon is refreshed because the type, and with it the image, may have
                        // changed.
                        UpdateIcon(treeViewDtap.SelectedNode);
                        treeViewDtap_SelectedNodeChanged(sender, new RadTreeViewEventArgs(treeViewDtap.SelectedNode));
                        CleanFields();
                        panelEditAdd.Visible = false;
                        toolTipEditAddValidation.RemoveAll();
                        await BroadcastUpdate(environment.Id, Guid.Empty);
                    }
                }
                catch (Exception ex)
                {
                    RadMessageBox.Show(ex.Message, "Environment Manager", MessageBoxButtons.OK, RadMessageIcon.Error);
                }
            }
        }

        /// <summary>
        /// Locks the panel and the tree during long file copies and shows "Creating..." on the
        /// button. Passing true always resets the button text to "Save".
        /// </summary>
        private void EditPanelControlsEnabled(bool enabled)
        {
            panelEditAdd.Enabled = enabled;
            treeViewDtap.Enabled = enabled;
            buttonSaveOk.Text = enabled ? @"Save" : @"Creating...";
            buttonSaveOk.Enabled = enabled;
            buttonCancel.Enabled = enabled;
        }

        /// <summary>
        /// Copies name, prefix, description and type into the given object. The type is parsed from
        /// the combo's selected name string. Login and password are not read.
        /// </summary>
        private void ReadFields(Environment modifiedEnvironment)
        {
            modifiedEnvironment.Name = textBoxEnvName.Text;
            modifiedEnvironment.Prefix = textBoxPrefix.Text;
            modifiedEnvironment.Description = textBoxDescription.Text;
            modifiedEnvironment.Type = (EnvironmentType)Enum.Parse(typeof(EnvironmentType), comboBoxType.SelectedValue.ToString());
        }

        /// <summary>
        /// Used in Edit mode. It returns false and shows a tooltip on the type combo when the chain
        /// refuses the type change, and it returns false with a warning box when the check throws.
        /// With no parent chain, any type passes.
        /// </summary>
        private bool ValidateEnvironmentType(Environment environment, UIDtapChain parentChain)
        {
            if (parentChain != null)
            {
                try
                {
                    if (!parentChain.CanChangeType(environment, false))
                    {
                        ShowWarningToolTip(string.Format("DTAP chain \"{0}\" already contains environment of type {1}.", parentChain.Name, environment.Type),
                                        this.comboBoxType, 20);
                        return false;
                    }
                }
                catch(Exception ex)
                {
                    AMMessageBox.ShowWarningMessage(ex.Message);
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// Same pattern as ValidateEnvironmentType but asks CanAddEnvironment, because in Add mode
        /// the environment is not yet part of the chain.
        /// </summary>
        private bool ValidateChain(Environment environment, UIDtapChain parentChain)
        {
            if (parentChain != null)
            {
                try
                {
                    if (!parentChain.CanAddEnvironment(environment, false))
                    {
                        ShowWarningToolTip(string.Format("DTAP chain \"{0}\" already contains environment of type {1}.", parentChain.Name, environment.Type),
                                        this.comboBoxType, 20);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    AMMessageBox.ShowWarningMessage(ex.Message);
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// A null environment leaves the fields unchanged. The type is selected by matching each
        /// item's display text to the enum name. Login and password are always cleared.
        /// </summary>
        private void PopulateFields(Environment environment)
        {
            if (environment == null)
            {
                return;
            }

            this.textBoxEnvName.Text = environment.Name == String.Empty ? "" : environment.Name;
            this.textBoxPrefix.Text = environment.Prefix == String.Empty ? "" : environment.Prefix;
            this.textBoxDescription.Text = environment.Description == String.Empty ? "" : environment.Description;

            var item = comboBoxType.Items.FirstOrDefault(i => i.DisplayValue.ToString() == environment.Type.ToString());
            if (item != null)
            {
                item.Selected = true;
            }

            textBoxLogin.Text = String.Empty;
            textBoxPassword.Text = String.Empty;
        }

        /// <summary>
        /// Clears the text boxes only; the type and template selections keep their current values.
        /// </summary>
        private void CleanFields()
        {
            textBoxEnvName.Text = "";
            textBoxPrefix.Text = "";
            textBoxDescription.Text = "";
            textBoxLogin.Text = "";
            textBoxPassword.Text = "";
        }

        /// <summary>
        /// Returns null when nothing is selected or the selection is a chain, so callers must check
        /// the result.
        /// </summary>
        private Environment GetCurrentEnvironment()
        {
            var selectedTreeNode = treeViewDtap.SelectedNode;
            if (selectedTreeNode == null)
            {
                return null;
            }
            return selectedTreeNode.Tag as Environment;
        }
        #endregion

        #region Adding/editing validations

        /// <summary>
        /// The name is trimmed and compared case-insensitively. In Add mode it must match no
        /// environment. In Edit mode a match is allowed only when it equals the name of the
        /// environment being edited. Example: editing "Dev" and typing "dev" passes, while typing
        /// the name of another environment fails. A failure shows a warning and disables Save;
        /// success hides the tip and enables Save.
        /// </summary>
        private void textBoxEnvName_TextChanged(object sender, EventArgs e)
        {
            string inputName = this.textBoxEnvName.Text.Trim();
            if (String.IsNullOrEmpty(inputName))
            {
                ShowWarningToolTip("Environment name must not be empty", this.textBoxEnvName, 20);
                return;
            }

            if (_createNewToggle)
            {
                if (environments.Any(env => String.Equals(env.Name, inputName, StringComparison.OrdinalIgnoreCase)))
                {
                    ShowWarningToolTip("Environment with the same name already exists", this.textBoxEnvName, 20);
                    return;
                }
            }
            else if (environments.Any(env => String.Equals(env.Name, inputName, StringComparison.OrdinalIgnoreCase) && !String.Equals(GetCurrentEnvironment().Name, inputName, StringComparison.OrdinalIgnoreCase)))
            {
                ShowWarningToolTip("Environment with the same name already exists", this.textBoxEnvName, 20);
                return;
            }
            this.toolTipEditAddValidation.Hide(this.textBoxEnvName);
            this.buttonSaveOk.Enabled = true;
        }

        /// <summary>
        /// The trimmed prefix must not be empty and must contain only characters from the regex
        /// class; "dev01" passes and "dev 01" fails on the space. Uniqueness is checked
        /// case-insensitively, with the current environment's own prefix allowed in Edit mode. The
        /// warning lists every existing prefix on its own line, so prefixes "DEV" and "TST" produce
        /// "\nDEV\nTST".
        /// </summary>
        private void textBoxPrefix_TextChanged(object sender, EventArgs e)
        {
            string inputName = this.textBoxPrefix.Text.Trim();
            if (String.IsNullOrEmpty(inputName))
            {
                ShowWarningToolTip("Environment prefix must not be empty", this.textBoxPrefix, 20);
                return;
            }

            if (Regex.IsMatch(inputName, @"[^a-zA-Z0-9-_]"))
            {
                ShowWarningToolTip("Prefix contains illegal characters", this.textBoxPrefix, 20);
                return;
            }

            if (_createNewToggle)
            {
                if (environments.Any(env => String.Equals(env.Prefix, inputName, StringComparison.OrdinalIgnoreCase)))
                {
                    var prefixes =
                        environments.Select(env => env.Prefix).ToList().Aggregate("", (current, i) => current + ("\n" + i));

                    ShowWarningToolTip(
                        "The prefix needs to be unique for each environment\nThe following prefixes are already used: " + prefixes,
                        textBoxPrefix, 20);
                    return;
                }
            }
            else if (environments.Any(env => String.Equals(env.Prefix, inputName, StringComparison.OrdinalIgnoreCase) && !String.Equals(GetCurrentEnvironment().Prefix, inputName, StringComparison.OrdinalIgnoreCase)))
            {
                var prefixes = environments.Select(env => env.Prefix).ToList().Aggregate("", (current, i) => current + ("\n" + i));

                ShowWarningToolTip(
                    "The prefix needs to be unique for each environment\nThe following prefixes are already used: " + prefixes,
                    textBoxPrefix, 20);
                return;
            }
            toolTipEditAddValidation.Hide(this.textBoxPrefix);
            buttonSaveOk.Enabled = true;
        }

        /// <summary>
        /// An empty login, or one that Credentials.ValidateUserName rejects, shows a warning and
        /// disables Save. The hint text spells out the expected DomainName\Username pattern.
        /// </summary>
        private void textBoxLogin_TextChanged(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(this.textBoxLogin.Text))
            {
                ShowWarningToolTip("Username name must not be empty", this.textBoxLogin, 20);
                return;
            }

            if (!Credentials.ValidateUserName(this.textBoxLogin.Text))
            {
                ShowWarningToolTip("Please use the following pattern for the username: DomainName\\Username", this.textBoxLogin, 20);
                return;
            }
            toolTipEditAddValidation.Hide(this.textBoxLogin);
            this.buttonSaveOk.Enabled = true;
        }

        /// <summary>
        /// Changing the type clears any block on Save; the type conflict itself is checked only
        /// when saving.
        /// </summary>
        private void comboBoxType_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            this.buttonSaveOk.Enabled = true;
        }

        /// <summary>
        /// Showing a warning also disables Save. This is how every field check blocks saving, and
        /// ValidateInput reads that state back. The tip is shown at (0, yCoordinates) relative to
        /// the control for 7000 ms.
        /// </summary>
        private void ShowWarningToolTip(string message, Control control, int yCoordinates = 20)
        {
            buttonSaveOk.Enabled = false;
            toolTipEditAddValidation.ToolTipIcon = ToolTipIcon.Warning;
            toolTipEditAddValidation.ToolTipTitle = "Warning:";
            toolTipEditAddValidation.Show(message, control, 0, yCoordinates, 7000);
        }

        /// <summary>
        /// Unlike the warning tip, it leaves the Save button alone, so it is used for compare-mode
        /// hints.
        /// </summary>
        private void ShowInfoToolTip(string message, Control control, int yCoordinates = 20)
        {
            toolTipEditAddValidation.ToolTipIcon = ToolTipIcon.Info;
            toolTipEditAddValidation.ToolTipTitle = "Info:";
            toolTipEditAddValidation.Show(message, control, 0, yCoordinates, 7000);
        }

        /// <summary>
        /// Re-runs the name check and then the prefix check, and uses buttonSaveOk.Enabled as the
        /// result of each, so the prefix is checked only when the name passed. The login check is
        /// not part of it.
        /// </summary>
        private bool ValidateInput()
        {
            textBoxEnvName_TextChanged(new object(), new EventArgs());
            if (!buttonSaveOk.Enabled)
            {
                return false;
            }
            textBoxPrefix_TextChanged(new object(), new EventArgs());
            if (!buttonSaveOk.Enabled)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Components

        /// <summary>
        /// Container for designer components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadPanel radPanelContent;
        private RadButton buttonCreateEnvironment;
        private RadButton buttonCreateDtapChain;
        private RadPanel panelTopButtons;
        private RadSplitContainer radSplitContainer1;
        private SplitPanel splitPanel1;
        private RadTreeView treeViewDtap;
        private SplitPanel splitPanel2;
        private RadButton buttonEdit;
        private RadButton buttonCreateShortcuts;
        private RadButton buttonRemove;
        private RadPanel panelContents;
        private NameValueLabel nameValueLabelVersion;
        private NameValueLabel nameValueLabel1;
        private NameValueLabel nameValueLabelId;
        private RadLabel labelItemName;
        private RadLabel labelStart;
        private RadButton buttonStartGui;
        private RadButton buttonStartAdminApi;
        private RadButton buttonMove;
        private RadButton buttonCopy;
        private NameValueLabel namePrefixLabel;
        private NameValueLabel nameDescriptionLabel;
        private RadPanel panelEditAdd;
        private RadTextBox textBoxPrefix;
        private RadTextBox textBoxPassword;
        private RadTextBox textBoxLogin;
        private RadDropDownList comboBoxType;
        private RadTextBox textBoxDescription;
        private RadTextBox textBoxEnvName;
        private RadLabel labelPrefix;
        private RadLabel labelServAcc;
        private RadLabel labelType;
        private RadLabel labelDescription;
        private RadLabel labelName;
        private RadButton buttonCancel;
        private RadButton buttonSaveOk;
        private System.Windows.Forms.ToolTip toolTipEditAddValidation;
        private RadDropDownList dropDownEnvTemplate;
        private RadLabel labelEnvTemplate;
        private RadButton buttonCompare;
        private TopMenuButton topMenuButtonOptions;
        private TopMenuButton topMenuButtonHelp;
        private System.Windows.Forms.PictureBox pictureBox1;
        private RadPanel radPanel1;

        /// <summary>
        /// Releases the designer components when disposing, then lets the Telerik base form release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
