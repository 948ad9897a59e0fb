/*
 * A modal Windows Forms dialog that exports folders from an Outlook PST file opened with
 * Aspose.Email. The constructor copies the caller's folder tree, and checkbox handlers push each
 * check change down the copy. Export is started by buttonExport_Click, which runs its validations
 * in order, resets hasCheckedFolders and sets it with MarkCheckedFolders, and may set isTrial
 * through the license dialogs. It then calls StartExport, which shows ExportOptionsDialog and
 * passes every form setting to ExportProgressDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Outlook.Pst;
using Aspose.Email.Outlook;
using Aspose.Email.Mail;
using TreeksLicensingLibrary2.EasyIntegration;

namespace BridaDor
{
	/// <summary>
	/// The caller reads the outcome from DialogResult: Cancel sets it and closes the form, while a
	/// finished export only shows a message box and leaves the form open.
	/// </summary>
	public sealed class PstExportForm : Form
	{
        private System.Windows.Forms.ImageList imageListMenu;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem7;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.ImageList imageListTree;
        /// <summary>
        /// Shared between buttonExport_Click and StartExport. Only MarkCheckedFolders sets it to
        /// true, and only buttonExport_Click resets it to false.
        /// </summary>
        bool hasCheckedFolders = false;
        /// <summary>
        /// Starts false and is set true on both branches of the license-dialog path. Nothing resets
        /// it, so later clicks on the same form still pass true to the export.
        /// </summary>
        bool isTrial = false;
        /// <summary>
        /// AfterCheck adds a name every time a node's check state changes, so duplicates build up.
        /// For example, one click on a parent with two children adds three entries.
        /// </summary>
        List<string> checkedNodeNames = new List<string>();
        FolderInfo rootFolder;
        string folderPath;
        PersonalStorage personalStorage;
        /// <summary>
        /// Built by a field initializer, so it exists before the constructor body runs. Only its
        /// MyLicense property is read, in buttonExport_Click.
        /// </summary>
        TLLInterface licenseInterface = new TLLInterface(LicenseKeyProvider.bhp(), StringLookup.avd(-1998034733));
        private Panel panelTop;
        private RadioButton radioSelectedFolders;
        private RadioButton radioAllFolders;
        private SplitContainer splitContainer;
        private TreeView treeViewFolders;
        private SaveFileDialog saveFileDialog;
        private GroupBox groupBoxTarget;
        private RadioButton radioPrimary;
        private TextBox textPrimaryName;
        private Button buttonCancel;
        private Button buttonExport;
        private GroupBox groupBoxOutput;
        private Label labelOutputFolder;
        private CheckBox checkSaveOutput;
        private CheckBox checkDateFilter;
        private GroupBox groupBoxDateFilter;
        private Label labelTo;
        private Label labelFrom;
        private DateTimePicker dateTo;
        private DateTimePicker dateFrom;
        private PictureBox pictureBrowse;
        private TextBox textOutputFolder;
        private RadioButton radioAlternate;
        private CheckBox checkPrimaryName;
        private CheckBox checkAlternateName;
        private TextBox textAlternateName;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The supplied tree must have at least one root node, or the Nodes[0] access below throws.
        /// </summary>
        public PstExportForm(TreeView tree, Aspose.Email.Outlook.Pst.FolderInfo rootFolderInfo, string folderPath, PersonalStorage rawPersonal)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();

            rootFolder = rootFolderInfo;
            this.folderPath = folderPath;
            personalStorage = rawPersonal;

            treeViewFolders.Nodes.Clear();
            // TreeNode.Clone copies the whole subtree, so checking nodes here never changes the
            // caller's tree.
            treeViewFolders.Nodes.Add((TreeNode)tree.Nodes[0].Clone());
            treeViewFolders.Nodes[0].ImageIndex = 0;
            treeViewFolders.Nodes[0].SelectedImageIndex = 0;
            treeViewFolders.Nodes[0].Expand();
            try
            {
                // When the root has fewer than two children, Nodes[1] throws. The empty catch lets
                // the form open anyway, with only the first level expanded.
                treeViewFolders.Nodes[0].Nodes[1].ExpandAll();
            }
            catch (Exception)
            {

            }
            // This matches radioAllFolders, which starts checked. If the cloned root was
            // unchecked, this raises AfterCheck, which cascades the check to every descendant.
            treeViewFolders.Nodes[0].Checked = true;
		}

        /// <summary>
        /// Setting DialogResult on a form shown modally closes it.
        /// </summary>
        void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Sets hasCheckedFolders to true if any node at or below this one has at least one checked
        /// child. A checked node with no checked children does not count by itself. The flag is
        /// never set back to false here; buttonExport_Click clears it before each pass.
        /// </summary>
        void MarkCheckedFolders(TreeNode node)
        {
            // Counts only direct children. A checked leaf with no children adds nothing, even if
            // it is checked itself.
            int checkedChildren = 0;
            bool hasChildren = node.Nodes.Count > 0;
            if (hasChildren)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Checked)
                    {
                        checkedChildren++;
                    }
                }
            }

            // Recursion visits every subtree whatever its own state. For example, root unchecked,
            // child A unchecked and grandchild A1 checked gives a count of 1 at A, so the flag
            // becomes true.
            bool hasSubFolders = node.Nodes.Count > 0;
            if (hasSubFolders)
            {
                foreach (TreeNode folder in node.Nodes)
                {
                    MarkCheckedFolders(folder);
                }
            }
            bool anyChecked = checkedChildren > 0;
            if (anyChecked)
            {
                hasCheckedFolders = true;
            }
        }

        /// <summary>
        /// Setting child.Checked raises AfterCheck again for that child, so the cascade reaches
        /// every descendant. A child gets the event only when its value actually changes.
        /// </summary>
        void treeViewFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode child in e.Node.Nodes)
            {
                child.Checked = e.Node.Checked;
            }
            checkedNodeNames.Add(e.Node.Name);
        }

        void radioAllFolders_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share panelTop, so this runs on check and on uncheck. Choosing All
            // checks and locks the whole tree, while choosing Selected unchecks everything and
            // unlocks it.
            treeViewFolders.Nodes[0].Checked = radioAllFolders.Checked;
            treeViewFolders.Enabled = !radioAllFolders.Checked;
        }

        void radioSelectedFolders_CheckedChanged(object sender, EventArgs e)
        {
        }

        void checkDateFilter_CheckedChanged(object sender, EventArgs e)
        {
            groupBoxDateFilter.Enabled = checkDateFilter.Checked;
        }

        void buttonExport_Click(object sender, EventArgs e)
        {
            // The flag must be computed before the checks below, because the last check relies on
            // it. It is cleared first, so a selection from an earlier click does not count.
            hasCheckedFolders = false;
            MarkCheckedFolders(treeViewFolders.Nodes[0]);

            // Checks are tried in order: primary name, alternate name, output folder, folder
            // selection, license. The first one that fails shows its message and stops. The name
            // check compares with the empty string only, so whitespace passes.
            if (checkPrimaryName.Checked && textPrimaryName.Text == string.Empty)
            {
                MessageBox.Show(StringLookup.avd(-1998036961), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textPrimaryName.Focus();
            }
            else if (checkAlternateName.Checked && textAlternateName.Text == string.Empty)
            {
                MessageBox.Show(StringLookup.avd(-1998036961), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                textAlternateName.Focus();
            }
            else if (checkSaveOutput.Checked && (textOutputFolder.Text == string.Empty || textOutputFolder.Text == null))
            {
                MessageBox.Show(StringLookup.avd(-1998036542), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (!(hasCheckedFolders))
            {
                MessageBox.Show(StringLookup.avd(-1998044967), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
            }
            else if (licenseInterface.MyLicense == null || licenseInterface.MyLicense.IsDemo)
            {
                LicenseDialog formTrial = new LicenseDialog();

                if (formTrial.ShowDialog() == DialogResult.OK)
                {
                    if (formTrial.px())
                    {
                        isTrial = true;
                        StartExport();
                    }
                    else
                    {
                        isTrial = true;
                        LicenseInfoDialog formActivation1 = new LicenseInfoDialog();
                        formActivation1.ShowDialog();
                    }
                }
            }
            else
            {
                // With a full license, isTrial keeps whatever value earlier clicks left.
                StartExport();
            }
        }

        /// <summary>
        /// Nothing runs unless ExportOptionsDialog returns OK. Its GetEwsClient result goes
        /// straight into the progress dialog.
        /// </summary>
        void StartExport()
        {
            ExportOptionsDialog optionsDialog = new ExportOptionsDialog();

            if (optionsDialog.ShowDialog() == DialogResult.OK)
            {
                ExportProgressDialog progressDialog = null;
                string mailboxName = string.Empty;

                // The primary name wins when both boxes are checked. For example, primary "a" and
                // alternate "b" both checked gives "a"; neither checked leaves the name empty.
                if (checkPrimaryName.Checked || checkAlternateName.Checked)
                {
                    mailboxName = checkPrimaryName.Checked ? textPrimaryName.Text : textAlternateName.Text;
                }

                if (radioAllFolders.Checked)
                {
                    // The date values and the output folder text are passed even when their
                    // checkboxes are off; the accompanying flags say whether to use them. Only the
                    // first lookup key differs from the selected-folders call.
                    progressDialog = new ExportProgressDialog(optionsDialog.GetEwsClient(), personalStorage, treeViewFolders, folderPath, StringLookup.avd(-1998045032), StringLookup.avd(-1998045042), isTrial, radioPrimary.Checked, mailboxName, checkDateFilter.Checked, dateFrom.Value, dateTo.Value, checkSaveOutput.Checked, textOutputFolder.Text,radioAlternate.Checked);

                    // Any result other than OK, including cancel, shows the second message.
                    if (progressDialog.ShowDialog() == DialogResult.OK)
                    {
                        MessageBox.Show(StringLookup.avd(-1998044994), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(StringLookup.avd(-1998036632), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else if (radioSelectedFolders.Checked)
                {
                    // The check is repeated here, but the flag can only become true, so it cannot
                    // undo the result of the pass in buttonExport_Click.
                    MarkCheckedFolders(treeViewFolders.Nodes[0]);

                    if (hasCheckedFolders)
                    {
                        progressDialog = new ExportProgressDialog(optionsDialog.GetEwsClient(), personalStorage, treeViewFolders, folderPath, StringLookup.avd(-1998045058), StringLookup.avd(-1998045042), isTrial, radioPrimary.Checked, mailboxName, checkDateFilter.Checked, dateFrom.Value, dateTo.Value, checkSaveOutput.Checked, textOutputFolder.Text, radioAlternate.Checked);

                        if (progressDialog.ShowDialog() == DialogResult.OK)
                        {
                            MessageBox.Show(StringLookup.avd(-1998044994), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show(StringLookup.avd(-1998036632), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    else
                    {
                        MessageBox.Show(StringLookup.avd(-1998045073), StringLookup.avd(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }

                // A modal dialog is not disposed when it closes, so it is released here.
                if (progressDialog != null)
                {
                    progressDialog.Dispose();
                }
            }
            // The options dialog is disposed whether or not it returned OK.
            optionsDialog.Dispose();
        }

        void checkSaveOutput_CheckedChanged(object sender, EventArgs e)
        {
            textOutputFolder.Enabled = checkSaveOutput.Checked;
            pictureBrowse.Enabled = checkSaveOutput.Checked;
        }

        /// <summary>
        /// textOutputFolder is read-only, so this dialog is the only way the user can set the
        /// folder.
        /// </summary>
        void pictureBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                textOutputFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        void checkPrimaryName_CheckedChanged(object sender, EventArgs e)
        {
            textPrimaryName.Enabled = checkPrimaryName.Checked;
        }

        void checkAlternateName_CheckedChanged(object sender, System.EventArgs e)
        {
            textAlternateName.Enabled = checkAlternateName.Checked;
        }

        /// <summary>
        /// The components container holds the image lists and the context menu created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The initial states here shape validation: checkSaveOutput starts checked, so an output
        /// folder is required by default, and both name boxes and the date group start disabled.
        /// radioAllFolders is checked before its handler is attached, which is why the tree is
        /// disabled explicitly.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PstExportForm));
            this.imageListMenu = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageListTree = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.panelTop = new System.Windows.Forms.Panel();
            this.radioSelectedFolders = new System.Windows.Forms.RadioButton();
            this.radioAllFolders = new System.Windows.Forms.RadioButton();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.pictureBrowse = new System.Windows.Forms.PictureBox();
            this.textOutputFolder = new System.Windows.Forms.TextBox();
            this.labelOutputFolder = new System.Windows.Forms.Label();
            this.checkSaveOutput = new System.Windows.Forms.CheckBox();
            this.checkDateFilter = new System.Windows.Forms.CheckBox();
            this.groupBoxDateFilter = new System.Windows.Forms.GroupBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.dateTo = new System.Windows.Forms.DateTimePicker();
            this.dateFrom = new System.Windows.Forms.DateTimePicker();
            this.groupBoxTarget = new System.Windows.Forms.GroupBox();
            this.checkAlternateName = new System.Windows.Forms.CheckBox();
            this.textAlternateName = new System.Windows.Forms.TextBox();
            this.checkPrimaryName = new System.Windows.Forms.CheckBox();
            this.radioAlternate = new System.Windows.Forms.RadioButton();
            this.radioPrimary = new System.Windows.Forms.RadioButton();
            this.textPrimaryName = new System.Windows.Forms.TextBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.contextMenu.SuspendLayout();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBrowse)).BeginInit();
            this.groupBoxDateFilter.SuspendLayout();
            this.groupBoxTarget.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListMenu
            // 
            this.imageListMenu.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringLookup.avd(-1998031585))));
            this.imageListMenu.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMenu.Images.SetKeyName(0, StringLookup.avd(-1998031553));
            this.imageListMenu.Images.SetKeyName(1, StringLookup.avd(-1998031584));
            this.imageListMenu.Images.SetKeyName(2, StringLookup.avd(-1998031162));
            this.imageListMenu.Images.SetKeyName(3, StringLookup.avd(-1998031115));
            // 
            // contextMenuItem1
            // 
            this.contextMenuItem1.Name = StringLookup.avd(-1998045124);
            this.contextMenuItem1.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem1.Text = StringLookup.avd(-1998044711);
            // 
            // contextMenuItem2
            // 
            this.contextMenuItem2.Name = StringLookup.avd(-1998044683);
            this.contextMenuItem2.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem2.Text = StringLookup.avd(-1998044781);
            // 
            // contextMenuItem3
            // 
            this.contextMenuItem3.Name = StringLookup.avd(-1998044800);
            this.contextMenuItem3.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem3.Text = StringLookup.avd(-1998044753);
            // 
            // contextMenuItem4
            // 
            this.contextMenuItem4.Name = StringLookup.avd(-1998044835);
            this.contextMenuItem4.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem4.Text = StringLookup.avd(-1998044804);
            // 
            // contextMenuItem5
            // 
            this.contextMenuItem5.Name = StringLookup.avd(-1998044822);
            this.contextMenuItem5.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem5.Text = StringLookup.avd(-1998044919);
            // 
            // contextMenuItem6
            // 
            this.contextMenuItem6.Name = StringLookup.avd(-1998044889);
            this.contextMenuItem6.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem6.Text = StringLookup.avd(-1998044474);
            // 
            // contextMenuItem7
            // 
            this.contextMenuItem7.Name = StringLookup.avd(-1998044428);
            this.contextMenuItem7.Size = new System.Drawing.Size(161, 22);
            this.contextMenuItem7.Text = StringLookup.avd(-1998044525);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem7,
            this.contextMenuItem6,
            this.contextMenuItem5,
            this.contextMenuItem4,
            this.contextMenuItem3,
            this.contextMenuItem2,
            this.contextMenuItem1});
            this.contextMenu.Name = StringLookup.avd(-1998044543);
            this.contextMenu.Size = new System.Drawing.Size(162, 158);
            // 
            // imageListTree
            // 
            this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject(StringLookup.avd(-1998031407))));
            this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTree.Images.SetKeyName(0, StringLookup.avd(-1998031375));
            this.imageListTree.Images.SetKeyName(1, StringLookup.avd(-1998031377));
            this.imageListTree.Images.SetKeyName(2, StringLookup.avd(-1998031463));
            this.imageListTree.Images.SetKeyName(3, StringLookup.avd(-1998031438));
            this.imageListTree.Images.SetKeyName(4, StringLookup.avd(-1998031442));
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.radioSelectedFolders);
            this.panelTop.Controls.Add(this.radioAllFolders);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = StringLookup.avd(-1998034821);
            this.panelTop.Size = new System.Drawing.Size(821, 39);
            this.panelTop.TabIndex = 1;
            // 
            // radioSelectedFolders
            // 
            this.radioSelectedFolders.AutoSize = true;
            this.radioSelectedFolders.Location = new System.Drawing.Point(141, 13);
            this.radioSelectedFolders.Name = StringLookup.avd(-1998044487);
            this.radioSelectedFolders.Size = new System.Drawing.Size(137, 17);
            this.radioSelectedFolders.TabIndex = 0;
            this.radioSelectedFolders.Text = StringLookup.avd(-1998044577);
            this.radioSelectedFolders.UseVisualStyleBackColor = true;
            this.radioSelectedFolders.CheckedChanged += new System.EventHandler(this.radioSelectedFolders_CheckedChanged);
            // 
            // radioAllFolders
            // 
            this.radioAllFolders.AutoSize = true;
            this.radioAllFolders.Checked = true;
            this.radioAllFolders.Location = new System.Drawing.Point(22, 13);
            this.radioAllFolders.Name = StringLookup.avd(-1998044559);
            this.radioAllFolders.Size = new System.Drawing.Size(106, 17);
            this.radioAllFolders.TabIndex = 0;
            this.radioAllFolders.TabStop = true;
            this.radioAllFolders.Text = StringLookup.avd(-1998044564);
            this.radioAllFolders.UseVisualStyleBackColor = true;
            this.radioAllFolders.CheckedChanged += new System.EventHandler(this.radioAllFolders_CheckedChanged);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 39);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.splitContainer.Name = StringLookup.avd(-1998031862);
            this.splitContainer.Panel1.Controls.Add(this.treeViewFolders);
            this.splitContainer.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainer.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainer.Panel2.Controls.Add(this.buttonExport);
            this.splitContainer.Panel2.Controls.Add(this.groupBoxOutput);
            this.splitContainer.Panel2.Controls.Add(this.checkDateFilter);
            this.splitContainer.Panel2.Controls.Add(this.groupBoxDateFilter);
            this.splitContainer.Panel2.Controls.Add(this.groupBoxTarget);
            this.splitContainer.Size = new System.Drawing.Size(821, 455);
            this.splitContainer.SplitterDistance = 271;
            this.splitContainer.TabIndex = 2;
            // 
            // treeViewFolders
            // 
            this.treeViewFolders.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewFolders.CheckBoxes = true;
            this.treeViewFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewFolders.Enabled = false;
            this.treeViewFolders.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeViewFolders.ImageIndex = 2;
            this.treeViewFolders.ImageList = this.imageListTree;
            this.treeViewFolders.Location = new System.Drawing.Point(0, 0);
            this.treeViewFolders.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.treeViewFolders.Name = StringLookup.avd(-1998044669);
            this.treeViewFolders.SelectedImageIndex = 1;
            this.treeViewFolders.ShowNodeToolTips = true;
            this.treeViewFolders.Size = new System.Drawing.Size(271, 455);
            this.treeViewFolders.TabIndex = 0;
            this.treeViewFolders.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolders_AfterCheck);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.White;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.FromArgb(67, 130, 197);
            this.buttonCancel.Location = new System.Drawing.Point(275, 411);
            this.buttonCancel.Name = StringLookup.avd(-1998036422);
            this.buttonCancel.Size = new System.Drawing.Size(105, 31);
            this.buttonCancel.TabIndex = 50;
            this.buttonCancel.Text = StringLookup.avd(-1998033085);
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.BackColor = System.Drawing.Color.White;
            this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExport.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonExport.ForeColor = System.Drawing.Color.FromArgb(67, 130, 197);
            this.buttonExport.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.avd(-1998044610))));
            this.buttonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonExport.Location = new System.Drawing.Point(429, 410);
            this.buttonExport.Name = StringLookup.avd(-1998044632);
            this.buttonExport.Size = new System.Drawing.Size(105, 31);
            this.buttonExport.TabIndex = 51;
            this.buttonExport.Text = StringLookup.avd(-1998044200);
            this.buttonExport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.pictureBrowse);
            this.groupBoxOutput.Controls.Add(this.textOutputFolder);
            this.groupBoxOutput.Controls.Add(this.labelOutputFolder);
            this.groupBoxOutput.Controls.Add(this.checkSaveOutput);
            this.groupBoxOutput.Location = new System.Drawing.Point(14, 319);
            this.groupBoxOutput.Name = StringLookup.avd(-1998035459);
            this.groupBoxOutput.Size = new System.Drawing.Size(520, 71);
            this.groupBoxOutput.TabIndex = 49;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = StringLookup.avd(-1998035568);
            // 
            // pictureBrowse
            // 
            this.pictureBrowse.Image = ((System.Drawing.Image)(resources.GetObject(StringLookup.avd(-1998035608))));
            this.pictureBrowse.Location = new System.Drawing.Point(458, 16);
            this.pictureBrowse.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pictureBrowse.Name = StringLookup.avd(-1998035707);
            this.pictureBrowse.Size = new System.Drawing.Size(49, 46);
            this.pictureBrowse.TabIndex = 31;
            this.pictureBrowse.TabStop = false;
            this.pictureBrowse.Click += new System.EventHandler(this.pictureBrowse_Click);
            // 
            // textOutputFolder
            // 
            this.textOutputFolder.BackColor = System.Drawing.Color.White;
            this.textOutputFolder.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 10F);
            this.textOutputFolder.Location = new System.Drawing.Point(221, 28);
            this.textOutputFolder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.textOutputFolder.Name = StringLookup.avd(-1998035704);
            this.textOutputFolder.ReadOnly = true;
            this.textOutputFolder.Size = new System.Drawing.Size(223, 23);
            this.textOutputFolder.TabIndex = 30;
            // 
            // labelOutputFolder
            // 
            this.labelOutputFolder.AutoSize = true;
            this.labelOutputFolder.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 8.25F);
            this.labelOutputFolder.Location = new System.Drawing.Point(121, 34);
            this.labelOutputFolder.Name = StringLookup.avd(-1998034392);
            this.labelOutputFolder.Size = new System.Drawing.Size(90, 13);
            this.labelOutputFolder.TabIndex = 29;
            this.labelOutputFolder.Text = StringLookup.avd(-1998035673);
            // 
            // checkSaveOutput
            // 
            this.checkSaveOutput.AutoSize = true;
            this.checkSaveOutput.Checked = true;
            this.checkSaveOutput.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkSaveOutput.Location = new System.Drawing.Point(19, 33);
            this.checkSaveOutput.Name = StringLookup.avd(-1998035234);
            this.checkSaveOutput.Size = new System.Drawing.Size(86, 17);
            this.checkSaveOutput.TabIndex = 5;
            this.checkSaveOutput.Text = StringLookup.avd(-1998035263);
            this.checkSaveOutput.UseVisualStyleBackColor = true;
            this.checkSaveOutput.CheckedChanged += new System.EventHandler(this.checkSaveOutput_CheckedChanged);
            // 
            // checkDateFilter
            // 
            this.checkDateFilter.AutoSize = true;
            this.checkDateFilter.Location = new System.Drawing.Point(30, 231);
            this.checkDateFilter.Name = StringLookup.avd(-1998035389);
            this.checkDateFilter.Size = new System.Drawing.Size(15, 14);
            this.checkDateFilter.TabIndex = 48;
            this.checkDateFilter.UseVisualStyleBackColor = true;
            this.checkDateFilter.CheckedChanged += new System.EventHandler(this.checkDateFilter_CheckedChanged);
            // 
            // groupBoxDateFilter
            // 
            this.groupBoxDateFilter.Controls.Add(this.labelTo);
            this.groupBoxDateFilter.Controls.Add(this.labelFrom);
            this.groupBoxDateFilter.Controls.Add(this.dateTo);
            this.groupBoxDateFilter.Controls.Add(this.dateFrom);
            this.groupBoxDateFilter.Enabled = false;
            this.groupBoxDateFilter.Location = new System.Drawing.Point(12, 230);
            this.groupBoxDateFilter.Name = StringLookup.avd(-1998035202);
            this.groupBoxDateFilter.Size = new System.Drawing.Size(522, 75);
            this.groupBoxDateFilter.TabIndex = 47;
            this.groupBoxDateFilter.TabStop = false;
            this.groupBoxDateFilter.Text = StringLookup.avd(-1998035307);
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 11F);
            this.labelTo.Location = new System.Drawing.Point(276, 32);
            this.labelTo.Name = StringLookup.avd(-1998034895);
            this.labelTo.Size = new System.Drawing.Size(38, 18);
            this.labelTo.TabIndex = 30;
            this.labelTo.Text = StringLookup.avd(-1998035319);
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 11F);
            this.labelFrom.Location = new System.Drawing.Point(15, 32);
            this.labelFrom.Name = StringLookup.avd(-1998034434);
            this.labelFrom.Size = new System.Drawing.Size(56, 18);
            this.labelFrom.TabIndex = 29;
            this.labelFrom.Text = StringLookup.avd(-1998035267);
            // 
            // dateTo
            // 
            this.dateTo.Location = new System.Drawing.Point(319, 30);
            this.dateTo.Name = StringLookup.avd(-1998035281);
            this.dateTo.Size = new System.Drawing.Size(187, 20);
            this.dateTo.TabIndex = 2;
            // 
            // dateFrom
            // 
            this.dateFrom.Location = new System.Drawing.Point(79, 31);
            this.dateFrom.Name = StringLookup.avd(-1998035374);
            this.dateFrom.Size = new System.Drawing.Size(185, 20);
            this.dateFrom.TabIndex = 1;
            // 
            // groupBoxTarget
            // 
            this.groupBoxTarget.Controls.Add(this.checkAlternateName);
            this.groupBoxTarget.Controls.Add(this.textAlternateName);
            this.groupBoxTarget.Controls.Add(this.checkPrimaryName);
            this.groupBoxTarget.Controls.Add(this.radioAlternate);
            this.groupBoxTarget.Controls.Add(this.radioPrimary);
            this.groupBoxTarget.Controls.Add(this.textPrimaryName);
            this.groupBoxTarget.Location = new System.Drawing.Point(12, 11);
            this.groupBoxTarget.Name = StringLookup.avd(-1998036156);
            this.groupBoxTarget.Size = new System.Drawing.Size(522, 198);
            this.groupBoxTarget.TabIndex = 29;
            this.groupBoxTarget.TabStop = false;
            this.groupBoxTarget.Text = StringLookup.avd(-1998036108);
            // 
            // checkAlternateName
            // 
            this.checkAlternateName.AutoSize = true;
            this.checkAlternateName.Location = new System.Drawing.Point(21, 152);
            this.checkAlternateName.Name = StringLookup.avd(-1998036113);
            this.checkAlternateName.Size = new System.Drawing.Size(220, 17);
            this.checkAlternateName.TabIndex = 34;
            this.checkAlternateName.Text = StringLookup.avd(-1998036217);
            this.checkAlternateName.UseVisualStyleBackColor = true;
            this.checkAlternateName.CheckedChanged += new System.EventHandler(this.checkAlternateName_CheckedChanged);
            // 
            // textAlternateName
            // 
            this.textAlternateName.Enabled = false;
            this.textAlternateName.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 12F);
            this.textAlternateName.Location = new System.Drawing.Point(257, 146);
            this.textAlternateName.Name = StringLookup.avd(-1998035753);
            this.textAlternateName.Size = new System.Drawing.Size(177, 26);
            this.textAlternateName.TabIndex = 33;
            // 
            // checkPrimaryName
            // 
            this.checkPrimaryName.AutoSize = true;
            this.checkPrimaryName.Location = new System.Drawing.Point(21, 63);
            this.checkPrimaryName.Name = StringLookup.avd(-1998035765);
            this.checkPrimaryName.Size = new System.Drawing.Size(220, 17);
            this.checkPrimaryName.TabIndex = 32;
            this.checkPrimaryName.Text = StringLookup.avd(-1998036217);
            this.checkPrimaryName.UseVisualStyleBackColor = true;
            this.checkPrimaryName.CheckedChanged += new System.EventHandler(this.checkPrimaryName_CheckedChanged);
            // 
            // radioAlternate
            // 
            this.radioAlternate.AutoSize = true;
            this.radioAlternate.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 9F);
            this.radioAlternate.Location = new System.Drawing.Point(18, 108);
            this.radioAlternate.Name = StringLookup.avd(-1998044211);
            this.radioAlternate.Size = new System.Drawing.Size(341, 19);
            this.radioAlternate.TabIndex = 31;
            this.radioAlternate.Text = StringLookup.avd(-1998035873);
            this.radioAlternate.UseVisualStyleBackColor = true;
            // 
            // radioPrimary
            // 
            this.radioPrimary.AutoSize = true;
            this.radioPrimary.Checked = true;
            this.radioPrimary.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 9F);
            this.radioPrimary.Location = new System.Drawing.Point(19, 26);
            this.radioPrimary.Name = StringLookup.avd(-1998035938);
            this.radioPrimary.Size = new System.Drawing.Size(169, 19);
            this.radioPrimary.TabIndex = 29;
            this.radioPrimary.TabStop = true;
            this.radioPrimary.Text = StringLookup.avd(-1998035956);
            this.radioPrimary.UseVisualStyleBackColor = true;
            // 
            // textPrimaryName
            // 
            this.textPrimaryName.Enabled = false;
            this.textPrimaryName.Font = new System.Drawing.Font(StringLookup.avd(-1998034916), 12F);
            this.textPrimaryName.Location = new System.Drawing.Point(257, 57);
            this.textPrimaryName.Name = StringLookup.avd(-1998044188);
            this.textPrimaryName.Size = new System.Drawing.Size(177, 26);
            this.textPrimaryName.TabIndex = 5;
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = StringLookup.avd(-1998029133);
            // 
            // PstExportForm
            // 
            this.AcceptButton = this.buttonExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(821, 494);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringLookup.avd(-1998034038))));
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(837, 430);
            this.Name = StringLookup.avd(-1998031908);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = StringLookup.avd(-1998030251);
            this.contextMenu.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBrowse)).EndInit();
            this.groupBoxDateFilter.ResumeLayout(false);
            this.groupBoxDateFilter.PerformLayout();
            this.groupBoxTarget.ResumeLayout(false);
            this.groupBoxTarget.PerformLayout();
            this.ResumeLayout(false);
        }
	}
}
