/*
 * Lets the user load a CSV of user rows, pick which users to migrate and set the migration
 * options, then hands all of it to a MigrationForm and reports the result. Rows read from the CSV
 * go into both the Users list and the ListView at the same positions, and BtnMigrateClick relies
 * on that alignment to drop unchecked users by index. The EWS client and the check flag are only
 * held here and passed through to the migration dialog. The other handlers keep dependent controls
 * enabled or disabled to match their checkboxes.
 */
using Aspose.Email.Exchange;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

public sealed partial class MailImportForm : Form
{
    /// <summary>
    /// Set from the constructor's second argument and passed unchanged to MigrationForm.
    /// </summary>
    private bool check = false;
    private IEWSClient client;
    private CheckBox ckbSelectAll;
    private Label label1;
    private ColumnHeader columnHeader1;
    private ColumnHeader columnHeader2;
    private ListView lstFolderList;
    private OpenFileDialog csvFile;
    private Button btnExit;
    private Button btnMigrate;
    private LinkLabel lblSampleCSVFileFormatting;
    private Button BtnCSVLocation;
    private TextBox txtCSVFileLocation;
    private GroupBox grpLoadUserCSVFile;
    private CheckBox chkNonArchiveMailbox;
    private GroupBox groupBox1;
    private Label label3;
    private Label label2;
    private DateTimePicker dtToDate;
    private DateTimePicker dtFromDate;
    private GroupBox grpFolder;
    private CheckBox lockfolder;
    private CheckBox deletesourceitem;
    private PictureBox btnFileBrowsing;
    private TextBox txtMailBackupLocation;
    private Label label4;
    private CheckBox ckbDefaultFolderPath;
    private FolderBrowserDialog loadLocation;
    private GroupBox grpBackuplocation;
    private CheckBox selectchangeditem;
    private TextBox txtPrefix;
    private CheckBox chkMboxFIle;
    private CheckBox fromscrath;
    private RadioButton chkPSTFile;
    private RadioButton rdoMailbox;
    private TextBox txtMBOXFilePath;

    /// <summary>
    /// One entry per kept CSV row, in the same order as the rows of lstFolderList.
    /// </summary>
    List<ImportItem> Users = new List<ImportItem>();


    public MailImportForm(IEWSClient _ewsClient, bool _validFreeVersion)
    {
        // InitializeComponent must run first so the controls exist before any handler can use
        // them.
        InitializeComponent();
        this.SetEwsClient(_ewsClient);
        check = _validFreeVersion;
    }

    public IEWSClient GetEwsClient()
    {
        return client;
    }

    public void SetEwsClient(IEWSClient value)
    {
        client = value;
    }

