// Stands in for the vendor's Telerik UI for WinForms library (Telerik.WinControls.UI): the tree
// nodes, their collection and the tree's event arguments.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum DropPosition
    {
        None,
        BeforeNode,
        AsChildNode,
        AfterNode
    }

    public enum TreeLineStyle
    {
        Solid,
        Dot
    }

    public class RadTreeViewEventArgs : EventArgs
    {
        public RadTreeViewEventArgs(RadTreeNode node)
        {
            Node = node;
        }

        public RadTreeNode Node { get; private set; }
    }

    public class TreeNodeValidatingEventArgs : CancelEventArgs
    {
        public TreeNodeValidatingEventArgs(RadTreeNode node, object oldValue, object newValue)
        {
            Node = node;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public RadTreeNode Node { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public class TreeNodeEditedEventArgs : EventArgs
    {
        public TreeNodeEditedEventArgs(RadTreeNode node, bool canceled)
        {
            Node = node;
            Canceled = canceled;
        }

        public RadTreeNode Node { get; private set; }
        public bool Canceled { get; private set; }
    }

    public class RadTreeViewDragCancelEventArgs : CancelEventArgs
    {
        public RadTreeViewDragCancelEventArgs(RadTreeNode node, RadTreeNode targetNode, DropPosition dropPosition)
        {
            Node = node;
            TargetNode = targetNode;
            DropPosition = dropPosition;
        }

        public RadTreeNode Node { get; private set; }
        public RadTreeNode TargetNode { get; private set; }
        public DropPosition DropPosition { get; private set; }
    }

    public class RadTreeViewDragEventArgs : EventArgs
    {
        public RadTreeViewDragEventArgs(RadTreeNode node, RadTreeNode targetNode)
        {
            Node = node;
            TargetNode = targetNode;
        }

        public RadTreeNode Node { get; private set; }
        public RadTreeNode TargetNode { get; private set; }
    }

    /// <summary>
    /// The tree's sorting settings. A Comparer orders siblings as it is (it reads SortOrder
    /// itself); without one the nodes are ordered by Text in SortOrder's direction.
    /// </summary>
    public class RadTreeViewElement
    {
        /// <summary>
        /// Setting SortOrder or Comparer here only stores them. This stub sorts siblings only when
        /// it rebuilds from DataSource or commits an edit, and it never sorts nodes added by hand.
        /// Telerik's tree shows its nodes sorted as soon as SortOrder is set.
        /// </summary>
        public SortOrder SortOrder { get; set; }
        public IComparer<RadTreeNode> Comparer { get; set; }
    }

    /// <summary>
    /// The in-place editor opened by BeginEdit; Value is the text being edited.
    /// </summary>
    public class TreeNodeEditor
    {
        private readonly TextBox _textBox;

        internal TreeNodeEditor(TextBox textBox)
        {
            _textBox = textBox;
        }

        public object Value
        {
            get { return _textBox.Text; }
            set
            {
                _textBox.Text = value == null ? "" : value.ToString();
                _textBox.SelectAll();
            }
        }
    }

    /// <summary>
    /// The tree's scroll bar. Value is the index of the first row shown, kept within range;
    /// IsElementVisible tells whether the rows need scrolling at all.
    /// </summary>
    public class RadTreeScrollBar : VScrollBar
    {
        public new int Value
        {
            get { return base.Value; }
            set { base.Value = Math.Max(0, Math.Min(value, Maximum - LargeChange + 1)); }
        }

        public bool IsElementVisible
        {
            get { return Maximum - LargeChange + 1 > 0; }
        }
    }

    public class RadTreeNodeCollection : Collection<RadTreeNode>
    {
        private readonly RadTreeView _tree;

        internal RadTreeNodeCollection(RadTreeView tree, RadTreeNode owner)
        {
            _tree = tree;
            Owner = owner;
        }

        internal RadTreeNode Owner { get; private set; }

        internal RadTreeView TreeView
        {
            get { return Owner != null ? Owner.TreeView : _tree; }
        }

        protected override void InsertItem(int index, RadTreeNode item)
        {
            if (item.Collection == this && item.Index < index)
            {
                index--;
            }
            if (item.Collection != null)
            {
                item.Collection.Remove(item);
            }
            base.InsertItem(Math.Min(index, Count), item);
            item.Collection = this;
            Changed();
        }

        protected override void SetItem(int index, RadTreeNode item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Collection = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (var node in this)
            {
                node.Collection = null;
            }
            base.ClearItems();
            Changed();
        }

        /// <summary>
        /// Stable sort in place, without detaching the nodes.
        /// </summary>
        internal void Sort(IComparer<RadTreeNode> comparer, bool descending)
        {
            var sorted = descending ? Items.OrderByDescending(n => n, comparer).ToList() : Items.OrderBy(n => n, comparer).ToList();
            Items.Clear();
            sorted.ForEach(Items.Add);
        }

        private void Changed()
        {
            var tree = TreeView;
            if (tree != null)
            {
                tree.OnStructureChanged();
            }
        }
    }

    public class RadTreeNode
    {
        private readonly RadTreeNodeCollection _nodes;
        private string _text = "";
        private Image _image;
        private Color _foreColor;
        private bool _visible = true;
        private bool _enabled = true;
        private bool _expanded;

        public RadTreeNode()
        {
            _nodes = new RadTreeNodeCollection(null, this);
            AllowDrop = true;
        }

        public RadTreeNode(string text) : this()
        {
            Text = text;
        }

        internal RadTreeNodeCollection Collection { get; set; }

        internal RadTreeView TreeView
        {
            get { return Collection == null ? null : Collection.TreeView; }
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool AllowDrop { get; set; }
        public object DataBoundItem { get; internal set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                Changed(false);
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                Changed(false);
            }
        }

        /// <summary>
        /// Color.Empty draws in the tree's ForeColor.
        /// </summary>
        public Color ForeColor
        {
            get { return _foreColor; }
            set
            {
                _foreColor = value;
                Changed(false);
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Changed(false);
            }
        }

        /// <summary>
        /// A hidden node is not drawn, and neither are its children.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Changed(true);
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value)
                {
                    return;
                }
                _expanded = value;
                Changed(true);
                var tree = TreeView;
                if (tree != null)
                {
                    tree.OnNodeExpandedChanged(this);
                }
            }
        }

        public bool Selected
        {
            get { return TreeView != null && TreeView.SelectedNode == this; }
            set
            {
                var tree = TreeView;
                if (tree != null && value)
                {
                    tree.SelectedNode = this;
                }
                else if (tree != null && tree.SelectedNode == this)
                {
                    tree.ClearSelection();
                }
            }
        }

        public RadTreeNode Parent
        {
            get { return Collection == null ? null : Collection.Owner; }
        }

        public RadTreeNodeCollection Nodes
        {
            get { return _nodes; }
        }

        public int Index
        {
            get { return Collection == null ? -1 : Collection.IndexOf(this); }
        }

        public int Level
        {
            get { return Parent == null ? 0 : Parent.Level + 1; }
        }

        public void Expand()
        {
            Expanded = true;
        }

        public void Collapse()
        {
            Expanded = false;
        }

        /// <summary>
        /// Opens the tree's editor over this node; false when the tree does not allow editing.
        /// </summary>
        public bool BeginEdit()
        {
            return TreeView != null && TreeView.BeginEdit(this);
        }

        private void Changed(bool rows)
        {
            var tree = TreeView;
            if (tree != null && rows)
            {
                tree.OnStructureChanged();
            }
            else if (tree != null)
            {
                tree.Repaint();
            }
        }
    }
}
