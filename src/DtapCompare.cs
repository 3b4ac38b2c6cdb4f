/*
 * Shows the menu trees of two environments side by side and marks where they differ, and lets the
 * user push a selected item from one environment to the other through a wizard. Each tree is built
 * from its environment's root menu, with the dashboard, media and UTL root menus left out, and
 * then FindDiff runs once in each direction. Those passes color the nodes and insert gray
 * placeholders so that matching rows line up across the two trees. Node ForeColor is the only
 * record of the comparison: the filter drop-down, the selection handlers and later FindDiff passes
 * all read it back. Changing either environment, or finishing a move wizard with OK, clears both
 * trees and rebuilds them and their colors.
 */
using AutomationMachine.Data;
using AutomationMachine.UI.Controls;
using AutomationMachine.UI.Controls.AMWizards;
using AutomationMachine.UI.Controls.NavigationMenu;
using AutomationMachine.UI.Data;
using EnvironmentManager.Dtap_compare;
using EnvironmentManager.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using Environment = AutomationMachine.Data.Environment;

namespace EnvironmentManager
{
    public class DtapCompare : AMDialog
    {
        /// <summary>
        /// The environment shown in the right-hand tree. It is replaced when the destination
        /// drop-down changes and is the target of a left-to-right move.
        /// </summary>
        private Environment _destinationEnvironment;
        /// <summary>
        /// Every environment the user can pick. Each drop-down is bound to its own copy of this
        /// list.
        /// </summary>
        private readonly List<Environment> _environments;
        /// <summary>
        /// Gray marks a placeholder node inserted into a tree for an item that exists only in the
        /// other tree. Such nodes are skipped by FindDiff and cannot be moved.
        /// </summary>
        private readonly Color _missingNodeColor = Color.Gainsboro;
        /// <summary>
        /// Blue marks a real node whose item has no match in the other tree.
        /// </summary>
        private readonly Color _nonMissingNodeColor = Color.DodgerBlue;
        /// <summary>
        /// Red marks a node whose matching item has a different version, or a parent that holds a
        /// colored descendant.
        /// </summary>
        private readonly Color _differentNodeColor = Color.Red;
        /// <summary>
        /// The environment shown in the left-hand tree, and the target of a right-to-left move.
        /// </summary>
        private Environment _sourceEnvironment;

        public DtapCompare(Environment sourceEnvironment, Environment destinationEnvironment,
            List<Environment> environments)
        {
            InitializeComponent();
            _sourceEnvironment = sourceEnvironment;
            _destinationEnvironment = destinationEnvironment;
            _environments = environments;

            // Starts with the first filter entry, "All", so no nodes are hidden on open.
            dropDownFilter.SelectedItem = dropDownFilter.Items[0];
            SetStylesToTree(TreeViewSource);
            SetStylesToTree(TreeViewDest);

            ButtonCancelText = "Close";
            // The base dialog's cancel button is reused as the only way out. The OK button is
            // hidden because moves are committed by the wizard, not by this dialog.
            ButtonCancelClick += buttonClose_Click;
            ButtonOkVisible = false;

            // Both trees are filled and compared before the scroll handlers are attached, so
            // building the trees cannot push scroll positions across.
            LoadData();
            TreeViewSource.VScrollBar.ValueChanged += TreeViewSource_Scroll;
            TreeViewDest.VScrollBar.ValueChanged += TreeViewDest_Scroll;
            SetUpLegendDisplay();
        }

        private void SetUpLegendDisplay()
        {
            List<LegendControl.DataItem> items = new List<LegendControl.DataItem>
            {
                new LegendControl.DataItem("Item exists in both environments, but is not the same", Resources.red_Square),
                new LegendControl.DataItem("Item exists in this environment only", Resources.blue_square),
                new LegendControl.DataItem("Item does not exist in this environment", Resources.gray_square),
            };

            legendControl1.SetUpLegendDisplay(items);
        }

        /// <summary>
        /// Binds both drop-downs, preselects the current environments, loads both trees, and colors
        /// them by running FindDiff source-to-destination and then destination-to-source. The
        /// second pass finds items that exist only in the destination and places their gray
        /// placeholders in the source tree.
        /// </summary>
        private void LoadData()
        {
            DropDownListDestEnvironment.BeginUpdate();
            // A new list is created for each drop-down, so the two controls do not share one list
            // instance.
            DropDownListDestEnvironment.DataSource = new List<Environment>(_environments);
            DropDownListDestEnvironment.VisualListItemFormatting += DropDownListEnvironmentOnVisualListItemFormatting;
            // The preselected entry is found by reference equality against the environment passed
            // to the constructor. If no entry is that same object, SelectedItem is set to null.
            DropDownListDestEnvironment.SelectedItem =
                DropDownListDestEnvironment.Items.FirstOrDefault(itm => itm.Value == _destinationEnvironment);
            DropDownListDestEnvironment.EndUpdate();

            dropDownListSourceEnvironment.BeginUpdate();
            dropDownListSourceEnvironment.DataSource = new List<Environment>(_environments);
            dropDownListSourceEnvironment.VisualListItemFormatting +=
                DropDownListEnvironmentOnVisualListItemFormatting;
            dropDownListSourceEnvironment.SelectedItem =
                dropDownListSourceEnvironment.Items.FirstOrDefault(itm => itm.Value == _sourceEnvironment);
            dropDownListSourceEnvironment.EndUpdate();

            // Updates stay suspended on both trees across loading and both diff passes, because
            // each pass edits the other tree.
            TreeViewSource.BeginUpdate();
            TreeViewDest.BeginUpdate();
            LoadEnvironment(_sourceEnvironment);
            LoadEnvironment(_destinationEnvironment, false);

            FindDiff(TreeViewSource.Nodes, TreeViewDest);
            FindDiff(TreeViewDest.Nodes, TreeViewSource);

            TreeViewSource.EndUpdate();
            TreeViewDest.EndUpdate();
        }