    void BtnCSVLocationClick(object sender, EventArgs e)
    {

        // Reloading clears both Users and the list together, so their indices stay aligned after a
        // new file is picked.
        if (csvFile.ShowDialog() == DialogResult.OK)
        {
            txtCSVFileLocation.Text = csvFile.FileName;

            try
            {
                lstFolderList.Items.Clear();
                Users.Clear();
                using (StreamReader sr = new StreamReader(txtCSVFileLocation.Text))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        {
                            var li = new ListViewItem();
                            string[] fields = line.Split(',');

                            // Only rows whose first field contains this lookup string are kept. A
                            // kept row with no comma throws at fields[1]; the catch then shows the
                            // message, and the rows read before it stay loaded.
                            if (fields[0].Contains(StringLookup.Get(-1998036752)))
                            {
                                li.Text = fields[0];

                                var user = new ImportItem();
                                user.SetEmailAddress(fields[0]);
                                user.SetPstFilePath(fields[1]);
                                this.Users.Add(user);
                                li.SubItems.Add(fields[1]);
                                // A new item is not yet in the list, so each kept row adds exactly
                                // one user and one row, keeping index i in Users matched to row i.
                                if (!lstFolderList.Items.Contains(li))
                                    lstFolderList.Items.Add(li);
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, StringLookup.Get(-1998036824), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }

    void BtnMigrateClick(object sender, EventArgs e)
    {
        // Each check below shows a message and returns, so the first failing rule stops the run
        // before anything is built.
        if (txtCSVFileLocation.Text == string.Empty)
        {
            MessageBox.Show(StringLookup.Get(-1998036899), StringLookup.Get(-1998036824), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        if (this.chkMboxFIle.Checked && string.IsNullOrEmpty(this.txtMBOXFilePath.Text))
        {
            MessageBox.Show(StringLookup.Get(-1998037253), StringLookup.Get(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.txtMBOXFilePath.Focus();
            return;
        }

        if (this.selectchangeditem.Checked && String.IsNullOrEmpty(this.txtPrefix.Text))
        {
            MessageBox.Show(StringLookup.Get(-1998037339), StringLookup.Get(-1998033299), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.txtPrefix.Focus();
            return;
        }

        // A backup location is required only while Set Default is checked; with it unchecked, an
        // empty path is passed on.
        if (txtMailBackupLocation.Text == String.Empty && ckbDefaultFolderPath.Checked)
        {
            MessageBox.Show(StringLookup.Get(-1998036542), StringLookup.Get(-1998036824), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }
        if (lstFolderList.CheckedItems.Count <= 0)
        {
            MessageBox.Show(StringLookup.Get(-1998036591), StringLookup.Get(-1998036824), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        try
        {
            // Works on a copy so the loaded Users list stays intact for a later run.
            List<ImportItem> filterbyuser = new List<ImportItem>();
            filterbyuser.AddRange(Users);

            // Remove users which are not selected from user List.
            for (int i = this.lstFolderList.Items.Count - 1; i >= 0; i--)
            {
                // Walking from the last index down keeps the lower indices valid after each
                // removal; with three users and row 1 unchecked, RemoveAt(1) leaves users 0 and 2.
                if (!this.lstFolderList.Items[i].Checked)
                {
                    try
                    {
                        filterbyuser.RemoveAt(i);
                    }
                    catch (Exception)
                    {

                    }
                }

            }
            // The MBOX path takes priority; with chkMboxFIle unchecked, the prefix text is used
            // even when selectchangeditem is unchecked, so it may be empty.
            string targetFolderName = (chkMboxFIle.Checked) ? txtMBOXFilePath.Text : txtPrefix.Text;


            // The date range values are always passed; chkNonArchiveMailbox.Checked is passed
            // alongside them.
            MigrationForm migrationForm = new MigrationForm(GetEwsClient(), filterbyuser, check,
                rdoMailbox.Checked, targetFolderName, chkNonArchiveMailbox.Checked,
                dtFromDate.Value, dtToDate.Value, ckbDefaultFolderPath.Checked, txtMailBackupLocation.Text,
                deletesourceitem.Checked, lockfolder.Checked, fromscrath.Checked
                );

            // Only an OK result shows the progress text; any other result, including closing the
            // dialog, shows the alternative message.
            if (migrationForm.ShowDialog() == DialogResult.OK)
            {
                MessageBox.Show(string.Concat(migrationForm.GetProgress(), StringLookup.Get(-1998036570)),
                    StringLookup.Get(-1998036634), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(StringLookup.Get(-1998036632), StringLookup.Get(-1998036828), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        catch (Exception exception)
        {
            // Any exception while building or showing the migration dialog ends here, with its
            // own message.
            MessageBox.Show(exception.Message, StringLookup.Get(-1998036685),
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    void CkbSelectAllCheckedChanged(object sender, EventArgs e)
    {
        // Overwrites every row's check state, so rows checked one at a time are lost when the box
        // is toggled.
        foreach (ListViewItem li in lstFolderList.Items)
        {
            li.Checked = ckbSelectAll.Checked;
        }
    }

    void ClickSampleFormat(object sender, LinkLabelLinkClickedEventArgs e)
    {
        HelpDialog sampleDialog = new HelpDialog();
        sampleDialog.ShowDialog();

    }

    void BtnExitClick(object sender, EventArgs e)
    {
        // Setting DialogResult on a form shown modally closes it and returns Cancel to the caller.
        DialogResult = DialogResult.Cancel;
    }

    void ChkNonArchiveMailboxCheckedChanged(object sender, EventArgs e)
    {
        // Enables the From and To pickers only while the box is checked.
        groupBox1.Enabled = chkNonArchiveMailbox.Checked;
    }

    void CkbDefaultFolderPathCheckedChanged(object sender, EventArgs e)
    {
        // Keeps the path box and the browse picture usable only while Set Default is checked,
        // matching the rule enforced in BtnMigrateClick.
        txtMailBackupLocation.Enabled = ckbDefaultFolderPath.Checked;
        btnFileBrowsing.Enabled = ckbDefaultFolderPath.Checked;
    }

    void BtnFileBrowsingClick(object sender, EventArgs e)
    {
        // The path box is read-only, so this dialog is the only way to set it.
        if (loadLocation.ShowDialog() == DialogResult.OK)
        {
            txtMailBackupLocation.Text = loadLocation.SelectedPath;
        }
    }

    void DoubleClickTolstFolderList(object sender, EventArgs e)
    {
        // This handler also runs when the selection is cleared; then SelectedItems is empty, the
        // index throws, and the catch ignores it, so only selecting a row checks it.
        try
        {
            lstFolderList.SelectedItems[0].Checked = true;
        }
        catch (Exception)
        {
        }

    }

    void DeletesourceitemCheckedChanged(object sender, EventArgs e)
    {
        // Migrating from scratch can be chosen only for PST output without deleting source items;
        // the state is recomputed here when the delete box changes.
        this.fromscrath.Enabled = this.chkPSTFile.Checked && !this.deletesourceitem.Checked;
    }

    void ChkMboxFileCheckedChanged(object sender, EventArgs e)
    {
        // The path box follows chkMboxFIle, and BtnMigrateClick requires it to be filled while
        // that box is checked.
        txtMBOXFilePath.Enabled = chkMboxFIle.Checked;
    }

    void SelectchangeditemCheckedChanged(object sender, EventArgs e)
    {
        // The prefix box follows selectchangeditem, and BtnMigrateClick requires it to be filled
        // while that box is checked.
        txtPrefix.Enabled = selectchangeditem.Checked;
    }
}
