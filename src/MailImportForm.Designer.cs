using System;
using System.Drawing;
using System.Windows.Forms;

partial class MailImportForm
{
	/// <summary>
	/// Designer variable used to keep track of non-visual components.
	/// </summary>
	private System.ComponentModel.IContainer components = null;
	
	/// <summary>
	/// Disposes resources used by the form.
	/// </summary>
	/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// This method is required for Windows Forms designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailImportForm));
        this.ckbSelectAll = new System.Windows.Forms.CheckBox();
        this.label1 = new System.Windows.Forms.Label();
        this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
        this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
        this.lstFolderList = new System.Windows.Forms.ListView();
        this.csvFile = new System.Windows.Forms.OpenFileDialog();
        this.btnExit = new System.Windows.Forms.Button();
        this.btnMigrate = new System.Windows.Forms.Button();
        this.lblSampleCSVFileFormatting = new System.Windows.Forms.LinkLabel();
        this.BtnCSVLocation = new System.Windows.Forms.Button();
        this.txtCSVFileLocation = new System.Windows.Forms.TextBox();
        this.grpLoadUserCSVFile = new System.Windows.Forms.GroupBox();
        this.chkNonArchiveMailbox = new System.Windows.Forms.CheckBox();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.label3 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.dtToDate = new System.Windows.Forms.DateTimePicker();
        this.dtFromDate = new System.Windows.Forms.DateTimePicker();
        this.grpFolder = new System.Windows.Forms.GroupBox();
        this.lockfolder = new System.Windows.Forms.CheckBox();
        this.deletesourceitem = new System.Windows.Forms.CheckBox();
        this.btnFileBrowsing = new System.Windows.Forms.PictureBox();
        this.txtMailBackupLocation = new System.Windows.Forms.TextBox();
        this.label4 = new System.Windows.Forms.Label();
        this.ckbDefaultFolderPath = new System.Windows.Forms.CheckBox();
        this.loadLocation = new System.Windows.Forms.FolderBrowserDialog();
        this.grpBackuplocation = new System.Windows.Forms.GroupBox();
        this.selectchangeditem = new System.Windows.Forms.CheckBox();
        this.txtPrefix = new System.Windows.Forms.TextBox();
        this.chkMboxFIle = new System.Windows.Forms.CheckBox();
        this.fromscrath = new System.Windows.Forms.CheckBox();
        this.chkPSTFile = new System.Windows.Forms.RadioButton();
        this.rdoMailbox = new System.Windows.Forms.RadioButton();
        this.txtMBOXFilePath = new System.Windows.Forms.TextBox();
        this.grpLoadUserCSVFile.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.grpFolder.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnFileBrowsing)).BeginInit();
        this.grpBackuplocation.SuspendLayout();
        this.SuspendLayout();
        // 
        // ckbSelectAll
        // 
        this.ckbSelectAll.AutoSize = true;
        this.ckbSelectAll.Location = new System.Drawing.Point(17, 126);
        this.ckbSelectAll.Name = "ckbSelectAll";
        this.ckbSelectAll.Size = new System.Drawing.Size(15, 14);
        this.ckbSelectAll.TabIndex = 36;
        this.ckbSelectAll.UseVisualStyleBackColor = true;
        this.ckbSelectAll.CheckedChanged += new System.EventHandler(this.CkbSelectAllCheckedChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Verdana", 11F);
        this.label1.Location = new System.Drawing.Point(12, 93);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(126, 18);
        this.label1.TabIndex = 34;
        this.label1.Text = "List of User :";
        // 
        // columnHeader1
        // 
        this.columnHeader1.Text = "Password";
        this.columnHeader1.Width = 270;
        // 
        // columnHeader2
        // 
        this.columnHeader2.Text = "User Email Address";
        this.columnHeader2.Width = 380;
        // 
        // lstFolderList
        // 
        this.lstFolderList.BackColor = System.Drawing.Color.White;
        this.lstFolderList.CheckBoxes = true;
        this.lstFolderList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader2,
        this.columnHeader1});
        this.lstFolderList.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lstFolderList.FullRowSelect = true;
        this.lstFolderList.GridLines = true;
        this.lstFolderList.Location = new System.Drawing.Point(11, 119);
        this.lstFolderList.Margin = new System.Windows.Forms.Padding(4);
        this.lstFolderList.MultiSelect = false;
        this.lstFolderList.Name = "lstFolderList";
        this.lstFolderList.Size = new System.Drawing.Size(659, 158);
        this.lstFolderList.TabIndex = 33;
        this.lstFolderList.UseCompatibleStateImageBehavior = false;
        this.lstFolderList.View = System.Windows.Forms.View.Details;
        this.lstFolderList.SelectedIndexChanged += new System.EventHandler(this.DoubleClickTolstFolderList);
        // 
        // csvFile
        // 
        this.csvFile.FileName = "SelectCSVFile";
        this.csvFile.Filter = "*.csv |*.csv";
        // 
        // btnExit
        // 
        this.btnExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(114)))), ((int)(((byte)(236)))));
        this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnExit.Font = new System.Drawing.Font("Verdana", 11F);
        this.btnExit.ForeColor = System.Drawing.Color.White;
        this.btnExit.Location = new System.Drawing.Point(435, 639);
        this.btnExit.Name = "btnExit";
        this.btnExit.Size = new System.Drawing.Size(88, 33);
        this.btnExit.TabIndex = 32;
        this.btnExit.Text = "Close";
        this.btnExit.UseVisualStyleBackColor = false;
        this.btnExit.Click += new System.EventHandler(this.BtnExitClick);
        // 
        // btnMigrate
        // 
        this.btnMigrate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(114)))), ((int)(((byte)(236)))));
        this.btnMigrate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnMigrate.Font = new System.Drawing.Font("Verdana", 11F);
        this.btnMigrate.ForeColor = System.Drawing.Color.White;
        this.btnMigrate.Location = new System.Drawing.Point(582, 639);
        this.btnMigrate.Name = "btnMigrate";
        this.btnMigrate.Size = new System.Drawing.Size(88, 33);
        this.btnMigrate.TabIndex = 31;
        this.btnMigrate.Text = "Start";
        this.btnMigrate.UseVisualStyleBackColor = false;
        this.btnMigrate.Click += new System.EventHandler(this.BtnMigrateClick);
        // 
        // lblSampleCSVFileFormatting
        // 
        this.lblSampleCSVFileFormatting.AutoSize = true;
        this.lblSampleCSVFileFormatting.Font = new System.Drawing.Font("Verdana", 8.25F);
        this.lblSampleCSVFileFormatting.Location = new System.Drawing.Point(15, 59);
        this.lblSampleCSVFileFormatting.Name = "lblSampleCSVFileFormatting";
        this.lblSampleCSVFileFormatting.Size = new System.Drawing.Size(118, 13);
        this.lblSampleCSVFileFormatting.TabIndex = 21;
        this.lblSampleCSVFileFormatting.TabStop = true;
        this.lblSampleCSVFileFormatting.Text = "Sample CSV Format";
        this.lblSampleCSVFileFormatting.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.ClickSampleFormat);
        // 
        // BtnCSVLocation
        // 
        this.BtnCSVLocation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(114)))), ((int)(((byte)(236)))));
        this.BtnCSVLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.BtnCSVLocation.Font = new System.Drawing.Font("Verdana", 10F);
        this.BtnCSVLocation.ForeColor = System.Drawing.Color.White;
        this.BtnCSVLocation.Location = new System.Drawing.Point(562, 23);
        this.BtnCSVLocation.Name = "BtnCSVLocation";
        this.BtnCSVLocation.Size = new System.Drawing.Size(88, 32);
        this.BtnCSVLocation.TabIndex = 20;
        this.BtnCSVLocation.Text = "Browse";
        this.BtnCSVLocation.UseVisualStyleBackColor = false;
        this.BtnCSVLocation.Click += new System.EventHandler(this.BtnCSVLocationClick);
        // 
        // txtCSVFileLocation
        // 
        this.txtCSVFileLocation.Font = new System.Drawing.Font("Verdana", 12F);
        this.txtCSVFileLocation.Location = new System.Drawing.Point(16, 28);
        this.txtCSVFileLocation.Name = "txtCSVFileLocation";
        this.txtCSVFileLocation.Size = new System.Drawing.Size(526, 26);
        this.txtCSVFileLocation.TabIndex = 4;
        // 
        // grpLoadUserCSVFile
        // 
        this.grpLoadUserCSVFile.Controls.Add(this.lblSampleCSVFileFormatting);
        this.grpLoadUserCSVFile.Controls.Add(this.BtnCSVLocation);
        this.grpLoadUserCSVFile.Controls.Add(this.txtCSVFileLocation);
        this.grpLoadUserCSVFile.Font = new System.Drawing.Font("Verdana", 11F);
        this.grpLoadUserCSVFile.Location = new System.Drawing.Point(11, 10);
        this.grpLoadUserCSVFile.Name = "grpLoadUserCSVFile";
        this.grpLoadUserCSVFile.Size = new System.Drawing.Size(659, 77);
        this.grpLoadUserCSVFile.TabIndex = 30;
        this.grpLoadUserCSVFile.TabStop = false;
        this.grpLoadUserCSVFile.Text = "Load User.CSV File";
        // 
        // chkNonArchiveMailbox
        // 
        this.chkNonArchiveMailbox.AutoSize = true;
        this.chkNonArchiveMailbox.Location = new System.Drawing.Point(29, 464);
        this.chkNonArchiveMailbox.Name = "chkLoadCSVFile";
        this.chkNonArchiveMailbox.Size = new System.Drawing.Size(15, 14);
        this.chkNonArchiveMailbox.TabIndex = 55;
        this.chkNonArchiveMailbox.UseVisualStyleBackColor = true;
        this.chkNonArchiveMailbox.CheckedChanged += new System.EventHandler(this.ChkNonArchiveMailboxCheckedChanged);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.label3);
        this.groupBox1.Controls.Add(this.label2);
        this.groupBox1.Controls.Add(this.dtToDate);
        this.groupBox1.Controls.Add(this.dtFromDate);
        this.groupBox1.Enabled = false;
        this.groupBox1.Location = new System.Drawing.Point(11, 464);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(653, 55);
        this.groupBox1.TabIndex = 54;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Date Range";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("Verdana", 11F);
        this.label3.Location = new System.Drawing.Point(357, 22);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(38, 18);
        this.label3.TabIndex = 30;
        this.label3.Text = "To :";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Verdana", 11F);
        this.label2.Location = new System.Drawing.Point(25, 21);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(56, 18);
        this.label2.TabIndex = 29;
        this.label2.Text = "From :";
        // 
        // dtToDate
        // 
        this.dtToDate.Location = new System.Drawing.Point(400, 20);
        this.dtToDate.Name = "dtToDate";
        this.dtToDate.Size = new System.Drawing.Size(187, 20);
        this.dtToDate.TabIndex = 2;
        // 
        // dtFromDate
        // 
        this.dtFromDate.Location = new System.Drawing.Point(89, 20);
        this.dtFromDate.Name = "dtFromDate";
        this.dtFromDate.Size = new System.Drawing.Size(185, 20);
        this.dtFromDate.TabIndex = 1;
        // 
        // grpFolder
        // 
        this.grpFolder.Controls.Add(this.lockfolder);
        this.grpFolder.Controls.Add(this.deletesourceitem);
        this.grpFolder.Controls.Add(this.btnFileBrowsing);
        this.grpFolder.Controls.Add(this.txtMailBackupLocation);
        this.grpFolder.Controls.Add(this.label4);
        this.grpFolder.Controls.Add(this.ckbDefaultFolderPath);
        this.grpFolder.Location = new System.Drawing.Point(13, 532);
        this.grpFolder.Name = "grpFolder";
        this.grpFolder.Size = new System.Drawing.Size(653, 95);
        this.grpFolder.TabIndex = 53;
        this.grpFolder.TabStop = false;
        this.grpFolder.Text = "Backup/ Archive Location";
        // 
        // lockfolder
        // 
        this.lockfolder.AutoSize = true;
        this.lockfolder.Font = new System.Drawing.Font("Verdana", 9F);
        this.lockfolder.Location = new System.Drawing.Point(203, 61);
        this.lockfolder.Name = "lockfolder";
        this.lockfolder.Size = new System.Drawing.Size(138, 19);
        this.lockfolder.TabIndex = 33;
        this.lockfolder.Text = "Lock source folder";
        this.lockfolder.UseVisualStyleBackColor = true;
        // 
        // deletesourceitem
        // 
        this.deletesourceitem.AutoSize = true;
        this.deletesourceitem.Font = new System.Drawing.Font("Verdana", 9F);
        this.deletesourceitem.Location = new System.Drawing.Point(19, 61);
        this.deletesourceitem.Name = "deletesourceitem";
        this.deletesourceitem.Size = new System.Drawing.Size(141, 19);
        this.deletesourceitem.TabIndex = 32;
        this.deletesourceitem.Text = "Delete Source item";
        this.deletesourceitem.UseVisualStyleBackColor = true;
        this.deletesourceitem.CheckedChanged += new System.EventHandler(this.DeletesourceitemCheckedChanged);
        // 
        // btnFileBrowsing
        // 
        this.btnFileBrowsing.Image = ((System.Drawing.Image)(resources.GetObject("btnFileBrowsing.Image")));
        this.btnFileBrowsing.Location = new System.Drawing.Point(596, 15);
        this.btnFileBrowsing.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.btnFileBrowsing.Name = "btnFileBrowsing";
        this.btnFileBrowsing.Size = new System.Drawing.Size(49, 46);
        this.btnFileBrowsing.TabIndex = 31;
        this.btnFileBrowsing.TabStop = false;
        this.btnFileBrowsing.Click += new System.EventHandler(this.BtnFileBrowsingClick);
        // 
        // txtMailBackupLocation
        // 
        this.txtMailBackupLocation.BackColor = System.Drawing.Color.White;
        this.txtMailBackupLocation.Font = new System.Drawing.Font("Verdana", 10F);
        this.txtMailBackupLocation.Location = new System.Drawing.Point(264, 28);
        this.txtMailBackupLocation.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.txtMailBackupLocation.Name = "txtMailBackupLocation";
        this.txtMailBackupLocation.ReadOnly = true;
        this.txtMailBackupLocation.Size = new System.Drawing.Size(323, 23);
        this.txtMailBackupLocation.TabIndex = 30;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Font = new System.Drawing.Font("Verdana", 9F);
        this.label4.Location = new System.Drawing.Point(145, 31);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(100, 15);
        this.label4.TabIndex = 29;
        this.label4.Text = "Backup Location";
        // 
        // ckbDefaultFolderPath
        // 
        this.ckbDefaultFolderPath.AutoSize = true;
        this.ckbDefaultFolderPath.Checked = true;
        this.ckbDefaultFolderPath.CheckState = System.Windows.Forms.CheckState.Checked;
        this.ckbDefaultFolderPath.Font = new System.Drawing.Font("Verdana", 9F);
        this.ckbDefaultFolderPath.Location = new System.Drawing.Point(19, 31);
        this.ckbDefaultFolderPath.Name = "ckbDefaultFolderPath";
        this.ckbDefaultFolderPath.Size = new System.Drawing.Size(95, 19);
        this.ckbDefaultFolderPath.TabIndex = 5;
        this.ckbDefaultFolderPath.Text = "Set Default";
        this.ckbDefaultFolderPath.UseVisualStyleBackColor = true;
        this.ckbDefaultFolderPath.CheckedChanged += new System.EventHandler(this.CkbDefaultFolderPathCheckedChanged);
        // 
        // grpBackuplocation
        // 
        this.grpBackuplocation.Controls.Add(this.selectchangeditem);
        this.grpBackuplocation.Controls.Add(this.txtPrefix);
        this.grpBackuplocation.Controls.Add(this.chkMboxFIle);
        this.grpBackuplocation.Controls.Add(this.fromscrath);
        this.grpBackuplocation.Controls.Add(this.chkPSTFile);
        this.grpBackuplocation.Controls.Add(this.rdoMailbox);
        this.grpBackuplocation.Controls.Add(this.txtMBOXFilePath);
        this.grpBackuplocation.Location = new System.Drawing.Point(11, 289);
        this.grpBackuplocation.Name = "grpBackuplocation";
        this.grpBackuplocation.Size = new System.Drawing.Size(659, 159);
        this.grpBackuplocation.TabIndex = 56;
        this.grpBackuplocation.TabStop = false;
        this.grpBackuplocation.Text = "Select type of mail";
        // 
        // selectchangeditem
        // 
        this.selectchangeditem.AutoSize = true;
        this.selectchangeditem.Location = new System.Drawing.Point(58, 123);
        this.selectchangeditem.Name = "selectchangeditem";
        this.selectchangeditem.Size = new System.Drawing.Size(220, 17);
        this.selectchangeditem.TabIndex = 35;
        this.selectchangeditem.Text = "Migrate Non-Archive Mailbox Content";
        this.selectchangeditem.UseVisualStyleBackColor = true;
        this.selectchangeditem.CheckedChanged += new System.EventHandler(this.SelectchangeditemCheckedChanged);
        // 
        // txtPrefix
        // 
        this.txtPrefix.Enabled = false;
        this.txtPrefix.Font = new System.Drawing.Font("Verdana", 12F);
        this.txtPrefix.Location = new System.Drawing.Point(322, 116);
        this.txtPrefix.Name = "txtPrefix";
        this.txtPrefix.Size = new System.Drawing.Size(204, 26);
        this.txtPrefix.TabIndex = 34;
        // 
        // chkMboxFIle
        // 
        this.chkMboxFIle.AutoSize = true;
        this.chkMboxFIle.Location = new System.Drawing.Point(58, 56);
        this.chkMboxFIle.Name = "chkMboxFIle";
        this.chkMboxFIle.Size = new System.Drawing.Size(220, 17);
        this.chkMboxFIle.TabIndex = 33;
        this.chkMboxFIle.Text = "Migrate Non-Archive Mailbox Content";
        this.chkMboxFIle.UseVisualStyleBackColor = true;
        this.chkMboxFIle.CheckedChanged += new System.EventHandler(this.ChkMboxFileCheckedChanged);
        // 
        // fromscrath
        // 
        this.fromscrath.AutoSize = true;
        this.fromscrath.Enabled = false;
        this.fromscrath.Location = new System.Drawing.Point(322, 20);
        this.fromscrath.Name = "fromscrath";
        this.fromscrath.Size = new System.Drawing.Size(189, 17);
        this.fromscrath.TabIndex = 31;
        this.fromscrath.Text = "Migrate From Scratch to Destination";
        this.fromscrath.UseVisualStyleBackColor = true;
        // 
        // chkPSTFile
        // 
        this.chkPSTFile.AutoSize = true;
        this.chkPSTFile.Font = new System.Drawing.Font("Verdana", 9F);
        this.chkPSTFile.Location = new System.Drawing.Point(35, 89);
        this.chkPSTFile.Name = "chkPSTFile";
        this.chkPSTFile.Size = new System.Drawing.Size(166, 19);
        this.chkPSTFile.TabIndex = 30;
        this.chkPSTFile.Text = "Migrate To PST Files";
        this.chkPSTFile.UseVisualStyleBackColor = true;
        // 
        // rdoMailbox
        // 
        this.rdoMailbox.AutoSize = true;
        this.rdoMailbox.Checked = true;
        this.rdoMailbox.Font = new System.Drawing.Font("Verdana", 9F);
        this.rdoMailbox.Location = new System.Drawing.Point(35, 23);
        this.rdoMailbox.Name = StringLookup.Get(-1998035938);
        this.rdoMailbox.Size = new System.Drawing.Size(169, 19);
        this.rdoMailbox.TabIndex = 29;
        this.rdoMailbox.TabStop = true;
        this.rdoMailbox.Text = StringLookup.Get(-1998035956);
        this.rdoMailbox.UseVisualStyleBackColor = true;
        // 
        // txtMBOXFilePath
        // 
        this.txtMBOXFilePath.Enabled = false;
        this.txtMBOXFilePath.Font = new System.Drawing.Font("Verdana", 12F);
        this.txtMBOXFilePath.Location = new System.Drawing.Point(322, 51);
        this.txtMBOXFilePath.Name = "txtMBOXFilePath";
        this.txtMBOXFilePath.Size = new System.Drawing.Size(204, 26);
        this.txtMBOXFilePath.TabIndex = 5;
        // 
        // MailImportForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(681, 680);
        this.Controls.Add(this.grpBackuplocation);
        this.Controls.Add(this.chkNonArchiveMailbox);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.grpFolder);
        this.Controls.Add(this.ckbSelectAll);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.lstFolderList);
        this.Controls.Add(this.btnExit);
        this.Controls.Add(this.btnMigrate);
        this.Controls.Add(this.grpLoadUserCSVFile);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MaximumSize = new System.Drawing.Size(697, 719);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(697, 719);
        this.Name = "Login_Exchange";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Migrate PST To Office365";
        this.grpLoadUserCSVFile.ResumeLayout(false);
        this.grpLoadUserCSVFile.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.grpFolder.ResumeLayout(false);
        this.grpFolder.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.btnFileBrowsing)).EndInit();
        this.grpBackuplocation.ResumeLayout(false);
        this.grpBackuplocation.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

	}
}
