/*
 * A label that, when clicked, opens a drop-down list of legend entries, each drawn as an image
 * followed by text. SetUpLegendDisplay binds the entries and should run before the label is
 * clicked. The formatting handler draws each row from its bound DataItem. The popup-opened handler
 * widens the list to fit its longest row. A flag is set when the label opens the list and cleared
 * as the popup closes, so clicks while it is open are ignored.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace EnvironmentManager.Dtap_compare
{
    public partial class LegendControl : UserControl
    {
        /// <summary>
        /// Width picked for the drop-down on the most recent popup open; it is recomputed from
        /// scratch on every open.
        /// </summary>
        private int _widest;
        /// <summary>
        /// True from the label click that opened the list until its popup starts closing.
        /// </summary>
        private bool _dropDownShown;

        private IContainer components;

        private RadDropDownList legendDropDownList;
        private Label labelLegend;

        public string LegendText { set { labelLegend.Text = value; } }
        public Color LegendColor { set { labelLegend.ForeColor = value; } }

        public LegendControl()
        {
            InitializeComponent();

            labelLegend.MouseClick += LabelLegendOnMouseClick;
            // Puts the label above the drop-down list in z-order, so wherever the two overlap the
            // label is drawn and receives the click.
            labelLegend.BringToFront();

            legendDropDownList.VisualListItemFormatting += LegendDropDownListOnVisualListItemFormatting;
            legendDropDownList.PopupOpened += LegendDropDownListOnPopupOpened;
            legendDropDownList.PopupClosing += LegendDropDownListOnPopupClosing;
        }

        public void SetUpLegendDisplay(List<DataItem> dataItems)
        {
            legendDropDownList.DataSource = dataItems;
            // Binding can select an entry; clearing it leaves no entry chosen.
            legendDropDownList.SelectedItem = null;
        }

        private void LegendDropDownListOnPopupClosing(object sender, RadPopupClosingEventArgs args)
        {
            _dropDownShown = false;
        }

        private void LegendDropDownListOnPopupOpened(object sender, System.EventArgs args)
        {
            // The list is never narrower than the control; each row needs its image, its text
            // and a small margin.
            _widest = legendDropDownList.Width;
            foreach (RadListDataItem item in legendDropDownList.Items)
            {
                var dataItem = (DataItem)item.DataBoundItem;
                // Each bound item must be a DataItem with an image. Example: a 16-pixel image and
                // 80-pixel text need 16 + 80 + 12 = 108, so a 150-pixel control keeps the list at
                // 150.
                _widest = System.Math.Max(_widest, dataItem.Image.Width + TextRenderer.MeasureText(dataItem.Text, legendDropDownList.Font).Width + 12);
            }
            legendDropDownList.DropDownWidth = _widest;
        }

        private void LegendDropDownListOnVisualListItemFormatting(object sender, VisualItemFormattingEventArgs args)
        {
            RadListVisualItem item = args.VisualItem;

            // A flat white fill is set on every formatting call, so rows do not show the theme's
            // gradient.
            item.DrawFill = true;
            item.BackColor = Color.White;
            item.GradientStyle = GradientStyles.Solid;

            var dataItem = (DataItem)item.Data.DataBoundItem;

            item.Image = dataItem.Image;
            item.Text = dataItem.Text;
            item.TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        private void LabelLegendOnMouseClick(object sender, MouseEventArgs mouseEventArgs)
        {
            // The flag is only cleared by PopupClosing, so a click while the list is open does
            // nothing.
            if (_dropDownShown)
            {
                return;
            }

            legendDropDownList.ShowDropDown();
            _dropDownShown = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pairs a legend text with its image; both are fixed at construction.
        /// </summary>
        public class DataItem
        {
            private readonly string _text = "";

            public DataItem(string text, Image image)
            {
                _text = text;
                Image = image;
            }

            public Image Image { get; private set; }
            public string Text { get { return _text; } }
        }
    }
}
