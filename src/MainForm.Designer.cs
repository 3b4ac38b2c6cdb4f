namespace EnvironmentManager
{
    partial class MainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.topMenuButtonHelp = new AutomationMachine.UI.Controls.TopMenuButton();
            this.topMenuButtonOptions = new AutomationMachine.UI.Controls.TopMenuButton();
            this.radPanelContent = new Telerik.WinControls.UI.RadPanel();
            this.radSplitContainer1 = new Telerik.WinControls.UI.RadSplitContainer();
            this.splitPanel1 = new Telerik.WinControls.UI.SplitPanel();
            this.treeViewDtap = new Telerik.WinControls.UI.RadTreeView();
            this.splitPanel2 = new Telerik.WinControls.UI.SplitPanel();
            this.panelEditAdd = new Telerik.WinControls.UI.RadPanel();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.textBoxEnvName = new Telerik.WinControls.UI.RadTextBox();
            this.labelPrefix = new Telerik.WinControls.UI.RadLabel();
            this.textBoxPrefix = new Telerik.WinControls.UI.RadTextBox();
            this.labelType = new Telerik.WinControls.UI.RadLabel();
            this.comboBoxType = new Telerik.WinControls.UI.RadDropDownList();
            this.labelEnvTemplate = new Telerik.WinControls.UI.RadLabel();
            this.dropDownEnvTemplate = new Telerik.WinControls.UI.RadDropDownList();
            this.labelServAcc = new Telerik.WinControls.UI.RadLabel();
            this.textBoxLogin = new Telerik.WinControls.UI.RadTextBox();
            this.textBoxPassword = new Telerik.WinControls.UI.RadTextBox();
            this.labelDescription = new Telerik.WinControls.UI.RadLabel();
            this.textBoxDescription = new Telerik.WinControls.UI.RadTextBox();
            this.buttonSaveOk = new Telerik.WinControls.UI.RadButton();
            this.buttonCancel = new Telerik.WinControls.UI.RadButton();
            this.panelContents = new Telerik.WinControls.UI.RadPanel();
            this.nameValueLabelId = new AutomationMachine.UI.Controls.NameValueLabel();
            this.nameValueLabel1 = new AutomationMachine.UI.Controls.NameValueLabel();
            this.nameValueLabelVersion = new AutomationMachine.UI.Controls.NameValueLabel();
            this.namePrefixLabel = new AutomationMachine.UI.Controls.NameValueLabel();
            this.nameDescriptionLabel = new AutomationMachine.UI.Controls.NameValueLabel();
            this.labelStart = new Telerik.WinControls.UI.RadLabel();
            this.buttonStartGui = new Telerik.WinControls.UI.RadButton();
            this.buttonStartAdminApi = new Telerik.WinControls.UI.RadButton();
            this.buttonCreateShortcuts = new Telerik.WinControls.UI.RadButton();
            this.buttonCopy = new Telerik.WinControls.UI.RadButton();
            this.buttonMove = new Telerik.WinControls.UI.RadButton();
            this.buttonCompare = new Telerik.WinControls.UI.RadButton();
            this.labelItemName = new Telerik.WinControls.UI.RadLabel();
            this.panelTopButtons = new Telerik.WinControls.UI.RadPanel();
            this.buttonCreateDtapChain = new Telerik.WinControls.UI.RadButton();
            this.buttonCreateEnvironment = new Telerik.WinControls.UI.RadButton();
            this.buttonEdit = new Telerik.WinControls.UI.RadButton();
            this.buttonRemove = new Telerik.WinControls.UI.RadButton();
            this.toolTipEditAddValidation = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelContent)).BeginInit();
            this.radPanelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).BeginInit();
            this.radSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).BeginInit();
            this.splitPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeViewDtap)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).BeginInit();
            this.splitPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelEditAdd)).BeginInit();
            this.panelEditAdd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxEnvName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrefix)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelEnvTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownEnvTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelServAcc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPassword)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSaveOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContents)).BeginInit();
            this.panelContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStartGui)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStartAdminApi)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreateShortcuts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCopy)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCompare)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelItemName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelTopButtons)).BeginInit();
            this.panelTopButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreateDtapChain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreateEnvironment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // radPanel1
            // 
            this.radPanel1.Controls.Add(this.topMenuButtonHelp);
            this.radPanel1.Controls.Add(this.topMenuButtonOptions);
            this.radPanel1.Controls.Add(this.pictureBox1);
            this.radPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(784, 50);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::EnvironmentManager.Properties.Resources.logo_258x50_white;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(258, 50);
            // 
            // topMenuButtonHelp
            // 
            this.topMenuButtonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.topMenuButtonHelp.Location = new System.Drawing.Point(692, 5);
            this.topMenuButtonHelp.Name = "topMenuButtonHelp";
            this.topMenuButtonHelp.Size = new System.Drawing.Size(40, 40);
            this.topMenuButtonHelp.TabIndex = 1;
            // 
            // topMenuButtonOptions
            // 
            this.topMenuButtonOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.topMenuButtonOptions.Location = new System.Drawing.Point(738, 5);
            this.topMenuButtonOptions.Name = "topMenuButtonOptions";
            this.topMenuButtonOptions.Size = new System.Drawing.Size(40, 40);
            this.topMenuButtonOptions.TabIndex = 2;
            // 
            // radPanelContent
            // 
            this.radPanelContent.BackColor = System.Drawing.Color.White;
            this.radPanelContent.Controls.Add(this.radSplitContainer1);
            this.radPanelContent.Controls.Add(this.panelTopButtons);
            this.radPanelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radPanelContent.Location = new System.Drawing.Point(0, 50);
            this.radPanelContent.Name = "radPanelContent";
            this.radPanelContent.Size = new System.Drawing.Size(784, 511);
            this.radPanelContent.TabIndex = 1;
            // 
            // radSplitContainer1
            // 
            this.radSplitContainer1.Controls.Add(this.splitPanel1);
            this.radSplitContainer1.Controls.Add(this.splitPanel2);
            this.radSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radSplitContainer1.Location = new System.Drawing.Point(0, 40);
            this.radSplitContainer1.Name = "radSplitContainer1";
            this.radSplitContainer1.Size = new System.Drawing.Size(784, 471);
            this.radSplitContainer1.TabIndex = 1;
            // 
            // splitPanel1
            // 
            this.splitPanel1.Controls.Add(this.treeViewDtap);
            this.splitPanel1.Name = "splitPanel1";
            this.splitPanel1.Size = new System.Drawing.Size(260, 471);
            // 
            // treeViewDtap
            // 
            this.treeViewDtap.AllowDragDrop = true;
            this.treeViewDtap.AllowEdit = true;
            this.treeViewDtap.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewDtap.Name = "treeViewDtap";
            this.treeViewDtap.Size = new System.Drawing.Size(260, 471);
            this.treeViewDtap.SelectedNodeChanged += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeViewDtap_SelectedNodeChanged);
            this.treeViewDtap.NodeDataBound += new Telerik.WinControls.UI.RadTreeView.RadTreeViewEventHandler(this.treeViewDtap_NodeDataBound);
            this.treeViewDtap.ValueValidating += new System.EventHandler<Telerik.WinControls.UI.TreeNodeValidatingEventArgs>(this.treeViewDtap_ValueValidating);
            this.treeViewDtap.Edited += new System.EventHandler<Telerik.WinControls.UI.TreeNodeEditedEventArgs>(this.treeViewDtap_Edited);
            this.treeViewDtap.DragEnding += new System.EventHandler<Telerik.WinControls.UI.RadTreeViewDragCancelEventArgs>(this.treeViewDtap_DragEnding);
            this.treeViewDtap.DragOverNode += new System.EventHandler<Telerik.WinControls.UI.RadTreeViewDragCancelEventArgs>(this.treeViewDtap_DragOverNode);
            this.treeViewDtap.DragEnded += new System.EventHandler<Telerik.WinControls.UI.RadTreeViewDragEventArgs>(this.treeViewDtap_DragEnded);
            // 
            // splitPanel2
            // 
            this.splitPanel2.Controls.Add(this.panelEditAdd);
            this.splitPanel2.Controls.Add(this.panelContents);
            this.splitPanel2.Controls.Add(this.labelItemName);
            this.splitPanel2.Location = new System.Drawing.Point(264, 0);
            this.splitPanel2.Name = "splitPanel2";
            this.splitPanel2.Size = new System.Drawing.Size(520, 471);
            this.splitPanel2.TabIndex = 1;
            // 
            // panelEditAdd
            // 
            this.panelEditAdd.Controls.Add(this.labelName);
            this.panelEditAdd.Controls.Add(this.textBoxEnvName);
            this.panelEditAdd.Controls.Add(this.labelPrefix);
            this.panelEditAdd.Controls.Add(this.textBoxPrefix);
            this.panelEditAdd.Controls.Add(this.labelType);
            this.panelEditAdd.Controls.Add(this.comboBoxType);
            this.panelEditAdd.Controls.Add(this.labelEnvTemplate);
            this.panelEditAdd.Controls.Add(this.dropDownEnvTemplate);
            this.panelEditAdd.Controls.Add(this.labelServAcc);
            this.panelEditAdd.Controls.Add(this.textBoxLogin);
            this.panelEditAdd.Controls.Add(this.textBoxPassword);
            this.panelEditAdd.Controls.Add(this.labelDescription);
            this.panelEditAdd.Controls.Add(this.textBoxDescription);
            this.panelEditAdd.Controls.Add(this.buttonSaveOk);
            this.panelEditAdd.Controls.Add(this.buttonCancel);
            this.panelEditAdd.Location = new System.Drawing.Point(6, 40);
            this.panelEditAdd.Name = "panelEditAdd";
            this.panelEditAdd.Size = new System.Drawing.Size(410, 345);
            this.panelEditAdd.TabIndex = 2;
            this.panelEditAdd.Visible = false;
            // 
            // labelName
            // 
            this.labelName.Location = new System.Drawing.Point(5, 1);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(200, 18);
            this.labelName.Text = "Name:";
            // 
            // textBoxEnvName
            // 
            this.textBoxEnvName.Location = new System.Drawing.Point(7, 22);
            this.textBoxEnvName.Name = "textBoxEnvName";
            this.textBoxEnvName.Size = new System.Drawing.Size(396, 20);
            this.textBoxEnvName.TabIndex = 1;
            this.textBoxEnvName.TextChanged += new System.EventHandler(this.textBoxEnvName_TextChanged);
            // 
            // labelPrefix
            // 
            this.labelPrefix.Location = new System.Drawing.Point(5, 49);
            this.labelPrefix.Name = "labelPrefix";
            this.labelPrefix.Size = new System.Drawing.Size(200, 18);
            this.labelPrefix.TabIndex = 2;
            this.labelPrefix.Text = "Prefix:";
            // 
            // textBoxPrefix
            // 
            this.textBoxPrefix.Location = new System.Drawing.Point(7, 70);
            this.textBoxPrefix.Name = "textBoxPrefix";
            this.textBoxPrefix.Size = new System.Drawing.Size(396, 20);
            this.textBoxPrefix.TabIndex = 3;
            this.textBoxPrefix.TextChanged += new System.EventHandler(this.textBoxPrefix_TextChanged);
            // 
            // labelType
            // 
            this.labelType.Location = new System.Drawing.Point(5, 97);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(200, 18);
            this.labelType.TabIndex = 4;
            this.labelType.Text = "Type:";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(7, 118);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(396, 20);
            this.comboBoxType.TabIndex = 5;
            this.comboBoxType.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.comboBoxType_SelectedIndexChanged);
            // 
            // labelEnvTemplate
            // 
            this.labelEnvTemplate.Location = new System.Drawing.Point(5, 145);
            this.labelEnvTemplate.Name = "labelEnvTemplate";
            this.labelEnvTemplate.Size = new System.Drawing.Size(200, 18);
            this.labelEnvTemplate.TabIndex = 6;
            this.labelEnvTemplate.Text = "Template:";
            // 
            // dropDownEnvTemplate
            // 
            this.dropDownEnvTemplate.Location = new System.Drawing.Point(7, 166);
            this.dropDownEnvTemplate.Name = "dropDownEnvTemplate";
            this.dropDownEnvTemplate.Size = new System.Drawing.Size(396, 20);
            this.dropDownEnvTemplate.TabIndex = 7;
            // 
            // labelServAcc
            // 
            this.labelServAcc.Location = new System.Drawing.Point(5, 193);
            this.labelServAcc.Name = "labelServAcc";
            this.labelServAcc.Size = new System.Drawing.Size(300, 18);
            this.labelServAcc.TabIndex = 8;
            this.labelServAcc.Text = "Service account (login and password):";
            // 
            // textBoxLogin
            // 
            this.textBoxLogin.Location = new System.Drawing.Point(7, 214);
            this.textBoxLogin.Name = "textBoxLogin";
            this.textBoxLogin.Size = new System.Drawing.Size(199, 20);
            this.textBoxLogin.TabIndex = 9;
            this.textBoxLogin.TextChanged += new System.EventHandler(this.textBoxLogin_TextChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(212, 214);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(191, 20);
            this.textBoxPassword.TabIndex = 10;
            // 
            // labelDescription
            // 
            this.labelDescription.Location = new System.Drawing.Point(5, 241);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(200, 18);
            this.labelDescription.TabIndex = 11;
            this.labelDescription.Text = "Description:";
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Location = new System.Drawing.Point(7, 262);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(396, 44);
            this.textBoxDescription.TabIndex = 12;
            // 
            // buttonSaveOk
            // 
            this.buttonSaveOk.Location = new System.Drawing.Point(247, 315);
            this.buttonSaveOk.Name = "buttonSaveOk";
            this.buttonSaveOk.Size = new System.Drawing.Size(75, 24);
            this.buttonSaveOk.TabIndex = 13;
            this.buttonSaveOk.Text = "Save";
            this.buttonSaveOk.Click += new System.EventHandler(this.buttonSaveOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(328, 315);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.nameValueLabelId);
            this.panelContents.Controls.Add(this.nameValueLabel1);
            this.panelContents.Controls.Add(this.nameValueLabelVersion);
            this.panelContents.Controls.Add(this.namePrefixLabel);
            this.panelContents.Controls.Add(this.nameDescriptionLabel);
            this.panelContents.Controls.Add(this.labelStart);
            this.panelContents.Controls.Add(this.buttonStartGui);
            this.panelContents.Controls.Add(this.buttonStartAdminApi);
            this.panelContents.Controls.Add(this.buttonCreateShortcuts);
            this.panelContents.Controls.Add(this.buttonCopy);
            this.panelContents.Controls.Add(this.buttonMove);
            this.panelContents.Controls.Add(this.buttonCompare);
            this.panelContents.Location = new System.Drawing.Point(6, 40);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new System.Drawing.Size(508, 250);
            this.panelContents.TabIndex = 1;
            // 
            // nameValueLabelId
            // 
            this.nameValueLabelId.Location = new System.Drawing.Point(3, 3);
            this.nameValueLabelId.Name = "nameValueLabelId";
            this.nameValueLabelId.Size = new System.Drawing.Size(500, 22);
            // 
            // nameValueLabel1
            // 
            this.nameValueLabel1.Location = new System.Drawing.Point(3, 28);
            this.nameValueLabel1.Name = "nameValueLabel1";
            this.nameValueLabel1.Size = new System.Drawing.Size(500, 22);
            this.nameValueLabel1.TabIndex = 1;
            // 
            // nameValueLabelVersion
            // 
            this.nameValueLabelVersion.Label = "Version:";
            this.nameValueLabelVersion.Location = new System.Drawing.Point(3, 53);
            this.nameValueLabelVersion.Name = "nameValueLabelVersion";
            this.nameValueLabelVersion.Size = new System.Drawing.Size(500, 22);
            this.nameValueLabelVersion.TabIndex = 2;
            // 
            // namePrefixLabel
            // 
            this.namePrefixLabel.Label = "Prefix:";
            this.namePrefixLabel.Location = new System.Drawing.Point(3, 78);
            this.namePrefixLabel.Name = "namePrefixLabel";
            this.namePrefixLabel.Size = new System.Drawing.Size(500, 22);
            this.namePrefixLabel.TabIndex = 3;
            // 
            // nameDescriptionLabel
            // 
            this.nameDescriptionLabel.Label = "Description:";
            this.nameDescriptionLabel.Location = new System.Drawing.Point(3, 103);
            this.nameDescriptionLabel.Name = "nameDescriptionLabel";
            this.nameDescriptionLabel.Size = new System.Drawing.Size(500, 22);
            this.nameDescriptionLabel.TabIndex = 4;
            // 
            // labelStart
            // 
            this.labelStart.Location = new System.Drawing.Point(3, 140);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new System.Drawing.Size(100, 18);
            this.labelStart.TabIndex = 5;
            this.labelStart.Text = "Start:";
            // 
            // buttonStartGui
            // 
            this.buttonStartGui.Image = global::EnvironmentManager.Properties.Resources.mini_am;
            this.buttonStartGui.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStartGui.Location = new System.Drawing.Point(3, 162);
            this.buttonStartGui.Name = "buttonStartGui";
            this.buttonStartGui.Size = new System.Drawing.Size(130, 30);
            this.buttonStartGui.TabIndex = 6;
            this.buttonStartGui.Text = "AM GUI";
            this.buttonStartGui.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStartGui.Click += new System.EventHandler(this.ButtonStartGuiClick);
            // 
            // buttonStartAdminApi
            // 
            this.buttonStartAdminApi.Image = global::EnvironmentManager.Properties.Resources.mini_admin_api;
            this.buttonStartAdminApi.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonStartAdminApi.Location = new System.Drawing.Point(139, 162);
            this.buttonStartAdminApi.Name = "buttonStartAdminApi";
            this.buttonStartAdminApi.Size = new System.Drawing.Size(130, 30);
            this.buttonStartAdminApi.TabIndex = 7;
            this.buttonStartAdminApi.Text = "Admin API";
            this.buttonStartAdminApi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonStartAdminApi.Click += new System.EventHandler(this.ButtonStartAdminApiClick);
            // 
            // buttonCreateShortcuts
            // 
            this.buttonCreateShortcuts.Image = global::EnvironmentManager.Properties.Resources.shortcut;
            this.buttonCreateShortcuts.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCreateShortcuts.Location = new System.Drawing.Point(275, 162);
            this.buttonCreateShortcuts.Name = "buttonCreateShortcuts";
            this.buttonCreateShortcuts.Size = new System.Drawing.Size(130, 30);
            this.buttonCreateShortcuts.TabIndex = 8;
            this.buttonCreateShortcuts.Text = "Create shortcuts";
            this.buttonCreateShortcuts.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCreateShortcuts.Click += new System.EventHandler(this.ButtonCreateShortcutsClick);
            // 
            // buttonCopy
            // 
            this.buttonCopy.Image = global::EnvironmentManager.Properties.Resources.copy_environment;
            this.buttonCopy.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCopy.Location = new System.Drawing.Point(3, 210);
            this.buttonCopy.Name = "buttonCopy";
            this.buttonCopy.Size = new System.Drawing.Size(130, 30);
            this.buttonCopy.TabIndex = 9;
            this.buttonCopy.Text = "Copy";
            this.buttonCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCopy.Click += new System.EventHandler(this.ButtonCopyClick);
            // 
            // buttonMove
            // 
            this.buttonMove.Image = global::EnvironmentManager.Properties.Resources.move;
            this.buttonMove.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonMove.Location = new System.Drawing.Point(139, 210);
            this.buttonMove.Name = "buttonMove";
            this.buttonMove.Size = new System.Drawing.Size(130, 30);
            this.buttonMove.TabIndex = 10;
            this.buttonMove.Text = "Move";
            this.buttonMove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonMove.Click += new System.EventHandler(this.ButtonMoveClick);
            // 
            // buttonCompare
            // 
            this.buttonCompare.Image = global::EnvironmentManager.Properties.Resources.compare;
            this.buttonCompare.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCompare.Location = new System.Drawing.Point(275, 210);
            this.buttonCompare.Name = "buttonCompare";
            this.buttonCompare.Size = new System.Drawing.Size(130, 30);
            this.buttonCompare.TabIndex = 11;
            this.buttonCompare.Text = "Compare";
            this.buttonCompare.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCompare.Click += new System.EventHandler(this.buttonCompare_Click);
            // 
            // labelItemName
            // 
            this.labelItemName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelItemName.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelItemName.Location = new System.Drawing.Point(8, 8);
            this.labelItemName.Name = "labelItemName";
            this.labelItemName.Size = new System.Drawing.Size(504, 26);
            // 
            // panelTopButtons
            // 
            this.panelTopButtons.Controls.Add(this.buttonCreateDtapChain);
            this.panelTopButtons.Controls.Add(this.buttonCreateEnvironment);
            this.panelTopButtons.Controls.Add(this.buttonEdit);
            this.panelTopButtons.Controls.Add(this.buttonRemove);
            this.panelTopButtons.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopButtons.Name = "panelTopButtons";
            this.panelTopButtons.Size = new System.Drawing.Size(784, 40);
            // 
            // buttonCreateDtapChain
            // 
            this.buttonCreateDtapChain.Image = global::EnvironmentManager.Properties.Resources.add_dtap_folder;
            this.buttonCreateDtapChain.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCreateDtapChain.Location = new System.Drawing.Point(5, 5);
            this.buttonCreateDtapChain.Name = "buttonCreateDtapChain";
            this.buttonCreateDtapChain.Size = new System.Drawing.Size(150, 30);
            this.buttonCreateDtapChain.Text = "Create DTAP chain";
            this.buttonCreateDtapChain.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCreateDtapChain.Click += new System.EventHandler(this.ButtonCreateDtapChainClick);
            // 
            // buttonCreateEnvironment
            // 
            this.buttonCreateEnvironment.Image = global::EnvironmentManager.Properties.Resources.add_environment;
            this.buttonCreateEnvironment.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCreateEnvironment.Location = new System.Drawing.Point(161, 5);
            this.buttonCreateEnvironment.Name = "buttonCreateEnvironment";
            this.buttonCreateEnvironment.Size = new System.Drawing.Size(150, 30);
            this.buttonCreateEnvironment.TabIndex = 1;
            this.buttonCreateEnvironment.Text = "Create environment";
            this.buttonCreateEnvironment.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonCreateEnvironment.Click += new System.EventHandler(this.ButtonCreateEnvironmentClick);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Image = global::EnvironmentManager.Properties.Resources.pencil;
            this.buttonEdit.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEdit.Location = new System.Drawing.Point(317, 5);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(90, 30);
            this.buttonEdit.TabIndex = 2;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonEdit.Click += new System.EventHandler(this.ButtonEditClick);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Image = global::EnvironmentManager.Properties.Resources.@remove;
            this.buttonRemove.ImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonRemove.Location = new System.Drawing.Point(413, 5);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(90, 30);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemoveClick);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.radPanelContent);
            this.Controls.Add(this.radPanel1);
            this.Icon = global::EnvironmentManager.Properties.Resources.AMGUI;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Environment Manager";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanelContent)).EndInit();
            this.radPanelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radSplitContainer1)).EndInit();
            this.radSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel1)).EndInit();
            this.splitPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeViewDtap)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel2)).EndInit();
            this.splitPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelEditAdd)).EndInit();
            this.panelEditAdd.ResumeLayout(false);
            this.panelEditAdd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxEnvName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelPrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPrefix)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelEnvTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dropDownEnvTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelServAcc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxPassword)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonSaveOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelContents)).EndInit();
            this.panelContents.ResumeLayout(false);
            this.panelContents.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.labelStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStartGui)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonStartAdminApi)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreateShortcuts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCopy)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonMove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCompare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelItemName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelTopButtons)).EndInit();
            this.panelTopButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreateDtapChain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonCreateEnvironment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonRemove)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
