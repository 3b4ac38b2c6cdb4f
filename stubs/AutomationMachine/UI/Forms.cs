// Stands in for the vendor framework's settings and copy forms: LicenseManagerForm,
// MediaLocationForm, AMControlsFactory (AutomationMachine.UI.Controls) and the copy wizard it
// creates (AutomationMachine.UI.Controls.AMWizards).
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using AutomationMachine.Data;
using AutomationMachine.Data.Types;
using AutomationMachine.UI.Common;
using AutomationMachine.UI.Controls.AMWizards;
using AutomationMachine.UI.Data;
using Environment = AutomationMachine.Data.Environment;

namespace AutomationMachine.UI.Controls
{
    /// <summary>
    /// Shows the stored licence and hands a pasted one to the callback, showing its refusal.
    /// </summary>
    public class LicenseManagerForm : Form
    {
        private readonly Action<string> _applyLicense;
        private readonly TextBox textBoxLicense;
        private readonly TextBox textBoxNewLicense;
        private readonly System.Windows.Forms.Label labelResult;

        public LicenseManagerForm(Action<string> applyLicense)
        {
            _applyLicense = applyLicense;
            ControlPlacer.SetUp(this, "LicenseManagerForm", "License Manager", 460, 330);
            ControlPlacer.Place(this, new System.Windows.Forms.Label(), "labelLicense", "Current licence:", 12, 12, 436, 18);
            textBoxLicense = ControlPlacer.Place(this, new TextBox { Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Vertical }, "textBoxLicense", "", 12, 32, 436, 80);
            ControlPlacer.Place(this, new System.Windows.Forms.Label(), "labelNewLicense", "Paste a new licence:", 12, 120, 436, 18);
            textBoxNewLicense = ControlPlacer.Place(this, new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical }, "textBoxNewLicense", "", 12, 140, 436, 100);
            labelResult = ControlPlacer.Place(this, new System.Windows.Forms.Label { ForeColor = Color.Firebrick }, "labelResult", "", 12, 246, 436, 40);
            ControlPlacer.Place(this, new Button(), "buttonApply", "Apply", 286, 294, 78, 26).Click += ButtonApplyClick;
            CancelButton = ControlPlacer.Place(this, new Button { DialogResult = DialogResult.Cancel }, "buttonClose", "Close", 370, 294, 78, 26);
        }

        public string License
        {
            get { return textBoxLicense.Text; }
            set { textBoxLicense.Text = value; }
        }

        private void ButtonApplyClick(object sender, EventArgs e)
        {
            try
            {
                _applyLicense(textBoxNewLicense.Text);
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                labelResult.Text = exception.Message;
            }
        }
    }

    /// <summary>
    /// Edits the media location kept in the share's configuration.
    /// </summary>
    public class MediaLocationForm : Form
    {
        private readonly string _share;
        private readonly TextBox textBoxMediaLocation;
        private readonly System.Windows.Forms.Label labelResult;

        public MediaLocationForm()
        {
            _share = EnvironmentDataManager.ReadSharePath();
            ControlPlacer.SetUp(this, "MediaLocationForm", "Media Location", 460, 130);
            ControlPlacer.Place(this, new System.Windows.Forms.Label(), "labelMediaLocation", "Media location:", 12, 12, 436, 18);
            textBoxMediaLocation = ControlPlacer.Place(this, new TextBox(), "textBoxMediaLocation", EnvironmentDataManager.ReadSetting(_share, "MediaLocation") ?? "", 12, 32, 436, 22);
            labelResult = ControlPlacer.Place(this, new System.Windows.Forms.Label { ForeColor = Color.Firebrick }, "labelResult", "", 12, 60, 436, 30);
            AcceptButton = ControlPlacer.Place(this, new Button(), "buttonSave", "Save", 286, 94, 78, 26);
            ((Button)AcceptButton).Click += ButtonSaveClick;
            CancelButton = ControlPlacer.Place(this, new Button { DialogResult = DialogResult.Cancel }, "buttonCancel", "Cancel", 370, 94, 78, 26);
        }

        private void ButtonSaveClick(object sender, EventArgs e)
        {
            var location = textBoxMediaLocation.Text.Trim();
            if (location.Length == 0)
            {
                labelResult.Text = "The media location must not be empty.";
                return;
            }
            EnvironmentDataManager.WriteSetting(_share, "MediaLocation", location);
            DialogResult = DialogResult.OK;
        }
    }

    public static class AMControlsFactory
    {
        /// <summary>
        /// A wizard copying the item from the current environment (UIDataController) to the
        /// destination.
        /// </summary>
        public static CopyWizard CreateWizardController(IAMObject item, Environment destination)
        {
            return new CopyWizard(item, destination);
        }
    }

    internal static class ControlPlacer
    {
        internal static void SetUp(Form form, string name, string text, int width, int height)
        {
            form.Name = name;
            form.Text = text;
            form.ClientSize = new Size(width, height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }

        internal static T Place<T>(Control parent, T control, string name, string text, int x, int y, int width, int height) where T : Control
        {
            control.Name = name;
            control.Text = text;
            control.Bounds = new Rectangle(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }
    }
}

namespace AutomationMachine.UI.Controls.AMWizards
{
    /// <summary>
    /// Copies one content item into the destination environment, replacing the item with the same Id.
    /// </summary>
    public class CopyWizard : Form
    {
        private readonly IAMObject _item;
        private readonly Guid _sourceId;
        private readonly Environment _destination;

        internal CopyWizard(IAMObject item, Environment destination)
        {
            _item = item;
            _destination = destination;
            _sourceId = UIDataController.Controller.EnvironmentId;
            var source = new EnvironmentDataManager().Environments.FirstOrDefault(e => e.Id == _sourceId);
            var versionObject = item as IAMVersionObject;
            ControlPlacer.SetUp(this, "CopyWizard", "Copy wizard", 420, 150);
            ControlPlacer.Place(this, new System.Windows.Forms.Label(), "labelSummary",
                string.Format("Copy \"{0}\" version {1}\nfrom environment \"{2}\"\nto environment \"{3}\".",
                    item.Name, versionObject != null ? versionObject.Version.ToString() : "-",
                    source != null ? source.Name : _sourceId.ToString(), destination.Name), 12, 12, 396, 90);
            AcceptButton = ControlPlacer.Place(this, new Button(), "buttonFinish", "Finish", 246, 114, 78, 26);
            ((Button)AcceptButton).Click += ButtonFinishClick;
            CancelButton = ControlPlacer.Place(this, new Button { DialogResult = DialogResult.Cancel }, "buttonCancel", "Cancel", 330, 114, 78, 26);
        }

        public void ShowWizard()
        {
            ShowDialog();
        }

        private void ButtonFinishClick(object sender, EventArgs e)
        {
            try
            {
                var share = EnvironmentDataManager.ReadSharePath();
                var element = XDocument.Load(EnvironmentDataManager.ContentFile(share, _sourceId)).Root.Elements()
                    .First(x => (Guid)x.Attribute("Id") == _item.Id);
                var targetFile = EnvironmentDataManager.ContentFile(share, _destination.Id);
                var target = File.Exists(targetFile)
                    ? XDocument.Load(targetFile)
                    : new XDocument(new XElement("Content", new XAttribute("Version", _destination.Version)));
                target.Root.Elements().Where(x => (Guid)x.Attribute("Id") == _item.Id).Remove();
                target.Root.Add(new XElement(element));
                target.Save(targetFile);
                DialogResult = DialogResult.OK;
            }
            catch (Exception exception)
            {
                AMMessageBox.ShowErrorMessage(exception);
            }
        }
    }
}
