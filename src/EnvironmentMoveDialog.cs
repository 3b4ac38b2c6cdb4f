/*
 * Lets the user choose a DTAP chain to move an existing environment to. The label names the
 * environment and the first chain is preselected, though a caller may preselect another through
 * SelectedChain before showing the dialog. OK asks the chosen chain whether it can add the
 * environment and only then closes with DialogResult.OK. The environment itself is not changed
 * here, so the caller performs the move using SelectedChain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AutomationMachine.UI.Common;
using AutomationMachine.UI.Entities;
using Telerik.WinControls.UI;
using Environment = AutomationMachine.Data.Environment;

namespace EnvironmentManager
{
    /// <summary>
    /// Asks for the chain to move the environment to. The dialog only closes with OK once that
    /// chain accepts the environment.
    /// </summary>
    public class EnvironmentMoveDialog : RadForm
    {
        /// <summary>
        /// The environment offered to the chain; it is only checked here, never modified.
        /// </summary>
        private readonly Environment _environment;

        public EnvironmentMoveDialog(List<UIDtapChain> chains, Environment environment)
        {
            InitializeComponent();
            _environment = environment;
            dropDownChains.DataSource = chains;
            dropDownChains.DisplayMember = "Name";
            dropDownChains.SelectedValue = chains.FirstOrDefault();
            labelChain.Text = string.Format("Move \"{0}\" to DTAP chain:", environment.Name);
        }

        /// <summary>
        /// Setting it preselects that chain in the list.
        /// </summary>
        public UIDtapChain SelectedChain
        {
            get { return dropDownChains.SelectedValue as UIDtapChain; }
            set { dropDownChains.SelectedValue = value; }
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            try
            {
                // Throws with a message for the user when the chain cannot take the environment.
                if (SelectedChain.CanAddEnvironment(_environment, true))
                {
                    // Reached only when CanAddEnvironment returns true; a false result keeps the
                    // dialog open with no message.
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
        /// Cancel and Esc close with DialogResult.Cancel without asking the chain.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelChain = new Telerik.WinControls.UI.RadLabel();
            this.dropDownChains = new Telerik.WinControls.UI.RadDropDownList();
            this.buttonOk = new Telerik.WinControls.UI.RadButton();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.labelChain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownChains)).BeginInit();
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
            // 
            // dropDownChains
            // 
            this.dropDownChains.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.dropDownChains.Location = new System.Drawing.Point(12, 33);
            this.dropDownChains.Name = "dropDownChains";
            this.dropDownChains.Size = new System.Drawing.Size(300, 20);
            this.dropDownChains.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(156, 69);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(237, 69);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // EnvironmentMoveDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 105);
            this.Controls.Add(this.labelChain);
            this.Controls.Add(this.dropDownChains);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnvironmentMoveDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Move environment";
            ((System.ComponentModel.ISupportInitialize)(this.labelChain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownChains)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Telerik.WinControls.UI.RadLabel labelChain;
        private Telerik.WinControls.UI.RadDropDownList dropDownChains;
        private Telerik.WinControls.UI.RadButton buttonOk;
        private Telerik.WinControls.UI.RadButton buttonCancel;
    }
}
