// Stands in for the vendor framework's AutomationMachine.UI.Controls: AMDialog, NameValueLabel,
// TopMenuButton, PopOutMenuForm, PopOutMenuItem and HelpPopoutMenu.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AutomationMachine.UI.Common;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace AutomationMachine.UI.Controls
{
    /// <summary>
    /// A dialog with a content panel for the subclass above an OK and a Cancel button.
    /// </summary>
    public class AMDialog : RadForm
    {
        protected RadPanel panelContent;
        private readonly RadButton buttonOk;
        private readonly RadButton buttonCancel;

        public AMDialog()
        {
            // The subclass designer lays its content out for this client size.
            ClientSize = new Size(637, 451);
            StartPosition = FormStartPosition.CenterParent;
            panelContent = new RadPanel { Name = "panelContent", Location = Point.Empty, Size = new Size(637, 417) };
            panelContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            buttonOk = new RadButton { Name = "buttonOk", Text = "OK", Location = new Point(466, 421), Size = new Size(80, 26) };
            buttonCancel = new RadButton { Name = "buttonCancel", Text = "Cancel", Location = new Point(552, 421), Size = new Size(80, 26) };
            buttonOk.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Click += (sender, e) =>
            {
                DialogResult = DialogResult.OK;
                Close();
            };
            buttonCancel.Click += (sender, e) =>
            {
                if (ButtonCancelClick != null)
                {
                    ButtonCancelClick(this, e);
                    return;
                }
                DialogResult = DialogResult.Cancel;
                Close();
            };
            Controls.Add(panelContent);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
        }

        /// <summary>
        /// Raised by the Cancel button instead of closing the dialog.
        /// </summary>
        public event EventHandler ButtonCancelClick;

        public string ButtonCancelText
        {
            get { return buttonCancel.Text; }
            set { buttonCancel.Text = value; }
        }

        public bool ButtonOkVisible
        {
            get { return buttonOk.Visible; }
            set { buttonOk.Visible = value; }
        }
    }

    /// <summary>
    /// A caption and its value side by side.
    /// </summary>
    public class NameValueLabel : UserControl
    {
        private readonly System.Windows.Forms.Label labelName;
        private readonly System.Windows.Forms.Label labelValue;

        public NameValueLabel()
        {
            labelValue = new System.Windows.Forms.Label { Name = "labelValue", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
            labelName = new System.Windows.Forms.Label { Name = "labelName", Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft, AutoSize = true };
            labelName.Font = new Font(Font, FontStyle.Bold);
            labelName.Padding = new Padding(0, 0, 6, 0);
            BackColor = Color.Transparent;
            Size = new Size(300, 22);
            // The last added control docks first, so the caption takes its width before the value.
            Controls.Add(labelValue);
            Controls.Add(labelName);
        }

        public string Label
        {
            get { return labelName.Text; }
            set { labelName.Text = value; }
        }

        public string Value
        {
            get { return labelValue.Text; }
            set { labelValue.Text = value; }
        }
    }

    /// <summary>
    /// A flat image button of the top menu bar.
    /// </summary>
    public class TopMenuButton : Button
    {
        public TopMenuButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            Size = new Size(32, 32);
        }
    }

    public class PopOutMenuItem
    {
        public string Text { get; set; }

        public event EventHandler Click;

        internal void PerformClick()
        {
            if (Click != null)
            {
                Click(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// A borderless list of items shown under its anchor button. A click anywhere else in the
    /// program, or losing activation, hides it and raises ClickOutside.
    /// </summary>
    public class PopOutMenuForm : Form, IMessageFilter
    {
        private const int ItemHeight = 30;
        private readonly Control _anchor;

        public PopOutMenuForm(TopMenuButton anchor)
        {
            _anchor = anchor;
            Items = new List<PopOutMenuItem>();
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.White;
        }

        public List<PopOutMenuItem> Items { get; private set; }

        public event EventHandler ClickOutside;

        bool IMessageFilter.PreFilterMessage(ref Message m)
        {
            // WM_LBUTTONDOWN, WM_RBUTTONDOWN, WM_NCLBUTTONDOWN
            if (m.Msg == 0x201 || m.Msg == 0x204 || m.Msg == 0xA1)
            {
                var control = FromHandle(m.HWnd);
                if (control == null || control.FindForm() != this)
                {
                    HideOutside();
                }
            }
            return false;
        }

        protected override void SetVisibleCore(bool value)
        {
            if (value)
            {
                Arrange();
                Application.AddMessageFilter(this);
            }
            else
            {
                Application.RemoveMessageFilter(this);
            }
            base.SetVisibleCore(value);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            HideOutside();
        }

        private void HideOutside()
        {
            if (Visible)
            {
                Hide();
                if (ClickOutside != null)
                {
                    ClickOutside(this, EventArgs.Empty);
                }
            }
        }

        private void Arrange()
        {
            if (Controls.Count != Items.Count)
            {
                Controls.Clear();
                for (var i = 0; i < Items.Count; i++)
                {
                    var item = Items[i];
                    var button = new Button
                    {
                        Name = "menuItem" + i,
                        Text = item.Text,
                        FlatStyle = FlatStyle.Flat,
                        ForeColor = AMColors.Color1(),
                        TextAlign = ContentAlignment.MiddleLeft,
                        Bounds = new Rectangle(0, i * ItemHeight, 180, ItemHeight)
                    };
                    button.FlatAppearance.BorderSize = 0;
                    button.Click += (sender, e) =>
                    {
                        Hide();
                        item.PerformClick();
                    };
                    Controls.Add(button);
                }
                ClientSize = new Size(180, Math.Max(1, Items.Count) * ItemHeight);
            }

            // Right-aligned under the anchor button.
            var corner = _anchor.PointToScreen(new Point(_anchor.Width, _anchor.Height));
            Location = new Point(Math.Max(0, corner.X - Width), corner.Y);
        }
    }

    public static class HelpPopoutMenu
    {
        /// <summary>
        /// The standard help menu: one About item showing the program's name and version.
        /// </summary>
        public static PopOutMenuForm GetHelpPopoutMenu(TopMenuButton button, Form owner)
        {
            var menu = new PopOutMenuForm(button);
            var about = new PopOutMenuItem { Text = "About" };
            about.Click += (sender, e) => RadMessageBox.Show(owner,
                string.Format("{0}\nVersion {1}", Application.ProductName, Application.ProductVersion),
                "About", MessageBoxButtons.OK, RadMessageIcon.Info);
            menu.Items.Add(about);
            return menu;
        }
    }
}