        private void DropDownListEnvironmentOnVisualListItemFormatting(object sender,
            VisualItemFormattingEventArgs args)
        {
            // Picks the icon from the environment's DTAP type. A type outside the four cases
            // leaves the item's image as it was.
            var environment = (Environment)args.VisualItem.Data.DataBoundItem;
            switch (environment.Type)
            {
                case EnvironmentType.Development:
                    args.VisualItem.Image = Resources.development;
                    break;
                case EnvironmentType.Testing:
                    args.VisualItem.Image = Resources.testing;
                    break;
                case EnvironmentType.Acceptance:
                    args.VisualItem.Image = Resources.acceptance;
                    break;
                case EnvironmentType.Production:
                    args.VisualItem.Image = Resources.production;
                    break;
            }
        }

        private void LoadEnvironment(Environment environment, bool isSourceEnvironment = true)
        {
            if (isSourceEnvironment)
            {
                LoadEnvironmentToTree(environment.Id, TreeViewSource);
            }
            else
            {
                LoadEnvironmentToTree(environment.Id, TreeViewDest);
            }
        }

        /// <summary>
        /// Rebuilds one tree from an environment's root menu. Images are stripped except on the
        /// Collections, Layers and Packages nodes, and only the top-level nodes are expanded.
        /// </summary>
        private void LoadEnvironmentToTree(Guid guid, RadTreeView treeView)
        {
            treeView.Nodes.Clear();
            using (var mnuReader = new AMMenuReader())
            {
                // The shared controller's environment id is set before the menu is created and
                // stays set afterwards. As a result, the tree loaded last decides the value: the
                // destination after LoadData, and the source after ReloadEnvironments.
                UIDataController.Controller.EnvironmentId = guid;
                var result = mnuReader.CreateRootMenu();
                // Root entries with these three identification keys are left out, so they appear
                // in neither tree and are never compared.
                var rootMenus = result.Items.Where(
                    itm =>
                        itm.IdentificationKey != "DashboardRootMenu" &&
                        itm.IdentificationKey != "MediaRootMenu" &&
                        itm.IdentificationKey != "UTLRootMenu");

                EnvironmentTreeDrafter.AddNodes(rootMenus.ToList(), treeView);
            }

            RemoveImagesFromTree(treeView.Nodes);
            var nodeList = treeView.Nodes.ToList();
            nodeList.ForEach(n => n.Expand());
        }

        /// <summary>
        /// Runs after an environment change or a completed move. It clears both trees, reloads them
        /// (destination first), blanks the version labels, resets expansion, and recomputes the
        /// colors with the same two FindDiff passes that LoadData uses.
        /// </summary>
        private void ReloadEnvironments()
        {
            TreeViewSource.BeginUpdate();
            TreeViewDest.BeginUpdate();
            TreeViewSource.Nodes.Clear();
            TreeViewDest.Nodes.Clear();

            LoadEnvironment(_destinationEnvironment, false);
            labelDestItem.Text = "";
            LoadEnvironment(_sourceEnvironment);
            labelSourceItem.Text = "";
            SyncTreeViews();

            FindDiff(TreeViewSource.Nodes, TreeViewDest);
            FindDiff(TreeViewDest.Nodes, TreeViewSource);

            TreeViewSource.EndUpdate();
            TreeViewDest.EndUpdate();
        }

        /// <summary>
        /// Collapses everything and reopens only the root nodes of both trees, so the subsequent
        /// FindDiff passes start from the same expansion state. ColorParents then reopens the
        /// branches that contain differences.
        /// </summary>
        private void SyncTreeViews()
        {
            TreeViewSource.CollapseAll();
            var sourceNodes = TreeViewSource.Nodes.ToList();
            sourceNodes.ForEach(n => n.Expand());

            TreeViewDest.CollapseAll();
            var destNodes = TreeViewDest.Nodes.ToList();
            destNodes.ForEach(n => n.Expand());
        }

        private static void SetStylesToTree(RadTreeView treeView)
        {
            treeView.SpacingBetweenNodes = -1;
            treeView.ShowLines = true;
            treeView.ShowRootLines = false;
            treeView.LineColor = Color.LightSlateGray;
            treeView.LineStyle = TreeLineStyle.Dot;
            treeView.Font = new Font("Segoe UI", 10);
        }

