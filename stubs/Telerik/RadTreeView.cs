// Stands in for the vendor's Telerik UI for WinForms library (Telerik.WinControls.UI): the tree
// view, a control that draws its own rows (the visible nodes of expanded parents, in order).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A tree of RadTreeNodes, filled by hand or bound to a hierarchy of lists. Row i of the
    /// visible rows lies at y = (i - VScrollBar.Value) * ItemHeight; each level is indented by
    /// Indent pixels, and the first Indent pixels of a row hold the expand glyph.
    /// </summary>
    public class RadTreeView : Control, ISupportInitialize
    {
        internal const int Indent = 18;

        private readonly RadTreeNodeCollection _nodes;
        private readonly RadTreeViewElement _element = new RadTreeViewElement();
        private readonly RadTreeScrollBar _scrollBar = new RadTreeScrollBar();
        private readonly EditBox _editBox = new EditBox();
        private readonly TreeNodeEditor _editor;
        private readonly List<IBindingList> _boundLists = new List<IBindingList>();
        private List<RadTreeNode> _rows = new List<RadTreeNode>();
        private bool _rowsValid;
        private RadTreeNode _selected;
        private RadTreeNode _editNode;
        private RadTreeNode _dragNode;
        private RadTreeNode _dropTarget;
        private DropPosition _dropPosition;
        private bool _dragging;
        private Point _dragStart;
        private int _updateCount;
        private bool _rebuilding;
        private object _dataSource;
        private string _displayMember = "";
        private string _childMember = "";

        public delegate void RadTreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        public delegate void TreeViewEventHandler(object sender, RadTreeViewEventArgs e);

        public RadTreeView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            TabStop = true;
            _nodes = new RadTreeNodeCollection(this, null);
            _editor = new TreeNodeEditor(_editBox);
            _scrollBar.Dock = DockStyle.Right;
            _scrollBar.ValueChanged += (sender, e) =>
            {
                PlaceEditor();
                Invalidate();
            };
            _editBox.Visible = false;
            _editBox.KeyDown += EditBoxKeyDown;
            _editBox.LostFocus += (sender, e) => EndEdit();
            Controls.Add(_scrollBar);
            Controls.Add(_editBox);
            UpdateScrollBar();
        }

        public event RadTreeViewEventHandler SelectedNodeChanged;
        public event TreeViewEventHandler NodeExpandedChanged;
        public event RadTreeViewEventHandler NodeDataBound;
        public event EventHandler<TreeNodeValidatingEventArgs> ValueValidating;
        public event EventHandler<TreeNodeEditedEventArgs> Edited;
        public event EventHandler<RadTreeViewDragCancelEventArgs> DragOverNode;
        public event EventHandler<RadTreeViewDragCancelEventArgs> DragEnding;
        public event EventHandler<RadTreeViewDragEventArgs> DragEnded;

        /// <summary>
        /// The stub stores MultiSelect but never reads it, and it keeps a single SelectedNode. In
        /// Telerik's tree, with MultiSelect on, Ctrl and Shift clicks select several nodes.
        /// </summary>
        public bool MultiSelect { get; set; }
        public bool AllowEdit { get; set; }
        public bool AllowDragDrop { get; set; }
        /// <summary>
        /// The stub stores this value but never reads it, so rows are always ItemHeight tall with
        /// no gap. Telerik adds this many pixels between nodes.
        /// </summary>
        public int SpacingBetweenNodes { get; set; }
        /// <summary>
        /// ShowLines, ShowRootLines, LineColor and LineStyle are stored but never read, so OnPaint
        /// draws no connecting lines. Telerik's tree draws lines between parent and child nodes in
        /// this color and style when ShowLines is set.
        /// </summary>
        public bool ShowLines { get; set; }
        public bool ShowRootLines { get; set; }
        public Color LineColor { get; set; }
        public TreeLineStyle LineStyle { get; set; }

        public RadTreeNodeCollection Nodes
        {
            get { return _nodes; }
        }

        public RadTreeViewElement TreeViewElement
        {
            get { return _element; }
        }

        public RadTreeScrollBar VScrollBar
        {
            get { return _scrollBar; }
        }

        /// <summary>
        /// The open editor, or null when no node is being edited.
        /// </summary>
        public TreeNodeEditor ActiveEditor
        {
            get { return _editNode == null ? null : _editor; }
        }

        /// <summary>
        /// Setting it (even to the same node or null) raises SelectedNodeChanged.
        /// </summary>
        public RadTreeNode SelectedNode
        {
            get { return _selected; }
            set
            {
                _selected = value;
                Invalidate();
                if (SelectedNodeChanged != null)
                {
                    SelectedNodeChanged(this, new RadTreeViewEventArgs(value));
                }
            }
        }

        /// <summary>
        /// A list of items; with ChildMember the items' child lists make the deeper levels.
        /// </summary>
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Rebind();
            }
        }

        /// <summary>
        /// The text property per level, split by a backslash ("Name\\Name"); a missing level
        /// takes the last part, and no member at all takes ToString().
        /// </summary>
        public string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                _displayMember = value ?? "";
                Rebind();
            }
        }

        /// <summary>
        /// Split by a backslash: the first part names the root list itself, part n + 1 the
        /// property of a level-n item that lists its children.
        /// </summary>
        public string ChildMember
        {
            get { return _childMember; }
            set
            {
                _childMember = value ?? "";
                Rebind();
            }
        }

        internal int ItemHeight
        {
            get { return Math.Max(20, Font.Height + 4); }
        }

        private int ContentWidth
        {
            get { return ClientSize.Width - (_scrollBar.Visible ? _scrollBar.Width : 0); }
        }

        private List<RadTreeNode> Rows
        {
            get
            {
                if (!_rowsValid)
                {
                    _rows = new List<RadTreeNode>();
                    AddRows(_nodes);
                    _rowsValid = true;
                }
                return _rows;
            }
        }

        public RadTreeNode Find(string text)
        {
            return FindNodes(n => n.Text == text).FirstOrDefault();
        }

        /// <summary>
        /// Every node at every level that matches, parents before their children.
        /// </summary>
        public IEnumerable<RadTreeNode> FindNodes(Predicate<RadTreeNode> match)
        {
            var found = new List<RadTreeNode>();
            Walk(_nodes, n =>
            {
                if (match(n))
                {
                    found.Add(n);
                }
            });
            return found;
        }

        /// <summary>
        /// Clears the selection without raising SelectedNodeChanged.
        /// </summary>
        public void ClearSelection()
        {
            _selected = null;
            Invalidate();
        }

        public void ExpandAll()
        {
            Walk(_nodes, n => n.Expanded = n.Expanded || n.Nodes.Count > 0);
        }

        public void CollapseAll()
        {
            Walk(_nodes, n => n.Expanded = false);
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        /// <summary>
        /// The outermost EndUpdate rebuilds the nodes of a bound tree (re-reading the texts) and
        /// redraws.
        /// </summary>
        public void EndUpdate()
        {
            if (_updateCount > 0)
            {
                _updateCount--;
            }
            if (_updateCount == 0 && _dataSource != null)
            {
                Rebind();
            }
            else
            {
                OnStructureChanged();
            }
        }

        /// <summary>
        /// Commits the open edit, as Enter or leaving the editor does: ValueValidating, then the
        /// new text unless cancelled, then Edited. False when nothing was committed.
        /// </summary>
        public bool EndEdit()
        {
            return FinishEdit(false);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal bool BeginEdit(RadTreeNode node)
        {
            if (!AllowEdit || node.TreeView != this)
            {
                return false;
            }
            EndEdit();
            // The node being edited is the selected one, so the buttons act on what is edited.
            if (_selected != node)
            {
                SelectedNode = node;
            }
            for (var parent = node.Parent; parent != null; parent = parent.Parent)
            {
                parent.Expanded = true;
            }
            int index = Rows.IndexOf(node);
            if (index < 0)
            {
                return false;
            }
            int visible = Math.Max(1, ClientSize.Height / ItemHeight);
            if (index < _scrollBar.Value || index >= _scrollBar.Value + visible)
            {
                _scrollBar.Value = index - visible / 2;
            }
            _editNode = node;
            _editBox.Font = Font;
            _editBox.Text = node.Text;
            PlaceEditor();
            _editBox.Visible = true;
            _editBox.Focus();
            _editBox.SelectAll();
            return true;
        }

        /// <summary>
        /// The whole drop of a dragged node, as the mouse does it: DragOverNode (a target without
        /// AllowDrop, or the node itself or below it, refuses), DragEnding, the move, DragEnded.
        /// A bound node's item moves between its parent item's child list and the new parent
        /// item's one, and the tree is rebuilt; an unbound node moves in the tree.
        /// </summary>
        internal bool DropNode(RadTreeNode node, RadTreeNode target, DropPosition position)
        {
            if (!CanDrop(node, target, position))
            {
                return false;
            }
            var ending = new RadTreeViewDragCancelEventArgs(node, target, position);
            if (DragEnding != null)
            {
                DragEnding(this, ending);
            }
            if (ending.Cancel)
            {
                return false;
            }

            RadTreeNode parent = position == DropPosition.AsChildNode ? target : target.Parent;
            int offset = position == DropPosition.AfterNode ? 1 : 0;
            if (node.DataBoundItem != null && _dataSource != null)
            {
                IList from = ChildList(node.Parent);
                IList to = ChildList(parent);
                if (from == null || to == null)
                {
                    return false;
                }
                // One rebuild after both changes, so the moved item keeps its node.
                _rebuilding = true;
                try
                {
                    from.Remove(node.DataBoundItem);
                    int index = position == DropPosition.AsChildNode ? to.Count : to.IndexOf(target.DataBoundItem) + offset;
                    to.Insert(Math.Max(0, Math.Min(index, to.Count)), node.DataBoundItem);
                }
                finally
                {
                    _rebuilding = false;
                }
                Rebind();
            }
            else
            {
                RadTreeNodeCollection to = parent == null ? _nodes : parent.Nodes;
                to.Insert(position == DropPosition.AsChildNode ? to.Count : target.Index + offset, node);
            }

            if (DragEnded != null)
            {
                DragEnded(this, new RadTreeViewDragEventArgs(node, target));
            }
            return true;
        }

        internal void OnStructureChanged()
        {
            _rowsValid = false;
            if (_updateCount > 0)
            {
                return;
            }
            if (_selected != null && _selected.TreeView != this)
            {
                _selected = null;
            }
            UpdateScrollBar();
            PlaceEditor();
            Invalidate();
        }

        internal void Repaint()
        {
            if (_updateCount == 0)
            {
                Invalidate();
            }
        }

        internal void OnNodeExpandedChanged(RadTreeNode node)
        {
            if (NodeExpandedChanged != null)
            {
                NodeExpandedChanged(this, new RadTreeViewEventArgs(node));
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateScrollBar();
            PlaceEditor();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            OnStructureChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int height = ItemHeight;
            int first = _scrollBar.Value;
            int width = ContentWidth;
            var rows = Rows;
            for (int i = first; i < rows.Count && (i - first) * height < ClientSize.Height; i++)
            {
                RadTreeNode node = rows[i];
                int y = (i - first) * height;
                int x = node.Level * Indent;
                if (node.Nodes.Any(n => n.Visible))
                {
                    var box = new Rectangle(x + 4, y + height / 2 - 4, 8, 8);
                    g.DrawRectangle(Pens.Gray, box);
                    g.DrawLine(Pens.Black, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
                    if (!node.Expanded)
                    {
                        g.DrawLine(Pens.Black, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
                    }
                }
                x += Indent;
                if (node == _selected)
                {
                    using (var brush = new SolidBrush(Color.FromArgb(204, 228, 247)))
                    {
                        g.FillRectangle(brush, x, y, width - x, height);
                    }
                }
                if (_dragging && node == _dropTarget)
                {
                    int line = _dropPosition == DropPosition.BeforeNode ? y : y + height - 2;
                    if (_dropPosition == DropPosition.AsChildNode)
                    {
                        g.DrawRectangle(Pens.RoyalBlue, x, y, width - x - 1, height - 1);
                    }
                    else
                    {
                        g.FillRectangle(Brushes.RoyalBlue, x, line, width - x, 2);
                    }
                }
                if (node.Image != null)
                {
                    int size = Math.Min(16, height - 2);
                    g.DrawImage(node.Image, x + 1, y + (height - size) / 2, size, size);
                    x += size + 4;
                }
                Color color = !node.Enabled ? SystemColors.GrayText : node.ForeColor.IsEmpty ? ForeColor : node.ForeColor;
                TextRenderer.DrawText(g, node.Text, Font, new Rectangle(x, y, width - x, height), color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            RadTreeNode node = NodeAt(e.Location);
            if (node == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            int glyph = node.Level * Indent;
            if (e.X >= glyph && e.X < glyph + Indent && node.Nodes.Any(n => n.Visible))
            {
                node.Expanded = !node.Expanded;
                return;
            }
            if (node.Enabled && node != _selected)
            {
                SelectedNode = node;
            }
            _dragNode = AllowDragDrop ? node : null;
            _dragStart = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragNode == null || e.Button != MouseButtons.Left)
            {
                _dragNode = null;
                return;
            }
            if (!_dragging && Math.Abs(e.X - _dragStart.X) + Math.Abs(e.Y - _dragStart.Y) > 4)
            {
                _dragging = true;
                Capture = true;
            }
            if (!_dragging)
            {
                return;
            }
            RadTreeNode target = NodeAt(e.Location);
            int height = ItemHeight;
            int offset = e.Y % height;
            _dropPosition = target == null ? DropPosition.None
                : offset < height / 4 ? DropPosition.BeforeNode
                : offset >= height * 3 / 4 ? DropPosition.AfterNode : DropPosition.AsChildNode;
            _dropTarget = CanDrop(_dragNode, target, _dropPosition) ? target : null;
            Cursor = _dropTarget == null ? Cursors.No : Cursors.Default;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            RadTreeNode node = _dragNode;
            RadTreeNode target = _dropTarget;
            bool dragging = _dragging;
            _dragNode = null;
            _dropTarget = null;
            _dragging = false;
            if (dragging)
            {
                Capture = false;
                Cursor = Cursors.Default;
                Invalidate();
                if (target != null)
                {
                    DropNode(node, target, _dropPosition);
                }
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _scrollBar.Value -= e.Delta / 40;
        }

        /// <summary>
        /// The stub handles only F2 here. The arrow keys do not move the selection or expand and
        /// collapse nodes as they do in Telerik's tree.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F2 && _selected != null)
            {
                _selected.BeginEdit();
            }
        }

        private RadTreeNode NodeAt(Point point)
        {
            int index = _scrollBar.Value + point.Y / ItemHeight;
            return point.Y >= 0 && point.X < ContentWidth && index < Rows.Count ? Rows[index] : null;
        }

        private bool CanDrop(RadTreeNode node, RadTreeNode target, DropPosition position)
        {
            var args = new RadTreeViewDragCancelEventArgs(node, target, position);
            if (DragOverNode != null)
            {
                DragOverNode(this, args);
            }
            if (args.Cancel || target == null || !target.AllowDrop)
            {
                return false;
            }
            for (var ancestor = target; ancestor != null; ancestor = ancestor.Parent)
            {
                if (ancestor == node)
                {
                    return false;
                }
            }
            return true;
        }

        private void AddRows(IEnumerable<RadTreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (node.Visible)
                {
                    _rows.Add(node);
                    if (node.Expanded)
                    {
                        AddRows(node.Nodes);
                    }
                }
            }
        }

        private void UpdateScrollBar()
        {
            int visible = Math.Max(1, ClientSize.Height / ItemHeight);
            int max = Math.Max(0, Rows.Count - visible);
            ScrollBar bar = _scrollBar;
            if (bar.Value > max)
            {
                bar.Value = max;
            }
            bar.SmallChange = 1;
            bar.LargeChange = visible;
            bar.Maximum = max + visible - 1;
            bar.Visible = max > 0;
        }

        private void PlaceEditor()
        {
            if (_editNode == null)
            {
                return;
            }
            int height = ItemHeight;
            int row = Rows.IndexOf(_editNode) - _scrollBar.Value;
            int x = (_editNode.Level + 1) * Indent + (_editNode.Image != null ? Math.Min(16, height - 2) + 4 : 0);
            _editBox.SetBounds(x, row < 0 ? -2 * height : row * height, Math.Max(40, ContentWidth - x), height);
        }

        private void EditBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                FinishEdit(e.KeyCode == Keys.Escape);
            }
        }

        private bool FinishEdit(bool cancel)
        {
            RadTreeNode node = _editNode;
            if (node == null)
            {
                return false;
            }
            _editNode = null;
            string text = _editBox.Text;
            if (_editBox.Focused)
            {
                Focus();
            }
            _editBox.Visible = false;

            bool canceled = cancel;
            if (!cancel)
            {
                var args = new TreeNodeValidatingEventArgs(node, node.Text, text);
                if (ValueValidating != null)
                {
                    ValueValidating(this, args);
                }
                canceled = args.Cancel;
                if (!canceled)
                {
                    node.Text = text;
                    SortNodes(node.Parent == null ? _nodes : node.Parent.Nodes);
                    OnStructureChanged();
                }
            }
            if (Edited != null)
            {
                Edited(this, new TreeNodeEditedEventArgs(node, canceled));
            }
            return !canceled;
        }

        private static void Walk(IEnumerable<RadTreeNode> nodes, Action<RadTreeNode> action)
        {
            foreach (var node in nodes.ToList())
            {
                action(node);
                Walk(node.Nodes, action);
            }
        }

        #region Data binding

        /// <summary>
        /// Rebuilds the nodes from DataSource at once, also inside BeginUpdate (MainForm looks a
        /// newly added item's node up before its EndUpdate); only the redraw waits. A node is kept
        /// for an item that is still there (with its expansion, selection and other settings) and
        /// made for a new one; NodeDataBound is raised for each, then the siblings are sorted.
        /// </summary>
        private void Rebind()
        {
            if (_rebuilding)
            {
                return;
            }
            foreach (var list in _boundLists)
            {
                list.ListChanged -= OnBoundListChanged;
            }
            _boundLists.Clear();
            if (_dataSource == null)
            {
                return;
            }

            var oldNodes = new Dictionary<object, RadTreeNode>(new ReferenceComparer());
            Walk(_nodes, n =>
            {
                if (n.DataBoundItem != null && !oldNodes.ContainsKey(n.DataBoundItem))
                {
                    oldNodes.Add(n.DataBoundItem, n);
                }
            });
            _rebuilding = true;
            _updateCount++;
            try
            {
                _nodes.Clear();
                AddItems(_nodes, _dataSource as IEnumerable, 0, oldNodes);
                Walk(_nodes, n =>
                {
                    if (NodeDataBound != null)
                    {
                        NodeDataBound(this, new RadTreeViewEventArgs(n));
                    }
                });
                SortNodes(_nodes);
            }
            finally
            {
                _rebuilding = false;
                _updateCount--;
            }
            OnStructureChanged();
        }

        private void AddItems(RadTreeNodeCollection nodes, IEnumerable items, int level, Dictionary<object, RadTreeNode> oldNodes)
        {
            var bindingList = items as IBindingList;
            if (bindingList != null && !_boundLists.Contains(bindingList))
            {
                bindingList.ListChanged += OnBoundListChanged;
                _boundLists.Add(bindingList);
            }
            if (items == null)
            {
                return;
            }
            string[] displayMembers = _displayMember.Split('\\');
            string displayMember = displayMembers[Math.Min(level, displayMembers.Length - 1)];
            string[] childMembers = _childMember.Split('\\');
            string childMember = level + 1 < childMembers.Length ? childMembers[level + 1] : "";
            foreach (object item in items.Cast<object>().ToList())
            {
                if (item == null)
                {
                    continue;
                }
                RadTreeNode node;
                if (oldNodes.TryGetValue(item, out node))
                {
                    oldNodes.Remove(item);
                }
                else
                {
                    node = new RadTreeNode();
                }
                node.Nodes.Clear();
                node.DataBoundItem = item;
                object text = displayMember.Length == 0 ? item : GetValue(item, displayMember);
                node.Text = text == null ? "" : text.ToString();
                nodes.Add(node);
                if (childMember.Length > 0)
                {
                    AddItems(node.Nodes, GetValue(item, childMember) as IEnumerable, level + 1, oldNodes);
                }
            }
        }

        private static object GetValue(object item, string member)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[member];
            return property == null ? null : property.GetValue(item);
        }

        private IList ChildList(RadTreeNode parent)
        {
            if (parent == null)
            {
                return _dataSource as IList;
            }
            string[] childMembers = _childMember.Split('\\');
            int part = parent.Level + 1;
            return part < childMembers.Length && parent.DataBoundItem != null
                ? GetValue(parent.DataBoundItem, childMembers[part]) as IList
                : null;
        }

        private void SortNodes(RadTreeNodeCollection nodes)
        {
            if (_element.SortOrder != SortOrder.None)
            {
                IComparer<RadTreeNode> comparer = _element.Comparer
                    ?? Comparer<RadTreeNode>.Create((a, b) => string.Compare(a.Text, b.Text, StringComparison.CurrentCultureIgnoreCase));
                nodes.Sort(comparer, _element.Comparer == null && _element.SortOrder == SortOrder.Descending);
            }
            foreach (var node in nodes)
            {
                SortNodes(node.Nodes);
            }
        }

        private void OnBoundListChanged(object sender, ListChangedEventArgs e)
        {
            Rebind();
        }

        private class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }

        #endregion

        /// <summary>
        /// The editor's text box; Enter and Escape reach its KeyDown instead of the form's buttons.
        /// </summary>
        private class EditBox : TextBox
        {
            protected override bool IsInputKey(Keys keyData)
            {
                return keyData == Keys.Enter || keyData == Keys.Escape || base.IsInputKey(keyData);
            }
        }
    }
}
