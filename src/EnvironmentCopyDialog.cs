/*
 * Lets the user pick a target chain and edit the name and prefix for a copy of a given
 * environment, with the name prefilled as a resource prefix plus the template name. Pressing OK
 * builds the copy, runs the caller's validate callback and then the chain's CanAddEnvironment.
 * Only when both pass are EnvironmentCopy and DialogResult set, so a caller reads EnvironmentCopy
 * and SelectedChain after ShowDialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AutomationMachine.UI.Common;
using AutomationMachine.UI.Entities;
using EnvironmentManager.Properties;
using Telerik.WinControls.UI;
using Environment = AutomationMachine.Data.Environment;

namespace EnvironmentManager
{
    /// <summary>
    /// Asks for the target chain, name and prefix of a copy of the template environment. The
    /// dialog only closes with OK once the copy passes validate and the chain's type check.
    /// </summary>
    public class EnvironmentCopyDialog : RadForm
    {
        private readonly Environment _template;
        /// <summary>
        /// Called with the new copy and true; it rejects by throwing, and it runs before the chain
        /// check.
        /// </summary>
        private readonly Action<Environment, bool> _validate;

        public EnvironmentCopyDialog(List<UIDtapChain> chains, Environment template, Action<Environment, bool> validate)
        {
            InitializeComponent();
            _template = template;
            _validate = validate;
            dropDownChains.DataSource = chains;
            dropDownChains.DisplayMember = "Name";
            // Selects the first chain, or null when the list is empty.
            dropDownChains.SelectedValue = chains.FirstOrDefault();
            textBoxName.Text = Resources.EnvironmentCopyDialog_CopyPrefix + template.Name;
        }

        /// <summary>
        /// Stays null until OK passes both checks.
        /// </summary>
        public Environment EnvironmentCopy { get; private set; }

        public UIDtapChain SelectedChain
        {
            // Null when nothing is selected.
            get { return dropDownChains.SelectedValue as UIDtapChain; }
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // Only the files are copied later; type, description and version come from the
            // template here, and the copy gets its own Id.
            var copy = new Environment
            {
                Id = Guid.NewGuid(),
                Name = textBoxName.Text.Trim(),
                Prefix = textBoxPrefix.Text.Trim(),
                Type = _template.Type,
                Description = _template.Description,
                Version = _template.Version
            };
            try
            {
                // Both checks throw with a message for the user; the dialog then stays open.
                _validate(copy, true);
                // A false result without an exception leaves the dialog open and shows no message.
                if (SelectedChain.CanAddEnvironment(copy, true))
                {
                    EnvironmentCopy = copy;
                    DialogResult = DialogResult.OK;
                }
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowWarningMessage(exception.Message);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Enter runs ButtonOkClick through AcceptButton; Cancel and Esc close with
        /// DialogResult.Cancel and skip both checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelChain = new Telerik.WinControls.UI.RadLabel();
            this.dropDownChains = new Telerik.WinControls.UI.RadDropDownList();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.textBoxName = new Telerik.WinControls.UI.RadTextBox();
            this.labelPrefix = new Telerik.WinControls.UI.RadLabel();
            this.textBoxPrefix = new Telerik.WinControls.UI.RadTextBox();
            this.buttonOk = new Telerik.WinControls.UI.RadButton();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelChain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownChains)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // labelChain
            // 
            this.labelChain.Location = new System.Drawing.Point(12, 12);
            this.labelChain.Name = "labelChain";
            this.labelChain.Size = new System.Drawing.Size(300, 18);
            this.labelChain.Text = "Target DTAP chain:";
            // 
            // dropDownChains
            // 
            this.dropDownChains.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.dropDownChains.Location = new System.Drawing.Point(12, 33);
            this.dropDownChains.Name = "dropDownChains";
            this.dropDownChains.Size = new System.Drawing.Size(300, 20);
            this.dropDownChains.TabIndex = 1;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(12, 60);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(300, 18);
            this.labelName.TabIndex = 2;
            this.labelName.Text = "Name:";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(12, 81);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(300, 20);
            this.textBoxName.TabIndex = 3;
            // 
            // labelPrefix
            // 
            this.labelPrefix.Location = new System.Drawing.Point(12, 108);
            this.labelPrefix.Name = "labelPrefix";
            this.labelPrefix.Size = new System.Drawing.Size(300, 18);
            this.labelPrefix.TabIndex = 4;
            this.labelPrefix.Text = "Prefix:";
            // 
            // textBoxPrefix
            // 
            this.textBoxPrefix.Location = new System.Drawing.Point(12, 129);
            this.textBoxPrefix.Name = "textBoxPrefix";
            this.textBoxPrefix.Size = new System.Drawing.Size(300, 20);
            this.textBoxPrefix.TabIndex = 5;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(156, 165);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 6;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(237, 165);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            // 
            // EnvironmentCopyDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 201);
            this.Controls.Add(this.labelChain);
            this.Controls.Add(this.dropDownChains);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelPrefix);
            this.Controls.Add(this.textBoxPrefix);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnvironmentCopyDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Copy environment";
            ((System.ComponentModel.ISupportInitialize)(this.labelChain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownChains)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel labelChain;
        private Telerik.WinControls.UI.RadDropDownList dropDownChains;
        private Telerik.WinControls.UI.RadLabel labelName;
        private Telerik.WinControls.UI.RadTextBox textBoxName;
        private Telerik.WinControls.UI.RadLabel labelPrefix;
        private Telerik.WinControls.UI.RadTextBox textBoxPrefix;
        private Telerik.WinControls.UI.RadButton buttonOk;
        private Telerik.WinControls.UI.RadButton buttonCancel;
    }
}