        /// <summary>
        /// Walks the whole subtree. Children are visited even under the three named nodes that keep
        /// their images.
        /// </summary>
        private void RemoveImagesFromTree(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.Name != "Collections" && node.Name != "Layers" && node.Name != "Packages")
                {
                    node.Image = null;
                }

                if (node.Nodes.Any())
                {
                    RemoveImagesFromTree(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Walks up from node, expanding each ancestor and coloring it red, and stops at the first
        /// node that already has any of the three diff colors. For a chain Root &gt; A &gt; B that
        /// is still uncolored, calling this on B turns B, A and Root red. If A is already red, only
        /// B changes.
        /// </summary>
        private void ColorParents(RadTreeNode node)
        {
            // A root item's Parent is null, so calls made from the root level end here without
            // doing anything.
            if (node == null) return;
            node.Expand();

            if (node.ForeColor == _missingNodeColor || node.ForeColor == _nonMissingNodeColor ||
                node.ForeColor == _differentNodeColor)
                return;

            node.ForeColor = _differentNodeColor;

            if (node.Parent != null)
                ColorParents(node.Parent);
        }

        /// <summary>
        /// Compares every node under sourceNodes, recursively, against the whole other tree. Nodes
        /// match when their AMMenuItem tags agree on IdentificationKey, ContentType and Title, and
        /// the first match found is used. Matched pairs are marked red in the other tree when their
        /// version objects share an Id but differ in Version. Unmatched nodes are turned blue and
        /// get a gray placeholder in the other tree.
        /// </summary>
        private void FindDiff(IEnumerable<RadTreeNode> sourceNodes, RadTreeView treeViewDest)
        {
            foreach (var item in sourceNodes)
            {
                // Gray placeholders and blue nodes were created or marked by the earlier pass in
                // the other direction. Skipping them stops the second pass from treating a
                // placeholder as a new item and inserting another placeholder back into the first
                // tree.
                if (item.ForeColor == _missingNodeColor || item.ForeColor == _nonMissingNodeColor) continue;

                var destinationNode =
                    treeViewDest.FindNodes(n => n.Tag != null && item.Tag != null &&
                                                ((AMMenuItem) n.Tag).IdentificationKey ==
                                                ((AMMenuItem) item.Tag).IdentificationKey &&
                                                ((AMMenuItem) n.Tag).ContentType ==
                                                ((AMMenuItem) item.Tag).ContentType &&
                                                ((AMMenuItem) n.Tag).Title ==
                                                ((AMMenuItem) item.Tag).Title).FirstOrDefault();

                if (destinationNode != null)
                {
                    var sourceMenuItem = item.Tag as AMMenuItem;
                    var destinationMenuItem = destinationNode.Tag as AMMenuItem;

                    if (sourceMenuItem != null && destinationMenuItem != null)
                    {
                        var sourceVersionObject = sourceMenuItem.Tag as IAMVersionObject;
                        var destinationVersionObject = destinationMenuItem.Tag as IAMVersionObject;

                        // Only the node in the other tree is colored here. The node on this side
                        // turns red when the reverse pass runs. For example, with source version 1
                        // and destination version 2 under the same Id, the first pass marks the
                        // destination node red and the second pass marks the source node red.
                        if (destinationVersionObject != null && sourceVersionObject != null &&
                            sourceVersionObject.Id == destinationVersionObject.Id &&
                            sourceVersionObject.Version != destinationVersionObject.Version)
                        {
                            destinationNode.ForeColor = _differentNodeColor;
                            ColorParents(destinationNode.Parent);
                        }
                    }
                }
                else
                {
                    // The item is absent from the other tree. A gray placeholder is added under
                    // the matching parent so the rows of both trees stay aligned. If the parent
                    // has no match either, nothing is inserted here; the parent itself was already
                    // handled as missing higher up. A root item has no parent, so nothing is
                    // inserted for it either.
                    var nodeParent = item.Parent;
                    // Looks in the other tree for the counterpart of item's parent, using the same
                    // three-field match that is used for items.
                    var node = treeViewDest.FindNodes(
                        n => n.Tag != null && nodeParent != null && nodeParent.Tag != null &&
                             ((AMMenuItem) n.Tag).IdentificationKey ==
                             ((AMMenuItem) nodeParent.Tag).IdentificationKey &&
                             ((AMMenuItem) n.Tag).ContentType == ((AMMenuItem) nodeParent.Tag).ContentType &&
                             ((AMMenuItem) n.Tag).Title == ((AMMenuItem) nodeParent.Tag).Title).FirstOrDefault();

                    if (node != null)
                    {
                        var missingTreeNode = new RadTreeNode(item.Text)
                        {
                            ForeColor = _missingNodeColor,
                            Tag = item.Tag
                        };

                        // The placeholder takes item's own index, so it lines up with item's row.
                        // For example, an item at index 2 under a parent whose counterpart has 3
                        // children is inserted at index 2. If the counterpart has no children, or
                        // fewer than the index, the placeholder is appended at the end.
                        if (node.Nodes.Any() && node.Nodes.Count >= item.Index)
                        {
                            node.Nodes.Insert(item.Index, missingTreeNode);
                        }
                        else
                        {
                            node.Nodes.Add(missingTreeNode);
                        }

                        // Colors the counterpart parent in the other tree and its ancestors red,
                        // then marks item blue and colors item's own ancestors red, so the
                        // difference is visible from the root in both trees.
                        ColorParents(node);
                        item.ForeColor = _nonMissingNodeColor;
                        ColorParents(item.Parent);
                    }
                }

                // Recursion runs whether or not item matched, so the children of an unmatched node
                // are also compared against the whole other tree.
                if (item.Nodes.Any())
                {
                    FindDiff(item.Nodes, treeViewDest);
                }
            }
        }

        /// <summary>
        /// Shows the selected source item's version and enables the right arrow only for nodes
        /// whose menu item carries an IAMVersionObject. A node whose Tag is not an AMMenuItem
        /// leaves the label and button as they were.
        /// </summary>
        private void TreeViewSource_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            if (e.Node == null) return;
            // A gray placeholder stands for an item that does not exist in this environment, so
            // there is nothing to move from it.
            if (e.Node.ForeColor == _missingNodeColor)
            {
                labelSourceItem.Text = "Item is missing ";
                buttonMoveToDest.Enabled = false;
                return;
            }

            var menuItem = e.Node.Tag as AMMenuItem;
            if (menuItem != null)
            {
                var versionObject = menuItem.Tag as IAMVersionObject;
                if (versionObject != null)
                {
                    labelSourceItem.Text = "Item version: " + versionObject.Version;
                    buttonMoveToDest.Enabled = true;
                    return;
                }

                labelSourceItem.Text = "Item version: -";
                buttonMoveToDest.Enabled = false;
            }
        }

        /// <summary>
        /// Mirror of the source handler for the right-hand tree. It drives the label and the
        /// left-arrow button.
        /// </summary>
        private void TreeViewDest_SelectedNodeChanged(object sender, RadTreeViewEventArgs e)
        {
            if (e.Node == null) return;
            if (e.Node.ForeColor == _missingNodeColor)
            {
                labelDestItem.Text = "Item is missing ";
                buttonMoveToSource.Enabled = false;
                return;
            }

            var menuItem = e.Node.Tag as AMMenuItem;
            if (menuItem != null)
            {
                var versionObject = menuItem.Tag as IAMVersionObject;
                if (versionObject != null)
                {
                    labelDestItem.Text = "Item version: " + versionObject.Version;
                    buttonMoveToSource.Enabled = true;
                    return;
                }

                labelDestItem.Text = "Item version: -";
                buttonMoveToSource.Enabled = false;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // The dialog reports OK whether it is closed with the Close button or in any other
            // way, because the FormClosed handler sets the same result.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Opens the move wizard for the selected source item with the destination environment as
        /// target. The shared controller's environment id is first pointed at the source
        /// environment. Both trees are rebuilt only if the wizard ends with OK.
        /// </summary>
        private void buttonMoveToDest_Click(object sender, EventArgs e)
        {
            if (TreeViewSource.SelectedNode == null) return;
            var menuItem = TreeViewSource.SelectedNode.Tag as AMMenuItem;
            if (menuItem != null)
            {
                // The item is taken as IAMObject here, while the selection handler enables the
                // button based on IAMVersionObject. If this cast gives null, the click does
                // nothing.
                var versionObject = menuItem.Tag as AutomationMachine.Data.Types.IAMObject;
                if (versionObject != null)
                {
                    UIDataController.Controller.EnvironmentId = _sourceEnvironment.Id;
                    var wizard = AMControlsFactory.CreateWizardController(versionObject, _destinationEnvironment);
                    wizard.ShowWizard();
                    if (wizard.DialogResult == DialogResult.OK)
                    {
                        ReloadEnvironments();
                    }
                }
            }
        }

        /// <summary>
        /// Handles the button with the left arrow. It mirrors buttonMoveToDest_Click with the
        /// environments swapped, so the selected destination item is moved into the source
        /// environment.
        /// </summary>
        private void buttonMoveLeft_Click(object sender, EventArgs e)
        {
            if (TreeViewDest.SelectedNode == null) return;
            var menuItem = TreeViewDest.SelectedNode.Tag as AMMenuItem;
            if (menuItem != null)
            {
                var versionObject = menuItem.Tag as AutomationMachine.Data.Types.IAMObject;
                if (versionObject != null)
                {
                    UIDataController.Controller.EnvironmentId = _destinationEnvironment.Id;
                    var wizard = AMControlsFactory.CreateWizardController(versionObject, _sourceEnvironment);
                    wizard.ShowWizard();
                    if (wizard.DialogResult == DialogResult.OK)
                    {
                        ReloadEnvironments();
                    }
                }
            }
        }

        private void DtapCompare_FormClosed(object sender, FormClosedEventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void DropDownListDestEnvironment_SelectedIndexChanged(object sender,
            PositionChangedEventArgs e)
        {
            // Replaces the destination and rebuilds both trees. The current filter selection is
            // not reapplied to the new nodes.
            _destinationEnvironment = (Environment) DropDownListDestEnvironment.SelectedItem.Value;


            ReloadEnvironments();
        }


        private void dropDownListSourceEnvironment_SelectedIndexChanged(object sender,
            PositionChangedEventArgs e)
        {
            _sourceEnvironment = (Environment) dropDownListSourceEnvironment.SelectedItem.Value;
            ReloadEnvironments();
        }

        private void TreeViewSource_NodeExpandedChanged(object sender, RadTreeViewEventArgs e)
        {
            if (e.Node != null) TreeViewNodeExpanded(e.Node, TreeViewDest);
        }


        private void TreeViewDest_NodeExpandedChanged(object sender, RadTreeViewEventArgs e)
        {
            if (e.Node != null) TreeViewNodeExpanded(e.Node, TreeViewSource);
        }

        /// <summary>
        /// Expands or collapses the first node in the other tree that matches searchNode on
        /// IdentificationKey, ContentType and Title, so the two trees keep the same rows open.
        /// Counterparts without children are left alone.
        /// </summary>
        private void TreeViewNodeExpanded(RadTreeNode searchNode, RadTreeView treeViewDest)
        {
            var destinationNode =
                treeViewDest.FindNodes(n => n.Tag != null && searchNode.Tag != null &&
                                            ((AMMenuItem) n.Tag).IdentificationKey ==
                                            ((AMMenuItem) searchNode.Tag).IdentificationKey &&
                                            ((AMMenuItem) n.Tag).ContentType ==
                                            ((AMMenuItem) searchNode.Tag).ContentType &&
                                            ((AMMenuItem) n.Tag).Title ==
                                            ((AMMenuItem) searchNode.Tag).Title).FirstOrDefault();

            if (destinationNode != null && destinationNode.Nodes.Any())
            {
                if (searchNode.Expanded)
                {
                    destinationNode.Expand();
                }
                else
                {
                    destinationNode.Collapse();
                }
            }
        }

        /// <summary>
        /// Indexes follow the designer's item order: 0 "All", 1 "Differences", 2 "Equal". Each case
        /// first clears the selections and unhides every node, so one filter never stacks on the
        /// previous one.
        /// </summary>
        private void dropDownFilter_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
        {
            switch (dropDownFilter.SelectedIndex)
            {
                case 0:
                    TreeViewSource.ClearSelection();
                    TreeViewDest.ClearSelection();
                    ShowAllNodes(TreeViewSource.Nodes);
                    ShowAllNodes(TreeViewDest.Nodes);
                    break;
                case 1:
                    TreeViewSource.ClearSelection();
                    TreeViewDest.ClearSelection();
                    ShowAllNodes(TreeViewSource.Nodes);
                    ShowAllNodes(TreeViewDest.Nodes);
                    HideEqualNodes(TreeViewSource.Nodes);
                    HideEqualNodes(TreeViewDest.Nodes);
                    break;
                case 2:
                    TreeViewSource.ClearSelection();
                    TreeViewDest.ClearSelection();
                    ShowAllNodes(TreeViewSource.Nodes);
                    ShowAllNodes(TreeViewDest.Nodes);
                    HideDifferentNodes(TreeViewSource.Nodes);
                    HideDifferentNodes(TreeViewDest.Nodes);
                    break;
            }
        }

        /// <summary>
        /// Hides every node that has none of the three diff colors and keeps colored nodes visible.
        /// Because red spreads to ancestors, the parents of a difference stay shown.
        /// </summary>
        private void HideEqualNodes(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.ForeColor != _missingNodeColor && node.ForeColor != _nonMissingNodeColor &&
                    node.ForeColor != _differentNodeColor)
                    node.Visible = false;

                if (node.Nodes.Any())
                {
                    HideEqualNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// The inverse of HideEqualNodes: it hides gray, blue and red nodes. A red parent is hidden
        /// even when some of its children are uncolored.
        /// </summary>
        private void HideDifferentNodes(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.ForeColor == _missingNodeColor || node.ForeColor == _nonMissingNodeColor ||
                    node.ForeColor == _differentNodeColor)
                    node.Visible = false;

                if (node.Nodes.Any())
                {
                    HideDifferentNodes(node.Nodes);
                }
            }
        }

        private void ShowAllNodes(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                node.Visible = true;

                if (node.Nodes.Any())
                {
                    ShowAllNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Copies the source scroll position to the destination only while sync is checked and both
        /// vertical scrollbars are showing. Row alignment relies on the placeholders that FindDiff
        /// inserted.
        /// </summary>
        private void TreeViewSource_Scroll(object sender, EventArgs e)
        {
            if (checkBoxSyncScroll.Checked && TreeViewSource.VScrollBar.IsElementVisible &&
                TreeViewDest.VScrollBar.IsElementVisible)
                TreeViewDest.VScrollBar.Value = TreeViewSource.VScrollBar.Value;
        }

        /// <summary>
        /// Same as the source handler, with the copy going from destination to source.
        /// </summary>
        private void TreeViewDest_Scroll(object sender, EventArgs e)
        {
            if (checkBoxSyncScroll.Checked && TreeViewSource.VScrollBar.IsElementVisible &&
                TreeViewDest.VScrollBar.IsElementVisible)
                TreeViewSource.VScrollBar.Value = TreeViewDest.VScrollBar.Value;
        }

        #region Designer

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
            this.labelMessage = new Telerik.WinControls.UI.RadLabel();
            this.panelDest = new System.Windows.Forms.Panel();
            this.labelDestItem = new Telerik.WinControls.UI.RadLabel();
            this.labelDestEnv = new Telerik.WinControls.UI.RadLabel();
            this.TreeViewDest = new Telerik.WinControls.UI.RadTreeView();
            this.panelSource = new System.Windows.Forms.Panel();
            this.dropDownListSourceEnvironment = new Telerik.WinControls.UI.RadDropDownList();
            this.labelSourceItem = new Telerik.WinControls.UI.RadLabel();
            this.labelSourceEnv = new Telerik.WinControls.UI.RadLabel();
            this.TreeViewSource = new Telerik.WinControls.UI.RadTreeView();
            this.buttonMoveToDest = new Telerik.WinControls.UI.RadButton();
            this.buttonMoveToSource = new Telerik.WinControls.UI.RadButton();
            this.dropDownFilter = new Telerik.WinControls.UI.RadDropDownList();
            this.labelFilter = new Telerik.WinControls.UI.RadLabel();
            this.checkBoxSyncScroll = new Telerik.WinControls.UI.RadCheckBox();
            this.DropDownListDestEnvironment = new Telerik.WinControls.UI.RadDropDownList();
            this.legendControl1 = new EnvironmentManager.Dtap_compare.LegendControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).BeginInit();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelMessage)).BeginInit();
            this.panelDest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelDestItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDestEnv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeViewDest)).BeginInit();
            this.panelSource.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListSourceEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSourceItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSourceEnv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeViewSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveToDest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveToSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFilter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSyncScroll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DropDownListDestEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.legendControl1);
            this.panelContent.Controls.Add(this.DropDownListDestEnvironment);
            this.panelContent.Controls.Add(this.checkBoxSyncScroll);
            this.panelContent.Controls.Add(this.panelDest);
            this.panelContent.Controls.Add(this.panelSource);
            this.panelContent.Controls.Add(this.buttonMoveToDest);
            this.panelContent.Controls.Add(this.buttonMoveToSource);
            this.panelContent.Controls.Add(this.dropDownFilter);
            this.panelContent.Controls.Add(this.labelFilter);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.None;
            this.panelContent.Size = new System.Drawing.Size(634, 417);
            // 
            // labelMessage
            // 
            this.labelMessage.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.labelMessage.Location = new System.Drawing.Point(3, 427);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(323, 18);
            this.labelMessage.TabIndex = 1;
            this.labelMessage.Text = "Select items from left and click button with right arrow to move";
            // 
            // panelDest
            // 
            this.panelDest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDest.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(71)))), ((int)(((byte)(138)))));
            this.panelDest.Controls.Add(this.labelDestItem);
            this.panelDest.Controls.Add(this.labelDestEnv);
            this.panelDest.Controls.Add(this.TreeViewDest);
            this.panelDest.Location = new System.Drawing.Point(346, 36);
            this.panelDest.Name = "panelDest";
            this.panelDest.Padding = new System.Windows.Forms.Padding(0, 30, 0, 20);
            this.panelDest.Size = new System.Drawing.Size(288, 381);
            this.panelDest.TabIndex = 17;
            // 
            // labelDestItem
            // 
            this.labelDestItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDestItem.BackColor = System.Drawing.Color.Transparent;
            this.labelDestItem.ForeColor = System.Drawing.Color.White;
            this.labelDestItem.Location = new System.Drawing.Point(3, 361);
            this.labelDestItem.Name = "labelDestItem";
            this.labelDestItem.Size = new System.Drawing.Size(2, 2);
            this.labelDestItem.TabIndex = 3;
            // 
            // labelDestEnv
            // 
            this.labelDestEnv.BackColor = System.Drawing.Color.Transparent;
            this.labelDestEnv.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelDestEnv.ForeColor = System.Drawing.Color.White;
            this.labelDestEnv.Location = new System.Drawing.Point(3, 5);
            this.labelDestEnv.Name = "labelDestEnv";
            this.labelDestEnv.Size = new System.Drawing.Size(153, 21);
            this.labelDestEnv.TabIndex = 2;
            this.labelDestEnv.Text = "Destination Environment";
            // 
            // TreeViewDest
            // 
            this.TreeViewDest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewDest.Location = new System.Drawing.Point(0, 30);
            this.TreeViewDest.Name = "TreeViewDest";
            this.TreeViewDest.Size = new System.Drawing.Size(288, 331);
            this.TreeViewDest.SpacingBetweenNodes = -1;
            this.TreeViewDest.TabIndex = 3;
            this.TreeViewDest.Text = "radTreeView1";
            this.TreeViewDest.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.TreeViewDest_SelectedNodeChanged);
            this.TreeViewDest.NodeExpandedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.TreeViewDest_NodeExpandedChanged);
            // 
            // panelSource
            // 
            this.panelSource.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelSource.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(71)))), ((int)(((byte)(138)))));
            this.panelSource.Controls.Add(this.dropDownListSourceEnvironment);
            this.panelSource.Controls.Add(this.labelSourceItem);
            this.panelSource.Controls.Add(this.labelSourceEnv);
            this.panelSource.Controls.Add(this.TreeViewSource);
            this.panelSource.Location = new System.Drawing.Point(3, 36);
            this.panelSource.Name = "panelSource";
            this.panelSource.Padding = new System.Windows.Forms.Padding(0, 30, 0, 20);
            this.panelSource.Size = new System.Drawing.Size(291, 381);
            this.panelSource.TabIndex = 16;
            // 
            // dropDownListSourceEnvironment
            // 
            this.dropDownListSourceEnvironment.AutoCompleteDisplayMember = null;
            this.dropDownListSourceEnvironment.AutoCompleteValueMember = null;
            this.dropDownListSourceEnvironment.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.dropDownListSourceEnvironment.Location = new System.Drawing.Point(4, 5);
            this.dropDownListSourceEnvironment.Name = "dropDownListSourceEnvironment";
            this.dropDownListSourceEnvironment.Size = new System.Drawing.Size(283, 20);
            this.dropDownListSourceEnvironment.TabIndex = 3;
            this.dropDownListSourceEnvironment.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.dropDownListSourceEnvironment_SelectedIndexChanged);
            // 
            // labelSourceItem
            // 
            this.labelSourceItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelSourceItem.BackColor = System.Drawing.Color.Transparent;
            this.labelSourceItem.ForeColor = System.Drawing.Color.White;
            this.labelSourceItem.Location = new System.Drawing.Point(3, 362);
            this.labelSourceItem.Name = "labelSourceItem";
            this.labelSourceItem.Size = new System.Drawing.Size(2, 2);
            this.labelSourceItem.TabIndex = 2;
            // 
            // labelSourceEnv
            // 
            this.labelSourceEnv.BackColor = System.Drawing.Color.Transparent;
            this.labelSourceEnv.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.labelSourceEnv.ForeColor = System.Drawing.Color.White;
            this.labelSourceEnv.Location = new System.Drawing.Point(4, 5);
            this.labelSourceEnv.Name = "labelSourceEnv";
            this.labelSourceEnv.Size = new System.Drawing.Size(126, 21);
            this.labelSourceEnv.TabIndex = 1;
            this.labelSourceEnv.Text = "Source Environment";
            // 
            // TreeViewSource
            // 
            this.TreeViewSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewSource.Location = new System.Drawing.Point(0, 30);
            this.TreeViewSource.Name = "TreeViewSource";
            this.TreeViewSource.Size = new System.Drawing.Size(291, 331);
            this.TreeViewSource.SpacingBetweenNodes = -1;
            this.TreeViewSource.TabIndex = 2;
            this.TreeViewSource.Text = "radTreeView1";
            this.TreeViewSource.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.TreeViewSource_SelectedNodeChanged);
            this.TreeViewSource.NodeExpandedChanged += new Telerik.WinControls.UI.RadTreeView.TreeViewEventHandler(this.TreeViewSource_NodeExpandedChanged);
            // 
            // buttonMoveToDest
            // 
            this.buttonMoveToDest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveToDest.Enabled = false;
            this.buttonMoveToDest.Image = global::EnvironmentManager.Properties.Resources.arrow_right;
            this.buttonMoveToDest.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMoveToDest.Location = new System.Drawing.Point(300, 166);
            this.buttonMoveToDest.Name = "buttonMoveToDest";
            this.buttonMoveToDest.Size = new System.Drawing.Size(40, 40);
            this.buttonMoveToDest.TabIndex = 13;
            this.buttonMoveToDest.Click += new System.EventHandler(this.buttonMoveToDest_Click);
            // 
            // buttonMoveToSource
            // 
            this.buttonMoveToSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveToSource.Enabled = false;
            this.buttonMoveToSource.Image = global::EnvironmentManager.Properties.Resources.arrow_left;
            this.buttonMoveToSource.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.buttonMoveToSource.Location = new System.Drawing.Point(300, 252);
            this.buttonMoveToSource.Name = "buttonMoveToSource";
            this.buttonMoveToSource.Size = new System.Drawing.Size(40, 40);
            this.buttonMoveToSource.TabIndex = 12;
            this.buttonMoveToSource.Click += new System.EventHandler(this.buttonMoveLeft_Click);
            // 
            // dropDownFilter
            // 
            this.dropDownFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dropDownFilter.AutoCompleteDisplayMember = null;
            this.dropDownFilter.AutoCompleteValueMember = null;
            this.dropDownFilter.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            radListDataItem1.Text = "All";
            radListDataItem2.Text = "Differences";
            radListDataItem3.Text = "Equal";
            this.dropDownFilter.Items.Add(radListDataItem1);
            this.dropDownFilter.Items.Add(radListDataItem2);
            this.dropDownFilter.Items.Add(radListDataItem3);
            this.dropDownFilter.Location = new System.Drawing.Point(76, 6);
            this.dropDownFilter.Name = "dropDownFilter";
            this.dropDownFilter.Size = new System.Drawing.Size(218, 20);
            this.dropDownFilter.TabIndex = 11;
            this.dropDownFilter.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.dropDownFilter_SelectedIndexChanged);
            // 
            // labelFilter
            // 
            this.labelFilter.Location = new System.Drawing.Point(4, 6);
            this.labelFilter.Name = "labelFilter";
            this.labelFilter.Size = new System.Drawing.Size(58, 18);
            this.labelFilter.TabIndex = 10;
            this.labelFilter.Text = "View filter:";
            // 
            // checkBoxSyncScroll
            // 
            this.checkBoxSyncScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.checkBoxSyncScroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSyncScroll.Location = new System.Drawing.Point(346, 8);
            this.checkBoxSyncScroll.Name = "checkBoxSyncScroll";
            this.checkBoxSyncScroll.Size = new System.Drawing.Size(168, 18);
            this.checkBoxSyncScroll.TabIndex = 18;
            this.checkBoxSyncScroll.Text = "Enable treeview sync scrolling";
            this.checkBoxSyncScroll.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            // 
            // DropDownListDestEnvironment
            // 
            this.DropDownListDestEnvironment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DropDownListDestEnvironment.AutoCompleteDisplayMember = null;
            this.DropDownListDestEnvironment.AutoCompleteValueMember = null;
            this.DropDownListDestEnvironment.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.DropDownListDestEnvironment.Location = new System.Drawing.Point(352, 41);
            this.DropDownListDestEnvironment.Name = "DropDownListDestEnvironment";
            this.DropDownListDestEnvironment.Size = new System.Drawing.Size(279, 20);
            this.DropDownListDestEnvironment.TabIndex = 19;
            this.DropDownListDestEnvironment.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.DropDownListDestEnvironment_SelectedIndexChanged);
            // 
            // legendControl1
            // 
            this.legendControl1.BackColor = System.Drawing.SystemColors.Window;
            this.legendControl1.Location = new System.Drawing.Point(553, 8);
            this.legendControl1.Name = "legendControl1";
            this.legendControl1.Size = new System.Drawing.Size(78, 22);
            this.legendControl1.TabIndex = 20;
            // 
            // DtapCompare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(637, 451);
            this.Controls.Add(this.labelMessage);
            this.MinimumSize = new System.Drawing.Size(567, 429);
            this.Name = "DtapCompare";
            this.RootElement.ApplyShapeToControl = true;
            this.Text = "DTAP compare dialog";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DtapCompare_FormClosed);
            this.Controls.SetChildIndex(this.labelMessage, 0);
            this.Controls.SetChildIndex(this.panelContent, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelContent)).EndInit();
            this.panelContent.ResumeLayout(false);
            this.panelContent.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelMessage)).EndInit();
            this.panelDest.ResumeLayout(false);
            this.panelDest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelDestItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDestEnv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeViewDest)).EndInit();
            this.panelSource.ResumeLayout(false);
            this.panelSource.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownListSourceEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSourceItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelSourceEnv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TreeViewSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveToDest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMoveToSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelFilter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSyncScroll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DropDownListDestEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel labelMessage;
        private System.Windows.Forms.Panel panelDest;
        private Telerik.WinControls.UI.RadLabel labelDestItem;
        private Telerik.WinControls.UI.RadLabel labelDestEnv;
        /// <summary>
        /// The two compared panes. Node ForeColor in these trees holds the diff state that the
        /// filter, selection and FindDiff code read back.
        /// </summary>
        private Telerik.WinControls.UI.RadTreeView TreeViewDest;
        private System.Windows.Forms.Panel panelSource;
        private Telerik.WinControls.UI.RadLabel labelSourceItem;
        private Telerik.WinControls.UI.RadLabel labelSourceEnv;
        private Telerik.WinControls.UI.RadTreeView TreeViewSource;
        private Telerik.WinControls.UI.RadButton buttonMoveToDest;
        private Telerik.WinControls.UI.RadButton buttonMoveToSource;
        private Telerik.WinControls.UI.RadDropDownList dropDownFilter;
        private Telerik.WinControls.UI.RadLabel labelFilter;
        private Telerik.WinControls.UI.RadCheckBox checkBoxSyncScroll;
        private Telerik.WinControls.UI.RadDropDownList DropDownListDestEnvironment;
        private Telerik.WinControls.UI.RadDropDownList dropDownListSourceEnvironment;
        private EnvironmentManager.Dtap_compare.LegendControl legendControl1;

        #endregion
    }
}
