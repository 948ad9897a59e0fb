/*
 * Runs a migration of PST files into Exchange mailboxes on a worker thread while this small dialog
 * shows progress and offers Pause and Close. The constructor stores the options, Load starts the
 * worker, and the worker checks the license and then walks each ImportItem, opening its PST and
 * choosing a per-file path from the calendar, contacts, mailbox and target-folder options. The
 * per-folder methods recurse through PST subfolders, upload items one by one and update the
 * progress bar and status label through Invoke on small context objects. Pause, Close and network
 * changes suspend, resume or abort that one thread, and most stages can append to a single log
 * file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Exchange;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using TreeksLicensingLibrary2.EasyIntegration;

public sealed partial class MigrationForm : Form {
    /// <summary>
    /// Count of PST files that RunMigration has counted in the current run. The constructor sets it
    /// to 0, and it is rewritten after each ImportItem, whether or not that item succeeded.
    /// </summary>
    private int progress;
    /// <summary>
    /// Name of the mailbox folder that receives the data. An empty string selects the paths that
    /// write into the mailbox's own folder tree. The test is against string.Empty, so null takes
    /// the named-folder paths.
    /// </summary>
    private string targetFolderName;
    /// <summary>
    /// Shared by every upload on the worker thread. RunMigration treats null as a failed connection
    /// and skips the item with a message.
    /// </summary>
    private IEWSClient exchangeClient;
    /// <summary>
    /// The single worker running CheckLicenseAndStart. It is null until Load runs, and Pause, Close
    /// and the network handler suspend, resume or abort this same thread.
    /// </summary>
    private Thread migrationThread;
    /// <summary>
    /// When true, each PST folder stops after 20 messages and its progress bar is sized to 20.
    /// CheckLicenseAndStart sets it to true on both paths where the license dialog returns OK,
    /// overriding the constructor value.
    /// </summary>
    private bool isTrial;
    private bool migrateToMailbox;
    private bool migrateCalendar;
    private bool migrateContacts;
    /// <summary>
    /// Read by MigrateFolderToTarget. When true, items of an IPF.Appointment folder go to the
    /// mailbox calendar instead of into a copied folder under the backup folder.
    /// </summary>
    private bool calendarToMailbox;
    private bool enableLog;
    /// <summary>
    /// When true, an item is uploaded only if the date part of its chosen date lies between
    /// fromDate and toDate, with both ends included. For example, with fromDate at 10:00 and toDate
    /// at 08:00 of the same day, an item dated 23:00 that day still passes. Items outside the range
    /// are skipped without a log line.
    /// </summary>
    private bool useDateFilter;
    private DateTime fromDate;
    private DateTime toDate;
    /// <summary>
    /// Holds the log directory passed to the constructor. When logging is on, it then holds the
    /// full path of this run's log file, and each write opens that file in append mode and closes
    /// it again.
    /// </summary>
    private string logFilePath;
    private Label statusLabel;
    private Button closeButton;
    private ProgressBar progressBar;
    private Button pauseButton;
    /// <summary>
    /// Built by a field initializer, so the object exists before the constructor body runs.
    /// CheckLicenseAndStart reads its MyLicense on the worker thread.
    /// </summary>
    private TLLInterface license = new TLLInterface(LicenseKeyProvider.bhp(), StringLookup.avd(-1998034733));
    /// <summary>
    /// The constructor replaces this list with the caller's own list object, so RunMigration
    /// iterates that list itself and not a copy.
    /// </summary>
    private List<ImportItem> items = new List<ImportItem>();
    private IContainer components = null;

    /// <summary>
    /// Only stores the options and prepares logging. No connection or file access happens until
    /// Load starts the worker. SetLogFilePath must first store logDirectory, because the two
    /// Path.Combine calls below build on it.
    /// </summary>
    public MigrationForm(IEWSClient exchangeClient, List<ImportItem> items, bool isTrial, bool migrateToMailbox, string targetFolderName, bool useDateFilter, DateTime fromDate, DateTime toDate, bool enableLog, string logDirectory, bool migrateCalendar, bool migrateContacts, bool calendarToMailbox) {
        this.InitializeComponent();
        this.SetExchangeClient(exchangeClient);
        this.items = items;
        this.migrateToMailbox = migrateToMailbox;
        this.targetFolderName = targetFolderName;
        this.isTrial = isTrial;
        this.SetProgress(0);
        this.migrateCalendar = migrateCalendar;
        this.migrateContacts = migrateContacts;
        this.calendarToMailbox = calendarToMailbox;
        this.useDateFilter = useDateFilter;
        this.fromDate = fromDate;
        this.toDate = toDate;
        this.enableLog = enableLog;
        this.SetLogFilePath(logDirectory);
        if ((this.enableLog)) {
            // logDirectory is joined to "log" with a separator, so "C:\data" gives the directory
            // "C:\data\log".
            Directory.CreateDirectory(Path.Combine(this.GetLogFilePath(), "log"));
            // The file name is the local long time string with colons and spaces removed, so
            // 3:45:07 PM gives log_34507PM.txt inside the log directory. The exact form follows
            // the current culture's time format.
            this.SetLogFilePath(Path.Combine(this.GetLogFilePath(), "log\\log_" + (System.DateTime.Now.ToLongTimeString().Replace(":", string.Empty).Replace(" ", string.Empty) + ".txt")));
        }

        // The event is static, so Dispose must remove this handler. Otherwise the static event
        // keeps a reference to the form and keeps calling the handler after the dialog is gone.
        NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(this.NetworkChange_NetworkAvailabilityChanged);
    }

    public int GetProgress() {
        return this.progress;
    }

    public void SetProgress(int progress) {
        this.progress = progress;
    }

    public IEWSClient GetExchangeClient() {
        return this.exchangeClient;
    }

    public void SetExchangeClient(IEWSClient exchangeClient) {
        this.exchangeClient = exchangeClient;
    }

    public string GetLogFilePath() {
        return this.logFilePath;
    }

    public void SetLogFilePath(string logFilePath) {
        this.logFilePath = logFilePath;
    }

    /// <summary>
    /// Suspends the worker when the network drops and resumes it when the network returns. It keeps
    /// the Pause button text matched to the thread state, because PauseButton_Click reads that text
    /// to decide which way to flip. The text is changed through Invoke, since this handler may run
    /// off the UI thread.
    /// </summary>
    private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e) {
        if ((e.IsAvailable)) {
            this.Invoke(new MethodInvoker(this.SetPauseButtonText));
            // The button text is set back to "Pause" first, so PauseButton_Click stays in step
            // with the real thread state. A worker the user has already resumed is left running.
            if (((this.migrationThread.ThreadState & ThreadState.Suspended) != 0)) {
                this.migrationThread.Resume();
            }
            if ((this.enableLog)) {
                using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                    w.WriteLine((System.DateTime.Now + ": Online"));
                }
            }

            return;
        }

        this.Invoke(new MethodInvoker(this.SetResumeButtonText));
        // Suspend runs before the message box, so no further uploads start while the dialog waits
        // for the user. The user resumes with the button, or this handler resumes when the network
        // comes back. A worker that has already ended can't be suspended.
        if ((this.migrationThread.IsAlive)) {
            this.migrationThread.Suspend();
        }
        if ((this.enableLog)) {
            using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                w.WriteLine((System.DateTime.Now + ": Offline"));
            }
        }

        MessageBox.Show("Network connectivity problem. Please make sure you have stable internet connection and click Resume button.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Starts the migration only once the form has loaded, so the controls already have handles
    /// before the worker's first Invoke. All uploads then run on this thread, and the UI thread
    /// stays free to handle Pause and Close.
    /// </summary>
    private void MigrationForm_Load(object sender, EventArgs e) {
        this.migrationThread = new Thread(new ThreadStart(this.CheckLicenseAndStart));
        this.migrationThread.Start();
    }

    private void CloseButton_Click(object sender, EventArgs e) {
        // The worker is aborted whether it is running, blocked inside Invoke (WaitSleepJoin) or
        // paused (Suspended). A paused worker is resumed first, because a suspended thread can't
        // be aborted. Aborting a worker that has already ended does nothing, and the dialog
        // closes either way.
        if ((this.migrationThread != null)) {
            if (((this.migrationThread.ThreadState & ThreadState.Suspended) != 0)) {
                this.migrationThread.Resume();
            }

            this.migrationThread.Abort();
            // Abort tells the caller that the user stopped the run. This is distinct from OK,
            // which RunMigration sets only when at least one file was counted.
            this.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.Close();
        }
    }

    /// <summary>
    /// Runs on the worker. With no license or a demo license it shows the license dialog. OK with
    /// px() true starts a trial run. OK with px() false marks the run as trial, shows the info
    /// dialog and migrates nothing. Any other result ends the worker with nothing done. A full
    /// license goes straight to RunMigration with the constructor's isTrial.
    /// </summary>
    private void CheckLicenseAndStart() {
        if (((this.license.MyLicense == null) || this.license.MyLicense.IsDemo)) {
            LicenseDialog licenseDialog = new LicenseDialog();
            if ((licenseDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)) {
                if ((licenseDialog.px())) {
                    this.isTrial = true;
                    this.RunMigration();
                    return;
                }

                this.isTrial = true;
                LicenseInfoDialog infoDialog = new LicenseInfoDialog();
                infoDialog.ShowDialog();
            }

            return;
        }

        this.RunMigration();
    }

    /// <summary>
    /// Processes the ImportItems in list order, one PST at a time, and adds to migrated each file
    /// whose chosen path finished without an escaping failure. An item with a blank path or
    /// address, a null client, or a failure inside the outer try shows a message, and the loop goes
    /// on. Only the two IPM_SUBTREE branches below return early.
    /// </summary>
    private void RunMigration() {
        if ((this.enableLog)) {
            using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                w.WriteLine((System.DateTime.Now + ": Started!"));
            }
        }

        // Counts files, not messages. A file whose folders upload only in part still counts once,
        // because per-message failures are caught and logged inside the folder methods.
        int migrated = 0;
        // Each item is handled on its own, with its own job object, mailbox lookup and PST stream.
        // The using blocks close the stream and storage before the next item starts.
        foreach (ImportItem importItem in this.items) {
            MailboxJob job = new MailboxJob();
            job.Owner = this;
            job.Item = importItem;
            // A blank PST path or a blank mailbox only shows a message. The loop then moves on to
            // the next item.
            if ((job.Item.GetPstFilePath() == null || job.Item.GetPstFilePath() == string.Empty)) {
                // The same message is shown for a blank PST path and for a blank address, and that
                // item is not counted.
                MessageBox.Show("Landed on blank page. Please make sure before click start, all credentails field should not be blank.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            else if ((job.Item.GetEmailAddress() == null || job.Item.GetEmailAddress() == string.Empty)) {
                MessageBox.Show("Landed on blank page. Please make sure before click start, all credentails field should not be blank.", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            else {
                try {
                    // ShowMailbox runs on the UI thread before any connection is made. Invoke
                    // blocks the worker until it returns.
                    this.Invoke(new MethodInvoker(job.ShowMailbox));
                    if ((this.GetExchangeClient() != null)) {
                        // Any exception here, or while opening the PST below, falls to the catches
                        // at the end of this item. Those show a message, and the loop moves on to
                        // the next file.
                        ExchangeMailboxInfo mailboxInfo = this.GetExchangeClient().GetMailboxInfo(job.Item.GetEmailAddress());
                        // The PST file is opened read-only with FileShare.Read so other readers of the
                        // file are not blocked.
                        using (FileStream s = new FileStream(job.Item.GetPstFilePath(), FileMode.Open, FileAccess.Read, FileShare.Read))
                        using (PersonalStorage storage = PersonalStorage.FromStream(s)) {
                            // The calendar and contacts options are checked before
                            // migrateToMailbox. With either set, only those PST folders are
                            // copied, and the mailbox flag only picks their destination inside
                            // MigrateCalendarToFolder and MigrateContactsToFolder. Example:
                            // migrateCalendar true, migrateContacts false and migrateToMailbox
                            // true upload the Appointments folder to the mailbox calendar.
                            if ((this.migrateCalendar && !this.migrateContacts)) {
                                this.MigrateCalendarToFolder(mailboxInfo, storage.GetPredefinedFolder(StandardIpmFolder.Appointments));
                                migrated++;
                            }

                            else if ((this.migrateContacts && !this.migrateCalendar)) {
                                this.MigrateContactsToFolder(mailboxInfo, storage.GetPredefinedFolder(StandardIpmFolder.Contacts));
                                migrated++;
                            }

                            else if ((this.migrateContacts && this.migrateCalendar)) {
                                // Contacts go first, then the calendar. The file is counted once
                                // for both.
                                this.MigrateContactsToFolder(mailboxInfo, storage.GetPredefinedFolder(StandardIpmFolder.Contacts));
                                this.MigrateCalendarToFolder(mailboxInfo, storage.GetPredefinedFolder(StandardIpmFolder.Appointments));
                                migrated++;
                            }

                            else if (this.migrateToMailbox) {
                                // Empty target: each top-level PST folder is mirrored into the
                                // mailbox's own tree by MigrateFolder. A failure that escapes
                                // MigrateFolder lands in the empty catch. That also skips the
                                // remaining top-level folders and the count for this file.
                                if ((this.targetFolderName == string.Empty)) {
                                    try {
                                        foreach (FolderInfo folder in storage.RootFolder.EnumerateFolders()) {
                                            this.MigrateFolder(this.GetExchangeClient().GetMailboxInfo(job.Item.GetEmailAddress()), folder);
                                        }

                                        migrated++;
                                    }

                                    catch (Exception) {
                                    }
                                }

                                else {
                                    try {
                                        ExchangeFolderInfo folderInfo = new ExchangeFolderInfo();
                                        ExchangeFolderInfo backupFolder = new ExchangeFolderInfo();
                                        // Named target: the folder is found or created under the
                                        // mailbox root, then a per-file backup folder is found or
                                        // created under it. A second run on the same UTC day
                                        // reuses that backup folder, and a run on another day
                                        // creates a new one.
                                        if ((!this.GetExchangeClient().FolderExists(this.GetExchangeClient().GetMailboxInfo(job.Item.GetEmailAddress()).RootUri, this.targetFolderName, out folderInfo))) {
                                            folderInfo = this.GetExchangeClient().CreateFolder(this.GetExchangeClient().GetMailboxInfo(job.Item.GetEmailAddress()).RootUri, this.targetFolderName);
                                        }

                                        // The name is the PST file name without its extension, an
                                        // underscore, the UTC date as a culture-formatted long
                                        // date, and "_Backup". For archive.pst it starts with
                                        // archive_ and ends with _Backup.
                                        string name = Path.GetFileNameWithoutExtension(job.Item.GetPstFilePath()) + "_" + (System.DateTime.UtcNow.ToLongDateString() + "_Backup");
                                        if ((!this.GetExchangeClient().FolderExists(folderInfo.Uri, name, out backupFolder))) {
                                            backupFolder = this.GetExchangeClient().CreateFolder(folderInfo.Uri, name);
                                        }

                                        // Each top-level PST folder is copied under the backup
                                        // folder, so the PST's tree appears below targetFolderName
                                        // and then the backup folder.
                                        foreach (FolderInfo folder in storage.RootFolder.EnumerateFolders()) {
                                            this.MigrateFolderToTarget(this.GetExchangeClient().GetMailboxInfo(job.Item.GetEmailAddress()), folder, backupFolder);
                                        }

                                        migrated++;
                                    }

                                    catch (Exception) {
                                    }
                                }
                                // Each sub-branch counts the file only when its try block
                                // ends without a failure.
                            }

                            else if ((this.targetFolderName == string.Empty)) {
                                try {
                                    ExchangeFolderInfo subtreeFolder = this.GetExchangeClient().GetFolderInfo("IPM_SUBTREE");
                                    ExchangeFolderInfo backupFolder = new ExchangeFolderInfo();
                                    if ((subtreeFolder != null)) {
                                        string name = Path.GetFileNameWithoutExtension(job.Item.GetPstFilePath()) + "_" + (System.DateTime.UtcNow.ToLongDateString() + "_Backup");
                                        if ((!this.GetExchangeClient().FolderExists(subtreeFolder.Uri, name, out backupFolder))) {
                                            backupFolder = this.GetExchangeClient().CreateFolder(subtreeFolder.Uri, name);
                                        }
                                    }

                                    else {
                                        MessageBox.Show("Fail to upload! Please delete Modern auth connecter and try again!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                }

                                catch (Exception exception) {
                                    MessageBox.Show(exception.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }

                            else {
                                // Not to the mailbox, named target: this branch finds or creates
                                // the target folder under IPM_SUBTREE and leaves migrated
                                // unchanged. Like the branch above, it ends the whole run on a
                                // null subtree folder or an exception.
                                try {
                                    ExchangeFolderInfo subtreeFolder = this.GetExchangeClient().GetFolderInfo("IPM_SUBTREE");
                                    ExchangeFolderInfo targetFolder = new ExchangeFolderInfo();
                                    if ((subtreeFolder != null)) {
                                        if ((!this.GetExchangeClient().FolderExists(subtreeFolder.Uri, this.targetFolderName, out targetFolder))) {
                                            targetFolder = this.GetExchangeClient().CreateFolder(subtreeFolder.Uri, this.targetFolderName);
                                        }
                                    }

                                    else {
                                        MessageBox.Show("Fail to upload! Please delete Modern auth connecter and try again!", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                }

                                catch (Exception exception) {
                                    MessageBox.Show(exception.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                        }
                    }

                    else {
                        MessageBox.Show("Can't connect to your mailbox. Please make sure you have credentials corrected or try again.", "Skip Mailbox " + job.Item.GetEmailAddress(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // None keeps the dialog open, and the loop continues with the next item.
                        this.DialogResult = System.Windows.Forms.DialogResult.None;
                    }
                }

                catch (WebException exception) {
                    MessageBox.Show(exception.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                catch (Exception exception) {
                    // An exception whose message is exactly "Pipe is broken" skips the item
                    // without a message. Any other message text becomes the message box caption.
                    if ((exception.Message != "Pipe is broken")) {
                        MessageBox.Show("Can't connect to your mailbox, Please make sure you have credentials corrected or try again.", exception.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }

            // Written after every item, counted or skipped. For example, after three items where
            // the second failed, it is 2.
            this.SetProgress(migrated);
        }

        // When the form was shown with ShowDialog, setting OK closes it and the caller receives
        // OK. With no file counted, None leaves it open, and the user leaves through Close, which
        // reports Abort.
        if ((migrated > 0)) {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        else {
            this.DialogResult = System.Windows.Forms.DialogResult.None;
        }

        if ((this.enableLog)) {
            using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                w.WriteLine((System.DateTime.Now + ": Finished!"));
            }
        }
    }

    /// <summary>
    /// Routes one top-level PST folder by a case-sensitive substring of its display name, tested in
    /// this order: Contact, Calendar, Task, then anything else as mail. So "Contacts" and "My
    /// Contacts" go to MigrateContacts, a folder named "Contact Calendar" also goes there, and a
    /// lower-case "calendar" is treated as mail.
    /// </summary>
    private void MigrateFolder(ExchangeMailboxInfo mailboxInfo, FolderInfo folder) {
        if ((folder.DisplayName.Contains("Contact"))) {
            this.MigrateContacts(mailboxInfo, folder);
            return;
        }

        if ((folder.DisplayName.Contains("Calendar"))) {
            this.MigrateCalendar(mailboxInfo, folder);
            return;
        }

        if ((folder.DisplayName.Contains("Task"))) {
            this.MigrateTasks(mailboxInfo, folder);
            return;
        }

        // The mailbox root's folder info is the parent. A PST folder named Projects therefore
        // becomes a top-level mailbox folder Projects, unless MigrateMailFolder maps its name to a
        // well-known folder.
        this.MigrateMailFolder(mailboxInfo, folder, this.GetExchangeClient().GetFolderInfo(mailboxInfo.RootUri));
    }

    /// <summary>
    /// Uploads the contacts of one PST folder into the mailbox Contacts folder, then does the same
    /// for all its subfolders, which flattens the PST structure. A failing contact is logged and
    /// skipped. An exception outside the per-item try silently ends this folder and its remaining
    /// subfolders.
    /// </summary>
    private void MigrateContacts(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder) {
        MailboxContactFolderContext context = new MailboxContactFolderContext();
        context.Owner = this;
        context.Folder = pstFolder;
        try {
            int counter = 0;
            // Prepares the bar and label for this folder on the UI thread before the first item.
            this.Invoke(new MethodInvoker(context.StartFolder));
            MapiContact contact = new MapiContact();
            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                MailboxContactMessageContext messageContext = new MailboxContactMessageContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                // The label is updated before the trial check, so in a trial run the 21st subject
                // appears briefly before the loop stops.
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                // counter counts attempts, failed ones included, so a trial run stops after 20
                // messages per folder even when some failed. Each subfolder starts again at 0.
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    contact = (MapiContact)messageContext.Message.ToMapiMessageItem();
                    // The contact is created first, then moved into the mailbox Contacts folder by
                    // the item URI that CreateContact returns.
                    string itemUri = this.GetExchangeClient().CreateContact(contact);
                    this.GetExchangeClient().MoveItem(itemUri, mailboxInfo.ContactsUri);
                    // The AdvanceProgress delegate is built at the first successful item and
                    // stored on the folder context, so later items reuse it. The bar advances only
                    // for items that reach this line.
                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload Contact - " + contact.NameInfo.DisplayName + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            // The bar returns to 0 before the subfolders are walked, and each subfolder starts its
            // own pass through StartFolder.
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    this.MigrateContacts(mailboxInfo, subFolder);
                }
            }
        }

        catch (Exception) {
        }
    }

    /// <summary>
    /// Appends each appointment of one PST folder, and recursively of its subfolders, to the
    /// mailbox calendar. Each stored message is converted to a mail message with ConvertAsTnef set.
    /// With the date filter on, EndDate decides, so a meeting that starts before fromDate but ends
    /// on fromDate's day is uploaded.
    /// </summary>
    private void MigrateCalendar(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder) {
        CalendarFolderContext context = new CalendarFolderContext();
        context.Owner = this;
        context.Folder = pstFolder;
        try {
            int counter = 0;
            this.Invoke(new MethodInvoker(context.StartFolder));
            MapiCalendar calendar = new MapiCalendar();
            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                CalendarMessageContext messageContext = new CalendarMessageContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    if ((this.useDateFilter)) {
                        // The appointment object is built only on the filtered path, where its
                        // EndDate is read. Both paths upload the stored message itself.
                        calendar = (MapiCalendar)messageContext.Message.ToMapiMessageItem();
                        if (((calendar.EndDate.Date >= this.fromDate.Date) && (calendar.EndDate.Date <= this.toDate.Date))) {
                            this.GetExchangeClient().AppendMessage(mailboxInfo.CalendarUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                        }
                    }

                    else {
                        this.GetExchangeClient().AppendMessage(mailboxInfo.CalendarUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                    }

                    // Also reached for items skipped by the filter, so the bar counts items
                    // examined, not items uploaded.
                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload Calendar - " + calendar.Subject + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    this.MigrateCalendar(mailboxInfo, subFolder);
                }
            }
        }

        catch (Exception) {
        }
    }

    /// <summary>
    /// Rebuilds each PST task as an Exchange task, field by field, and creates it in the mailbox
    /// Tasks folder. Subfolders recurse into the same Tasks folder. With the filter on, a task is
    /// created only when the day of its DueDate lies in the range, and filtered tasks still advance
    /// the bar.
    /// </summary>
    private void MigrateTasks(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder) {
        TaskFolderContext context = new TaskFolderContext();
        context.Owner = this;
        context.Folder = pstFolder;
        try {
            int counter = 0;
            this.Invoke(new MethodInvoker(context.StartFolder));
            MapiTask task = new MapiTask();
            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                TaskMessageContext messageContext = new TaskMessageContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                // Same 20-attempt trial cap per folder as the other folder methods.
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    task = (MapiTask)messageContext.Message.ToMapiMessageItem();
                    ExchangeTask exchangeTask = new ExchangeTask();
                    exchangeTask.Subject = task.Subject;
                    exchangeTask.Status = task.Status;
                    exchangeTask.StartDate = task.StartDate;
                    exchangeTask.PercentComplete = (float)task.PercentComplete;
                    exchangeTask.Body = task.Body;
                    exchangeTask.DueDate = task.DueDate;
                    exchangeTask.CompletionDate = task.DateCompleted;
                    foreach (MapiAttachment attachment in task.Attachments) {
                        // Each attachment passes through a file in the temp directory named after
                        // the attachment. Path.GetFileName drops any directory part of that name,
                        // so the file stays in the temp directory. The file is deleted right after
                        // the Attachment is built from it.
                        string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(attachment.FileName));
                        attachment.Save(tempFile);
                        exchangeTask.Attachments.Add(new Attachment(tempFile));
                        File.Delete(tempFile);
                    }

                    exchangeTask.ActualWork = task.ActualEffort;
                    foreach (MapiRecipient recipient in task.Recipients) {
                        exchangeTask.Attendees.Add(recipient.EmailAddress);
                    }

                    exchangeTask.BillingInformation = task.Billing;
                    // Companies is checked for null before its loop.
                    if ((task.Companies != null)) {
                        foreach (string company in task.Companies) {
                            exchangeTask.Companies.Add(company);
                        }
                    }

                    exchangeTask.Mileage = task.Mileage;
                    exchangeTask.ReminderDate = task.ReminderTime;
                    if ((this.useDateFilter)) {
                        if (((exchangeTask.DueDate.Date >= this.fromDate.Date) && (exchangeTask.DueDate.Date <= this.toDate.Date))) {
                            this.GetExchangeClient().CreateTask(mailboxInfo.TasksUri, exchangeTask);
                        }
                    }

                    else {
                        this.GetExchangeClient().CreateTask(mailboxInfo.TasksUri, exchangeTask);
                    }

                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload Task - " + task.Subject + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    this.MigrateTasks(mailboxInfo, subFolder);
                }
            }
        }

        catch (Exception) {
        }
    }

    /// <summary>
    /// Copies one PST mail folder into the mailbox under parentFolder. Well-known names map onto
    /// the mailbox's own folders, and any other folder is recreated. It then recurses with the
    /// resulting folder as the new parent, so the PST hierarchy is mirrored. Name tests here are
    /// exact matches, unlike MigrateFolder's substring tests: a nested folder named "Contact" goes
    /// to MigrateContacts, but "Contacts" is copied as mail.
    /// </summary>
    private void MigrateMailFolder(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder, ExchangeFolderInfo parentFolder) {
        GenericFolderContext context = new GenericFolderContext();
        context.Owner = this;
        context.Folder = pstFolder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        string displayName = context.Folder.DisplayName;
        if ((displayName == "Contact")) {
            this.MigrateContacts(mailboxInfo, context.Folder);
            return;
        }

        if ((displayName == "Calendar")) {
            this.MigrateCalendar(mailboxInfo, context.Folder);
            return;
        }

        if ((displayName == "Task")) {
            this.MigrateTasks(mailboxInfo, context.Folder);
            return;
        }

        // Inbox maps to the mailbox Inbox only directly under the root; a nested Inbox is found or
        // created under its parent. The other well-known names map at any depth, but only as exact
        // names: "Sent Items" is not "Sent", so it becomes an ordinary folder.
        if ((displayName == "Inbox")) {
            if ((parentFolder.Uri == mailboxInfo.RootUri)) {
                info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.InboxUri);
            }

            else if ((!this.GetExchangeClient().FolderExists(parentFolder.Uri, displayName, out info))) {
                info = this.GetExchangeClient().CreateFolder(parentFolder.Uri, displayName);
            }
        }

        else if ((displayName == "Drafts")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.DraftsUri);
        }

        else if ((displayName == "Outbox")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.OutboxUri);
        }

        else if ((displayName == "Sent")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.SentItemsUri);
        }

        else if ((displayName == "Junk")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.JunkeMailsUri);
        }

        else if ((displayName == "Deleted")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.DeletedItemsUri);
        }

        else if ((displayName == "Notes")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.NotesUri);
        }

        else if ((displayName == "Journal")) {
            info = this.GetExchangeClient().GetFolderInfo(mailboxInfo.JournalUri);
        }

        else if ((this.GetExchangeClient().FolderExists(parentFolder.Uri, displayName))) {
            // The first call only tests whether the folder exists; this second call fetches its
            // info into info.
            this.GetExchangeClient().FolderExists(parentFolder.Uri, displayName, out info);
        }

        else {
            info = this.GetExchangeClient().CreateFolder(parentFolder.Uri, displayName);
        }

        // The lookups above sit outside this try, so a failure there reaches the caller. For a
        // top-level folder, RunMigration's empty catch then stops the remaining top-level folders.
        // For a subfolder, the parent's outer catch stops the parent's remaining subfolders.
        try {
            int counter = 0;
            this.Invoke(new MethodInvoker(context.UpdateHeader));
            MailMessage mail;
            try {
                // A folder found or created above, well-known ones included, is kept.
                if (((info == null) || (info.Uri == null))) {
                    // Fallback when no folder came out of the steps above: the folder is found or
                    // created by display name under the parent. A failure here is swallowed, and
                    // the item loop still runs.
                    if ((!this.GetExchangeClient().FolderExists(parentFolder.Uri, context.Folder.DisplayName))) {
                        info = this.GetExchangeClient().CreateFolder(parentFolder.Uri, context.Folder.DisplayName);
                    }

                    else {
                        this.GetExchangeClient().FolderExists(parentFolder.Uri, context.Folder.DisplayName, out info);
                    }
                }
            }

            catch (Exception) {
            }
            this.Invoke(new MethodInvoker(context.StartFolder));
            // This assignment makes mail definitely assigned for the catch below, which reads
            // mail.Subject. A failed conversion therefore logs the subject held by the previous
            // value.
            mail = new MailMessage();

            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                GenericMessageContext messageContext = new GenericMessageContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    mail = messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });

                    if ((this.useDateFilter)) {
                        // mail.Date is the converted message's date, and its day must lie between
                        // fromDate and toDate inclusive.
                        if (((mail.Date.Date >= this.fromDate.Date) && (mail.Date.Date <= this.toDate.Date))) {
                            this.GetExchangeClient().AppendMessage(info.Uri, mail);
                        }
                    }

                    else {
                        this.GetExchangeClient().AppendMessage(info.Uri, mail);
                    }

                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload " + displayName + " - " + mail.Subject + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    // info, the folder that received this folder's messages, becomes the parent.
                    // PST folders Projects and Projects/Clients therefore become Projects and
                    // Projects/Clients in the mailbox.
                    this.MigrateMailFolder(mailboxInfo, subFolder, info);
                }
            }
        }

        catch (Exception) {
        }
    }

    /// <summary>
    /// Copies one PST folder and its subtree under parentFolder, which at the top is the per-file
    /// backup folder. Each folder is recreated by display name, and every item becomes a mail
    /// message before it is appended. Items are converted by the folder's container class:
    /// appointments and the other matched classes are saved to a memory stream in a per-class
    /// format and loaded back as a MailMessage, and anything else is converted directly with
    /// ConvertAsTnef.
    /// </summary>
    private void MigrateFolderToTarget(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder, ExchangeFolderInfo parentFolder) {
        FolderMigrationContext context = new FolderMigrationContext();
        context.Owner = this;
        context.Folder = pstFolder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        try {
            int counter = 0;
            this.Invoke(new MethodInvoker(context.UpdateHeader));
            MailMessage mail;
            MapiCalendar calendar;
            try {
                // When calendarToMailbox is on, an appointment folder gets no copy, because its
                // items go to the mailbox calendar. Every other folder is found or created by name
                // under the parent. A failure here is swallowed and leaves info as created above.
                if (((context.Folder.ContainerClass != "IPF.Appointment") || !this.calendarToMailbox)) {
                    if ((!this.GetExchangeClient().FolderExists(parentFolder.Uri, context.Folder.DisplayName, out info))) {
                        info = this.GetExchangeClient().CreateFolder(parentFolder.Uri, context.Folder.DisplayName);
                    }
                }
            }

            catch (Exception) {
            }
            this.Invoke(new MethodInvoker(context.StartFolder));
            mail = new MailMessage();
            calendar = new MapiCalendar();
            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                FolderMessageContext messageContext = new FolderMessageContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    // The container class is read from the folder, not the item, so every message
                    // in an appointment folder is cast to MapiCalendar. A message of another kind
                    // fails the cast and is logged and skipped.
                    if ((messageContext.FolderContext.Folder.ContainerClass == "IPF.Appointment")) {
                        calendar = (MapiCalendar)messageContext.Message.ToMapiMessageItem();
                        MemoryStream calendarStream = new MemoryStream();
                        calendar.Save(calendarStream, AppointmentSaveFormat.Msg);
                        // The stream is rewound after Save so MailMessage.Load reads from the
                        // start, not from the end position that Save left. The other branches
                        // rewind for the same reason.
                        calendarStream.Position = 0;
                        mail = MailMessage.Load(calendarStream);
                    }

                    else if ((messageContext.FolderContext.Folder.ContainerClass == StringLookup.avd(-1998043499))) {
                        MapiContact contact = (MapiContact)messageContext.Message.ToMapiMessageItem();
                        MemoryStream contactStream = new MemoryStream();
                        contact.Save(contactStream, ContactSaveFormat.Mht);
                        contactStream.Position = 0;
                        mail = MailMessage.Load(contactStream);
                    }

                    else if ((messageContext.FolderContext.Folder.ContainerClass == StringLookup.avd(-1998043517))) {
                        MapiJournal journal = (MapiJournal)messageContext.Message.ToMapiMessageItem();
                        MemoryStream journalStream = new MemoryStream();
                        journal.Save(journalStream);
                        journalStream.Position = 0;
                        mail = MailMessage.Load(journalStream);
                    }

                    else if ((messageContext.FolderContext.Folder.ContainerClass == StringLookup.avd(-1998043471))) {
                        MapiNote note = (MapiNote)messageContext.Message.ToMapiMessageItem();
                        MemoryStream noteStream = new MemoryStream();
                        note.Save(noteStream, NoteSaveFormat.Msg);
                        noteStream.Position = 0;
                        mail = MailMessage.Load(noteStream);
                    }

                    else if ((messageContext.FolderContext.Folder.ContainerClass == StringLookup.avd(-1998043476))) {
                        MapiTask task = (MapiTask)messageContext.Message.ToMapiMessageItem();
                        MemoryStream taskStream = new MemoryStream();
                        task.Save(taskStream, TaskSaveFormat.Msg);
                        taskStream.Position = 0;
                        mail = MailMessage.Load(taskStream);
                    }

                    else {
                        mail = messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true });
                    }

                    // With calendarToMailbox on, appointments go to the mailbox calendar as the
                    // stored message converted with TNEF, and the filter reads the appointment's
                    // EndDate. All other items go to info, with the filter on mail.Date.
                    if (((messageContext.FolderContext.Folder.ContainerClass == "IPF.Appointment") && this.calendarToMailbox)) {
                        if ((this.useDateFilter)) {
                            if (((calendar.EndDate.Date >= this.fromDate.Date) && (calendar.EndDate.Date <= this.toDate.Date))) {
                                // The destination is the calendar of the mailbox being
                                // migrated.
                                this.GetExchangeClient().AppendMessage(mailboxInfo.CalendarUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                            }
                        }

                        else {
                            this.GetExchangeClient().AppendMessage(mailboxInfo.CalendarUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                        }
                    }

                    else {
                        if ((this.useDateFilter)) {
                            if (((mail.Date.Date >= this.fromDate.Date) && (mail.Date.Date <= this.toDate.Date))) {
                                this.GetExchangeClient().AppendMessage(info.Uri, mail);
                            }
                        }

                        else {
                            this.GetExchangeClient().AppendMessage(info.Uri, mail);
                        }
                    }

                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload " + messageContext.FolderContext.Folder.DisplayName + " - " + mail.Subject + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    // info is this folder's copy, so the subtree keeps its shape under the backup
                    // folder.
                    this.MigrateFolderToTarget(mailboxInfo, subFolder, info);
                }
            }
        }

        catch (Exception) {
        }
    }

    /// <summary>
    /// Uploads contacts from one PST folder and its subfolders. With migrateToMailbox on, they go
    /// into the mailbox Contacts folder; otherwise they go into a Contacts folder inside
    /// targetFolderName at the mailbox root. Each recursive call repeats the find-or-create and
    /// finds the folders made by the first call, so every level lands in the same Contacts folder.
    /// </summary>
    private void MigrateContactsToFolder(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder) {
        ContactFolderContext context = new ContactFolderContext();
        context.Owner = this;
        context.Folder = pstFolder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        ExchangeFolderInfo contactsFolder = new ExchangeFolderInfo();
        try {
            int counter = 0;
            this.Invoke(new MethodInvoker(context.StartFolder));
            MapiContact contact;
            try {
                // The folders are prepared only for the non-mailbox path. A failure here is
                // swallowed, and the item loop still runs.
                if ((!this.migrateToMailbox)) {
                    if ((!this.GetExchangeClient().FolderExists(mailboxInfo.RootUri, this.targetFolderName, out info))) {
                        info = this.GetExchangeClient().CreateFolder(mailboxInfo.RootUri, this.targetFolderName);
                    }
                    if ((!this.GetExchangeClient().FolderExists(info.Uri, "Contacts", out contactsFolder))) {
                        contactsFolder = this.GetExchangeClient().CreateFolder(info.Uri, "Contacts");
                    }
                }
            }

            catch (Exception) {
            }
            contact = new MapiContact();
            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                ContactMessageContext messageContext = new ContactMessageContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    contact = (MapiContact)messageContext.Message.ToMapiMessageItem();
                    // The mailbox path appends the stored message converted with TNEF. The folder
                    // path saves the contact as MHT, reloads it as a MailMessage and appends that.
                    if (this.migrateToMailbox) {
                        this.GetExchangeClient().AppendMessage(mailboxInfo.ContactsUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                    }

                    else {
                        MemoryStream stream = new MemoryStream();
                        contact.Save(stream, ContactSaveFormat.Mht);
                        stream.Position = 0;
                        MailMessage mail = MailMessage.Load(stream);
                        this.GetExchangeClient().AppendMessage(contactsFolder.Uri, mail);
                    }

                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload Contact - " + contact.NameInfo.DisplayName + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    this.MigrateContactsToFolder(mailboxInfo, subFolder);
                }
            }
        }

        catch (Exception) {
        }
    }

    /// <summary>
    /// Appointment counterpart of MigrateContactsToFolder. With migrateToMailbox on, items go into
    /// the mailbox calendar; otherwise they go into a Calendar folder inside targetFolderName at
    /// the root. Subfolders recurse into the same destination, and the filter uses EndDate on both
    /// paths.
    /// </summary>
    private void MigrateCalendarToFolder(ExchangeMailboxInfo mailboxInfo, FolderInfo pstFolder) {
        CalendarFolderItemContext context = new CalendarFolderItemContext();
        context.Owner = this;
        context.Folder = pstFolder;
        ExchangeFolderInfo info = new ExchangeFolderInfo();
        ExchangeFolderInfo calendarFolder = new ExchangeFolderInfo();
        try {
            int counter = 0;
            this.Invoke(new MethodInvoker(context.StartFolder));
            MapiCalendar calendar;
            try {
                if ((!this.migrateToMailbox)) {
                    if ((!this.GetExchangeClient().FolderExists(mailboxInfo.RootUri, this.targetFolderName, out info))) {
                        info = this.GetExchangeClient().CreateFolder(mailboxInfo.RootUri, this.targetFolderName);
                    }
                    if ((!this.GetExchangeClient().FolderExists(info.Uri, "Calendar", out calendarFolder))) {
                        calendarFolder = this.GetExchangeClient().CreateFolder(info.Uri, "Calendar");
                    }
                }
            }

            catch (Exception) {
            }
            calendar = new MapiCalendar();
            foreach (MapiMessage message in context.Folder.EnumerateMapiMessages()) {
                CalendarItemContext messageContext = new CalendarItemContext();
                messageContext.FolderContext = context;
                messageContext.Message = message;
                this.Invoke(new MethodInvoker(messageContext.UpdateMessageLabel));
                if ((this.isTrial && (counter >= 20))) {
                    break;
                }

                try {
                    calendar = (MapiCalendar)messageContext.Message.ToMapiMessageItem();
                    MemoryStream calendarStream = new MemoryStream();
                    calendar.Save(calendarStream, AppointmentSaveFormat.Msg);
                    // The MSG copy is saved and rewound before the branch, so the non-mailbox
                    // paths can load it straight into a MailMessage.
                    calendarStream.Position = 0;
                    // With the filter on, an appointment outside the range is skipped for both
                    // destinations. Inside the range, or with the filter off, migrateToMailbox
                    // picks the destination.
                    if ((this.useDateFilter)) {
                        if (((calendar.EndDate.Date >= this.fromDate.Date) && (calendar.EndDate.Date <= this.toDate.Date))) {
                            if ((this.migrateToMailbox)) {
                                this.GetExchangeClient().AppendMessage(mailboxInfo.CalendarUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                            }

                            else {
                                this.GetExchangeClient().AppendMessage(calendarFolder.Uri, MailMessage.Load(calendarStream));
                            }
                        }
                    }

                    else if ((this.migrateToMailbox)) {
                        this.GetExchangeClient().AppendMessage(mailboxInfo.CalendarUri, messageContext.Message.ToMailMessage(new MailConversionOptions() { ConvertAsTnef = true }));
                    }

                    else {
                        this.GetExchangeClient().AppendMessage(calendarFolder.Uri, MailMessage.Load(calendarStream));
                    }

                    this.Invoke(messageContext.FolderContext.ProgressStepInvoker ?? (messageContext.FolderContext.ProgressStepInvoker = new MethodInvoker(messageContext.FolderContext.AdvanceProgress)));
                }

                catch (Exception exception) {
                    if ((this.enableLog)) {
                        using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                            w.WriteLine((System.DateTime.Now + ": Fail to upload Calendar - " + calendar.Subject + ".(" + counter + ")  " + exception.Message));
                        }
                    }
                }
                counter++;
            }
            this.Invoke(new MethodInvoker(context.ResetProgress));
            if ((context.Folder.HasSubFolders)) {
                foreach (FolderInfo subFolder in context.Folder.EnumerateFolders()) {
                    this.MigrateCalendarToFolder(mailboxInfo, subFolder);
                }
            }
        }

        catch (Exception) {
        }
    }

    private void StatusLabel_Click(object sender, EventArgs e) {
    }

    private void ProgressBar_Click(object sender, EventArgs e) {
    }

    /// <summary>
    /// The button text is the only pause state. "Pause" suspends the worker and relabels the button
    /// Resume; any other text resumes the worker and relabels it Pause. The network handler writes
    /// the same text, so both paths agree on whether the thread is suspended.
    /// </summary>
    private void PauseButton_Click(object sender, EventArgs e) {
        // A worker that has already ended can't be paused or resumed.
        if ((!this.migrationThread.IsAlive)) {
            return;
        }

        // The log line is written before the suspend, so the file records the pause even if the
        // worker stays suspended until Close.
        if ((this.pauseButton.Text == "Pause")) {
            if ((this.enableLog)) {
                using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                    w.WriteLine((System.DateTime.Now + ": Paused!"));
                }
            }

            this.pauseButton.Text = "Resume";
            this.migrationThread.Suspend();
        }

        else {
            if ((this.enableLog)) {
                using (StreamWriter w = new StreamWriter(this.GetLogFilePath(), true)) {
                    w.WriteLine((System.DateTime.Now + ": Resume!"));
                }
            }

            this.pauseButton.Text = "Pause";
            this.migrationThread.Resume();
        }
    }

    /// <summary>
    /// Removes the static network handler, then releases the designer components. Both happen only
    /// when disposing is true, following the standard dispose pattern where the finalizer path
    /// leaves other managed objects alone.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if ((disposing)) {
            NetworkChange.NetworkAvailabilityChanged -= new NetworkAvailabilityChangedEventHandler(this.NetworkChange_NetworkAvailabilityChanged);
        }

        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the progress dialog: status label, progress bar, and Close and Pause buttons.
    /// MinimumSize equal to MaximumSize, plus the removed maximize and minimize boxes, keep the
    /// window at 528 by 176. The Load handler wired at the end is what starts the worker.
    /// </summary>
    private void InitializeComponent() {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MigrationForm));
        this.statusLabel = new Label();
        this.closeButton = new Button();
        this.progressBar = new ProgressBar();
        this.pauseButton = new Button();
        this.SuspendLayout();
        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.statusLabel.Location = new Point(14, 12);
        this.statusLabel.MaximumSize = new Size(485, 38);
        this.statusLabel.MinimumSize = new Size(485, 38);
        this.statusLabel.Name = "lblDis";
        this.statusLabel.Size = new Size(485, 38);
        this.statusLabel.TabIndex = 24;
        this.statusLabel.Text = " Migration is in process. It is possible that some emails fail but will be upload" +
            "ed next time.";
        this.statusLabel.Click += new EventHandler(this.StatusLabel_Click);
        this.closeButton.BackColor = Color.White;
        this.closeButton.FlatStyle = FlatStyle.Flat;
        this.closeButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.closeButton.ForeColor = Color.FromArgb(67, 130, 197);
        this.closeButton.Location = new Point(120, 94);
        this.closeButton.Name = "btnBack";
        this.closeButton.Size = new Size(105, 31);
        this.closeButton.TabIndex = 23;
        this.closeButton.Text = "Close";
        this.closeButton.UseVisualStyleBackColor = false;
        this.closeButton.Click += new EventHandler(this.CloseButton_Click);
        this.progressBar.Location = new Point(11, 57);
        this.progressBar.Name = "pbMain";
        this.progressBar.Size = new Size(491, 23);
        this.progressBar.TabIndex = 22;
        this.progressBar.Click += new EventHandler(this.ProgressBar_Click);
        this.pauseButton.BackColor = Color.White;
        this.pauseButton.FlatStyle = FlatStyle.Flat;
        this.pauseButton.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
        this.pauseButton.ForeColor = Color.FromArgb(67, 130, 197);
        this.pauseButton.Location = new Point(311, 94);
        this.pauseButton.Name = "btnMute";
        this.pauseButton.Size = new Size(105, 31);
        this.pauseButton.TabIndex = 30;
        this.pauseButton.Text = "Pause";
        this.pauseButton.UseVisualStyleBackColor = false;
        this.pauseButton.Click += new EventHandler(this.PauseButton_Click);
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(512, 137);
        this.Controls.Add(this.pauseButton);
        this.Controls.Add(this.statusLabel);
        this.Controls.Add(this.closeButton);
        this.Controls.Add(this.progressBar);
        this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
        this.MaximizeBox = false;
        this.MaximumSize = new Size(528, 176);
        this.MinimizeBox = false;
        this.MinimumSize = new Size(528, 176);
        this.Name = "frmProgress";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Sylatra Nordelix Tool";
        this.Load += new EventHandler(this.MigrationForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Called through Invoke from the network handler. Both setters change only the text that
    /// PauseButton_Click reads as state.
    /// </summary>
    private void SetPauseButtonText() {
        this.pauseButton.Text = "Pause";
    }

    private void SetResumeButtonText() {
        this.pauseButton.Text = "Resume";
    }

    private sealed partial class MailboxJob {
        /// <summary>
        /// One per ImportItem in RunMigration. Its ShowMailbox is run on the UI thread through
        /// Invoke before the mailbox is contacted.
        /// </summary>
        public ImportItem Item;
        public MigrationForm Owner;
    }

    private sealed partial class MailboxContactFolderContext {
        /// <summary>
        /// Per-folder state for MigrateContacts, handed to the UI thread through Invoke.
        /// ProgressStepInvoker caches one AdvanceProgress delegate for all of the folder's items.
        /// </summary>
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;
    }

    private sealed partial class MailboxContactMessageContext {
        /// <summary>
        /// Pairs one message with its folder context so a parameterless MethodInvoker can carry
        /// both to the UI thread.
        /// </summary>
        public MapiMessage Message;
        public MailboxContactFolderContext FolderContext;
    }

    private sealed partial class CalendarMessageContext {
        public MapiMessage Message;
        public CalendarFolderContext FolderContext;
    }

    private sealed partial class CalendarFolderContext {
        /// <summary>
        /// Per-folder state for MigrateCalendar, with the same delegate caching as the contacts
        /// context.
        /// </summary>
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;
    }

    private sealed partial class TaskFolderContext {
        /// <summary>
        /// Per-folder state for MigrateTasks, with the same delegate caching as the contacts
        /// context.
        /// </summary>
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;
    }

    private sealed partial class TaskMessageContext {
        public MapiMessage Message;
        public TaskFolderContext FolderContext;
    }

    /// <summary>
    /// UI-thread half of MigrateMailFolder. Its methods touch the owner's label and bar and are
    /// called only through Invoke, and its fields carry what a parameterless MethodInvoker can't
    /// pass.
    /// </summary>
    private sealed class GenericFolderContext {
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;

        internal void UpdateHeader() {
            // The status text is the folder name between two looked-up strings. It is shown before
            // the destination folder is resolved.
            this.Owner.statusLabel.Text = StringLookup.avd(-1998038898) + this.Folder.DisplayName + StringLookup.avd(-1998044225);
        }

        /// <summary>
        /// Sizes the bar to the folder's ContentCount, or to 20 in a trial run to match the
        /// 20-message cap. A trial folder with 5 messages ends at 5 of 20, and a non-trial folder
        /// with 150 messages ends at 150 of 150 if all succeed.
        /// </summary>
        internal void StartFolder() {
            if ((this.Owner.isTrial)) {
                this.Owner.progressBar.Maximum = 20;
            }

            else {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }

            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringLookup.avd(-1998049365) + this.Folder.DisplayName + StringLookup.avd(-1998044225);
        }

        internal void AdvanceProgress() {
            // The check keeps Value within Maximum, since setting ProgressBar.Value above Maximum
            // throws. With ContentCount 0 the bar never moves.
            if ((this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)) {
                this.Owner.progressBar.Value++;
            }
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    /// <summary>
    /// Lets MigrateMailFolder show the current folder name and message subject on the status label
    /// through Invoke.
    /// </summary>
    private sealed class GenericMessageContext {
        public MapiMessage Message;
        public GenericFolderContext FolderContext;

        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.statusLabel.Text = StringLookup.avd(-1998049463) + this.FolderContext.Folder.DisplayName + StringLookup.avd(-1998044279) + this.Message.Subject + StringLookup.avd(-1998044225);
        }
    }

    /// <summary>
    /// UI-thread half of MigrateFolderToTarget. The header shows the folder name before its copy
    /// under the backup folder is found or created.
    /// </summary>
    private sealed class FolderMigrationContext {
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;

        internal void UpdateHeader() {
            this.Owner.statusLabel.Text = StringLookup.avd(-1998038898) + this.Folder.DisplayName + StringLookup.avd(-1998044225);
        }

        /// <summary>
        /// Unlike the other StartFolder methods, this one leaves Value as it is. The bar starts at
        /// 0 only because of the ResetProgress at the end of the previous folder.
        /// </summary>
        internal void StartFolder() {
            if ((this.Owner.isTrial)) {
                this.Owner.progressBar.Maximum = 20;
            }

            else {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }

            this.Owner.statusLabel.Text = StringLookup.avd(-1998049365) + this.Folder.DisplayName + StringLookup.avd(-1998044225);
        }

        internal void AdvanceProgress() {
            if ((this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)) {
                this.Owner.progressBar.Value++;
            }
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    /// <summary>
    /// UI-thread half of MigrateContactsToFolder, with the same trial sizing as
    /// GenericFolderContext.
    /// </summary>
    private sealed class ContactFolderContext {
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;

        internal void StartFolder() {
            if ((this.Owner.isTrial)) {
                this.Owner.progressBar.Maximum = 20;
            }

            else {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }

            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringLookup.avd(-1998049365) + this.Folder.DisplayName + StringLookup.avd(-1998044225);
        }

        /// <summary>
        /// Increment(1) is used here instead of Value++. With the check above, both stop at
        /// Maximum.
        /// </summary>
        internal void AdvanceProgress() {
            if ((this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)) {
                this.Owner.progressBar.Increment(1);
            }
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed class FolderMessageContext {
        public MapiMessage Message;
        public FolderMigrationContext FolderContext;

        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.statusLabel.Text = StringLookup.avd(-1998049463) + this.FolderContext.Folder.DisplayName + StringLookup.avd(-1998044279) + this.Message.Subject + StringLookup.avd(-1998044225);
        }
    }

    private sealed class ContactMessageContext {
        public MapiMessage Message;
        public ContactFolderContext FolderContext;

        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.statusLabel.Text = StringLookup.avd(-1998049463) + this.FolderContext.Folder.DisplayName + StringLookup.avd(-1998044279) + this.Message.Subject + StringLookup.avd(-1998044225);
        }
    }

    /// <summary>
    /// UI-thread half of MigrateCalendarToFolder, with the same sizing, step and reset rules as
    /// GenericFolderContext.
    /// </summary>
    private sealed class CalendarFolderItemContext {
        public MigrationForm Owner;
        public FolderInfo Folder;
        public MethodInvoker ProgressStepInvoker;

        internal void StartFolder() {
            if ((this.Owner.isTrial)) {
                this.Owner.progressBar.Maximum = 20;
            }

            else {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }

            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringLookup.avd(-1998049365) + this.Folder.DisplayName + StringLookup.avd(-1998044225);
        }

        internal void AdvanceProgress() {
            if ((this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)) {
                this.Owner.progressBar.Value++;
            }
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    /// <summary>
    /// Carries each appointment message to the UI thread so its subject can appear on the status
    /// label.
    /// </summary>
    private sealed class CalendarItemContext {
        public MapiMessage Message;
        public CalendarFolderItemContext FolderContext;

        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.statusLabel.Text = StringLookup.avd(-1998049463) + this.FolderContext.Folder.DisplayName + StringLookup.avd(-1998044279) + this.Message.Subject + StringLookup.avd(-1998044225);
        }
    }
}
