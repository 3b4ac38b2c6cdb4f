// Stands in for the vendor's Telerik UI for WinForms library (Telerik.WinControls.UI): the
// drop-down list, an owner-drawn WinForms ComboBox whose rows show an image beside the text.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    /// <summary>
    /// Carries no Position here, unlike Telerik's PositionChangedEventArgs, which gives the new
    /// position.
    /// </summary>
    public class PositionChangedEventArgs : EventArgs
    {
    }
}

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// One entry of a RadDropDownList: added by hand (Text) or made by binding (DataBoundItem).
    /// </summary>
    public class RadListDataItem
    {
        private string _text = "";

        internal RadDropDownList Owner { get; set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? "";
                if (Owner != null)
                {
                    Owner.Invalidate();
                }
            }
        }

        public object DataBoundItem { get; internal set; }

        /// <summary>
        /// The bound item itself (there is no ValueMember); the text for an item added by hand.
        /// </summary>
        public object Value
        {
            // There is no ValueMember in this stub, unlike Telerik, where Value reads the bound
            // item's ValueMember property when one is set.
            get { return DataBoundItem ?? Text; }
        }

        public object DisplayValue
        {
            get { return Text; }
        }

        public bool Selected
        {
            get { return Owner != null && Owner.SelectedItem == this; }
            set
            {
                if (Owner != null && value)
                {
                    Owner.SelectedItem = this;
                }
                else if (Owner != null && Selected)
                {
                    Owner.SelectedItem = null;
                }
            }
        }

        public override string ToString()
        {
            return Text;
        }
    }

    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private readonly RadDropDownList _owner;

        internal RadListDataItemCollection(RadDropDownList owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            item.Owner = _owner;
            _owner.BaseItems.Insert(index, item);
        }

        protected override void SetItem(int index, RadListDataItem item)
        {
            base.SetItem(index, item);
            item.Owner = _owner;
            _owner.BaseItems[index] = item;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            _owner.BaseItems.RemoveAt(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
            {
                item.Owner = null;
            }
            base.ClearItems();
            _owner.BaseItems.Clear();
        }
    }

    /// <summary>
    /// The row being drawn. Reset before every VisualListItemFormatting, then drawn as left.
    /// </summary>
    public class RadListVisualItem
    {
        public RadListDataItem Data { get; internal set; }
        public Image Image { get; set; }
        public string Text { get; set; }
        public bool DrawFill { get; set; }
        public Color BackColor { get; set; }
        public GradientStyles GradientStyle { get; set; }
        public TextImageRelation TextImageRelation { get; set; }
    }

    public class VisualItemFormattingEventArgs : EventArgs
    {
        public VisualItemFormattingEventArgs(RadListVisualItem visualItem)
        {
            VisualItem = visualItem;
        }

        public RadListVisualItem VisualItem { get; private set; }
    }

    /// <summary>
    /// Carries no Cancel flag or close reason here, unlike Telerik's. It is also raised only after
    /// the list has closed, so a handler cannot keep the popup open.
    /// </summary>
    public class RadPopupClosingEventArgs : EventArgs
    {
    }

    /// <summary>
    /// A drop-down list over an owner-drawn ComboBox. Binding a DataSource makes one item per
    /// element (text from DisplayMember, else ToString()) and selects none. The popup's width is
    /// the inherited DropDownWidth, which a PopupOpened handler may set.
    /// </summary>
    public class RadDropDownList : ComboBox, ISupportInitialize
    {
        private readonly RadListDataItemCollection _items;
        private readonly RadListVisualItem _visualItem = new RadListVisualItem();
        private object _dataSource;
        private string _displayMember = "";
        private RadDropDownStyle _dropDownStyle = RadDropDownStyle.DropDownList;
        private bool _rebinding;
        private bool _reopening;

        public RadDropDownList()
        {
            _items = new RadListDataItemCollection(this);
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = 20;
        }

        public new event PositionChangedEventHandler SelectedIndexChanged;
        public event EventHandler<VisualItemFormattingEventArgs> VisualListItemFormatting;
        public event EventHandler PopupOpened;
        public event EventHandler<RadPopupClosingEventArgs> PopupClosing;

        internal ObjectCollection BaseItems
        {
            get { return base.Items; }
        }

        public new RadListDataItemCollection Items
        {
            get { return _items; }
        }

        public new RadDropDownStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set
            {
                _dropDownStyle = value;
                base.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        /// <summary>
        /// Stored but never read in this stub, whereas Telerik uses them for its auto-complete
        /// feature.
        /// </summary>
        public string AutoCompleteDisplayMember { get; set; }
        public string AutoCompleteValueMember { get; set; }

        public new object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                Rebind();
            }
        }

        public new string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                _displayMember = value ?? "";
                Rebind();
            }
        }

        public new RadListDataItem SelectedItem
        {
            get { return SelectedIndex >= 0 && SelectedIndex < _items.Count ? _items[SelectedIndex] : null; }
            set { SelectedIndex = value == null ? -1 : _items.IndexOf(value); }
        }

        public new object SelectedValue
        {
            get { return SelectedItem == null ? null : SelectedItem.Value; }
            set { SelectedItem = value == null ? null : _items.FirstOrDefault(i => Equals(i.Value, value)); }
        }

        /// <summary>
        /// Re-reads DataSource; the selected value stays selected when it is still there, without
        /// raising SelectedIndexChanged.
        /// </summary>
        public void Rebind()
        {
            object selected = SelectedValue;
            _rebinding = true;
            BeginUpdate();
            try
            {
                _items.Clear();
                var list = _dataSource as IEnumerable;
                if (list != null)
                {
                    foreach (object element in list)
                    {
                        _items.Add(new RadListDataItem { DataBoundItem = element, Text = GetText(element) });
                    }
                }
                SelectedItem = selected == null ? null : _items.FirstOrDefault(i => Equals(i.Value, selected));
            }
            finally
            {
                EndUpdate();
                _rebinding = false;
            }
        }

        private string GetText(object element)
        {
            if (element == null)
            {
                return "";
            }
            PropertyDescriptor property = _displayMember.Length == 0 ? null : TypeDescriptor.GetProperties(element)[_displayMember];
            object text = property == null ? element : property.GetValue(element);
            return text == null ? "" : text.ToString();
        }

        public void ShowDropDown()
        {
            Focus();
            DroppedDown = true;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_rebinding && SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, new PositionChangedEventArgs());
            }
        }

        /// <summary>
        /// Raises PopupOpened; when its handler changed DropDownWidth after the list was laid out,
        /// the list is opened again at the new width.
        /// </summary>
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            int width = DropDownWidth;
            if (PopupOpened != null && !_reopening)
            {
                PopupOpened(this, EventArgs.Empty);
            }
            if (width != DropDownWidth && !_reopening)
            {
                BeginInvoke(new Action(() =>
                {
                    _reopening = true;
                    DroppedDown = false;
                    DroppedDown = true;
                    _reopening = false;
                }));
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            if (PopupClosing != null && !_reopening)
            {
                PopupClosing(this, new RadPopupClosingEventArgs());
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            bool selected = (e.State & DrawItemState.Selected) != 0;
            e.DrawBackground();
            if (e.Index < 0 || e.Index >= _items.Count)
            {
                return;
            }

            RadListVisualItem visual = _visualItem;
            visual.Data = _items[e.Index];
            visual.Text = visual.Data.Text;
            visual.Image = null;
            visual.DrawFill = false;
            visual.BackColor = BackColor;
            // GradientStyle and TextImageRelation are reset here but never read below. The fill is
            // always solid and any image sits left of the text, whereas Telerik applies both
            // settings.
            visual.GradientStyle = GradientStyles.Solid;
            visual.TextImageRelation = TextImageRelation.ImageBeforeText;
            if (VisualListItemFormatting != null)
            {
                VisualListItemFormatting(this, new VisualItemFormattingEventArgs(visual));
            }

            Rectangle bounds = e.Bounds;
            if (visual.DrawFill && !selected)
            {
                using (var brush = new SolidBrush(visual.BackColor))
                {
                    e.Graphics.FillRectangle(brush, bounds);
                }
            }
            int x = bounds.X + 2;
            if (visual.Image != null)
            {
                int size = Math.Min(bounds.Height - 2, 16);
                e.Graphics.DrawImage(visual.Image, x, bounds.Y + (bounds.Height - size) / 2, size, size);
                x += size + 4;
            }
            TextRenderer.DrawText(e.Graphics, visual.Text, Font, new Rectangle(x, bounds.Y, bounds.Right - x, bounds.Height),
                selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
