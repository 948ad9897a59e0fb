/*
 * Copies mail folders picked in a TreeView out of an open PersonalStorage, either into a new
 * Unicode PST file or into an Exchange mailbox, its archive or a named folder through an
 * IEWSClient, and shows progress in a small fixed dialog. Loading the form starts one worker
 * thread on RunExport, which calls ExportCheckedFolders or ExportFolders; these walk the tree
 * recursively, find each node's source folder with FindSourceFolder and append its items. The
 * current folder travels through shared fields that the UI callbacks read, and every control
 * update goes through Invoke. Pause, cancel and network loss suspend, resume or abort that one
 * thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

using TreeksLicensingLibrary2.EasyIntegration;

using Aspose.Email.Exchange;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

/// <summary>
/// Each instance runs one export, because the worker thread is made in the Load handler. The dialog
/// is then closed by the export, the cancel button or the user. Every export path reads
/// folderTree.Nodes[0], so the tree passed in needs at least one root node.
/// </summary>
public sealed class ExportProgressDialog : Form
{
    /// <summary>
    /// When true, each folder stops after 20 items and every progress Maximum is fixed at 20. The
    /// counter includes items that failed. Example: in a folder of 35 messages, items 0 to 19 are
    /// tried, and the loop breaks when the count reaches 20.
    /// </summary>
    private bool isDemoVersion = false;

    private TLLInterface licensing = new TLLInterface(LicenseKeyProvider.bhp(), StringLookup.avd(-1998034733));

    /// <summary>
    /// Chooses the mailbox destination. In ExportCheckedFolders it takes precedence over
    /// exportToArchive, whose test sits in the else branch.
    /// </summary>
    private bool exportToMailbox;

    /// <summary>
    /// Only the exact empty string selects the default layout, where special folders map to the
    /// mailbox's own or items go under the archive root. Any other value is treated as a folder
    /// name to look up or create under the mailbox root or the archive folder. That includes null,
    /// which is not equal to string.Empty.
    /// </summary>
    private string targetFolderName;

    private bool exportToArchive;

    /// <summary>
    /// Every log write opens the file at logFilePath in append mode and closes it again. Lines from
    /// the UI thread, the network event thread and the export thread therefore each go in as a
    /// separate open and write.
    /// </summary>
    private bool enableLogging;

    /// <summary>
    /// Applied only in the PST, folder and mailbox copy loops that test it. ExportNotesNode,
    /// ExportJournalNode and the three Import methods copy every item whatever its date.
    /// </summary>
    private bool useDateFilter;

    /// <summary>
    /// Both bounds are compared by their Date part, inclusive, so the time of day on either bound
    /// has no effect. A range whose start and end fall on the same day takes every item dated that
    /// day, from midnight to the last second.
    /// </summary>
    private DateTime filterStartDate;

    private DateTime filterEndDate;

    /// <summary>
    /// Starts as the log folder handed to the constructor. When logging is on, the constructor
    /// replaces it with the full path of the log file, which every later write uses.
    /// </summary>
    private string logFilePath = null;

    private IEWSClient ewsClient;

    /// <summary>
    /// Set to the named mailbox folder by ExportCheckedFolders once that folder has been found or
    /// created.
    /// </summary>
    private ExchangeFolderInfo targetFolder = new ExchangeFolderInfo();

    /// <summary>
    /// The open source file. FindSourceFolder always starts its search at this file's RootFolder,
    /// and every copy loop reads messages from the folder it finds there.
    /// </summary>
    private PersonalStorage sourcePst;

    /// <summary>
    /// Each node's Name carries a folder display name and its Tag an entry id string, and
    /// FindSourceFolder needs both to match. The Checked state picks the folders for the
    /// checked-copy methods.
    /// </summary>
    private TreeView folderTree;

    /// <summary>
    /// Null until the form loads. OnCancelClick, OnPauseClick and the network handler all act on
    /// this one thread.
    /// </summary>
    private Thread exportThread;

    /// <summary>
    /// Set by each copy method before FindSourceFolder runs. The status callbacks read it on the UI
    /// thread, so the label shows the folder the export thread set last. The recursion overwrites
    /// it, so after a nested call returns it names the last folder visited, not the caller's.
    /// </summary>
    private string currentFolderName;

    private string currentFolderEntryId;

    /// <summary>
    /// Holds the result of the latest FindSourceFolder search and is never cleared before a search.
    /// When a node matches no folder, it still points at the folder found for an earlier node. It
    /// is null only before the first match.
    /// </summary>
    private FolderInfo currentPstFolder;

    /// <summary>
    /// The same path as the log folder argument. The PST export creates its new file in this
    /// folder.
    /// </summary>
    private string outputDirectory;

    /// <summary>
    /// Compared with fixed strings. One value selects PST output in ExportCheckedFolders, and two
    /// others select notes or journal output in ExportFolders. Any other value takes the mailbox or
    /// archive branches.
    /// </summary>
    private string exportMode;

    /// <summary>
    /// Only its file name without extension is used, as part of the name of the PST that
    /// ExportCheckedFolders creates.
    /// </summary>
    private string sourceFilePath;

    /// <summary>
    /// Picks whether RunExport calls ExportCheckedFolders or ExportFolders. A value that matches
    /// neither string runs no export.
    /// </summary>
    private string exportTarget;

    /// <summary>
    /// Shown modally from the export thread when the archive branches fail. Once it has been shown
    /// and closed, its DialogResult is no longer None. RunExport reads that to tell a failed
    /// checked export from a finished one.
    /// </summary>
    private ErrorForm archiveErrorForm = new ErrorForm();

    /// <summary>
    /// Designer container, disposed in Dispose when it is not null.
    /// </summary>
    private IContainer components = null;

    private ProgressBar progressBar;

    private Button cancelButton;

    private Label statusLabel;

    private Button pauseButton;

    /// <summary>
    /// folderName may be empty, which means the default mailbox or archive layout is used.
    /// logFolder is used only when logging is true. The constructor sets the client's
    /// UseSlashAsFolderSeparator, so it is shared with the caller in that state.
    /// </summary>
    public ExportProgressDialog(IEWSClient client, PersonalStorage pst, TreeView tree, string sourceFile, string target, string mode, bool demoVersion, bool toMailbox, string folderName, bool dateFilter, DateTime startDate, DateTime endDate, bool logging, string logFolder, bool toArchive)
    {
        // The controls are created first, which also hooks the Load handler that starts the export
        // thread. Nothing runs until the form is loaded by Show or ShowDialog.
        this.InitializeComponent();
        this.ewsClient = client;
        this.sourcePst = pst;
        this.folderTree = tree;
        this.sourceFilePath = sourceFile;
        this.exportTarget = target;
        this.exportMode = mode;
        this.isDemoVersion = demoVersion;
        this.exportToMailbox = toMailbox;
        this.targetFolderName = folderName;
        this.useDateFilter = dateFilter;
        this.filterStartDate = startDate;
        this.filterEndDate = endDate;
        this.enableLogging = logging;
        // The log folder is stored twice. It becomes the starting log path, which the logging
        // block below extends into a file path, and the output directory for a new PST.
        this.SetLogFilePath(logFolder);
        this.outputDirectory = logFolder;
        this.exportToArchive = toArchive;
        // From here on, '/' in a folder name passed to the client is read as a path separator. The
        // folder names generated in ExportFolders replace '/' for this reason.
        this.ewsClient.UseSlashAsFolderSeparator = true;
        // A directory is created at the base path plus a fixed piece. The file path is the base
        // path plus further pieces and the current long time string with two substrings removed.
        // That time string has one-second resolution and no date, so runs started in the same
        // second reach the same file name and append to one file. So do runs at the same clock
        // time on different days.
        if (this.enableLogging)
        {
            Directory.CreateDirectory(this.GetLogFilePath() + StringLookup.avd(-1998044348));
            this.SetLogFilePath(this.GetLogFilePath() + StringLookup.avd(-1998044302) + DateTime.Now.ToLongTimeString().Replace(StringLookup.avd(-1998036752), string.Empty).Replace(StringLookup.avd(-1998044311), string.Empty) + StringLookup.avd(-1998044399));
        }
        // NetworkAvailabilityChanged is a static event raised on a thread other than the UI
        // thread, which is why the handler reaches the button through Invoke. The static event
        // keeps a reference to this form, so Dispose removes the handler.
        NetworkChange.NetworkAvailabilityChanged += this.OnNetworkAvailabilityChanged;
    }

    public string GetLogFilePath()
    {
        return this.logFilePath;
    }

    public void SetLogFilePath(string path)
    {
        this.logFilePath = path;
    }

    /// <summary>
    /// Pauses the export when the network goes away and resumes it when the network returns, in the
    /// same way as the pause button. It runs on the event's own thread, so it touches the button
    /// only through Invoke. Suspend, Resume and the log file are used directly.
    /// </summary>
    private void OnNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
    {
        if (e.IsAvailable)
        {
            // The caption is updated before the thread is resumed, so the pause button's text
            // matches the thread state. OnPauseClick decides what to do from that text. A thread
            // the user has already resumed is left running.
            this.Invoke(new MethodInvoker(this.ShowPauseCaption));
            if ((this.exportThread.ThreadState & ThreadState.Suspended) != 0)
            {
                this.exportThread.Resume();
            }
            if (this.enableLogging)
            {
                using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                {
                    writer.WriteLine(DateTime.Now + StringLookup.avd(-1998044412));
                }
            }
            return;
        }
        // The caption changes to the resume text before the thread is suspended, so the next click
        // takes the resume branch of OnPauseClick.
        this.Invoke(new MethodInvoker(this.ShowResumeCaption));
        // A thread that has already ended can't be suspended.
        if (this.exportThread.IsAlive)
        {
            this.exportThread.Suspend();
        }
        if (this.enableLogging)
        {
            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
            {
                writer.WriteLine(DateTime.Now + StringLookup.avd(-1998043967));
            }
        }
        // MessageBox.Show blocks this event thread until the user dismisses it. The export stays
        // suspended meanwhile and is resumed by the network returning or by the pause button.
        MessageBox.Show(StringLookup.avd(-1998044020), StringLookup.avd(-1998044060), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// The export runs on a new thread so the UI thread stays free to serve the Invoke calls and
    /// the buttons. IsBackground is left false, so this foreground thread keeps the process running
    /// until it ends.
    /// </summary>
    private void OnFormLoad(object sender, EventArgs e)
    {
        this.exportThread = new Thread(new ThreadStart(this.RunExport));
        this.exportThread.Start();
    }

    /// <summary>
    /// When the Load handler has not run yet there is no thread, and the click does nothing: the
    /// dialog stays open.
    /// </summary>
    private void OnCancelClick(object sender, EventArgs e)
    {
        // Any started thread is aborted, whether it is running, waiting in Invoke
        // (WaitSleepJoin) or paused (Suspended). Aborting a thread that has already ended does
        // nothing, and the dialog closes either way.
        bool isStarted = this.exportThread != null;
        if (isStarted)
        {
            // Abort raises ThreadAbortException in the export thread. The catch (Exception) blocks
            // there catch it, but the runtime rethrows it at the end of each catch, so the thread
            // still ends. The finally in ExportCheckedFolders still runs and closes a PST being
            // written. A paused thread is resumed first, because a suspended thread can't be
            // aborted.
            if ((this.exportThread.ThreadState & ThreadState.Suspended) != 0)
            {
                this.exportThread.Resume();
            }
            // If the abort arrives while the export is still running, it also stops RunExport
            // before that method's closing log line. The cancel line below is then the last entry
            // for this run.
            this.exportThread.Abort();
            if (this.enableLogging)
            {
                using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                {
                    writer.WriteLine(DateTime.Now + StringLookup.avd(-1998044153));
                }
            }
            // The Abort result lets the caller tell a cancelled run from one closed with OK by
            // CompleteExport or CloseWithSuccess.
            this.DialogResult = DialogResult.Abort;
            this.Close();
        }
    }

    /// <summary>
    /// Body of the export thread started by OnFormLoad. Every form change it makes goes through
    /// Invoke, because this is not the UI thread.
    /// </summary>
    private void RunExport()
    {
        if (this.enableLogging)
        {
            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
            {
                writer.WriteLine(DateTime.Now + StringLookup.avd(-1998044098));
            }
        }
        // ExportFolders closes the dialog itself when it finishes; a run that ends early on an
        // error is closed here without the OK result. The end-of-run log line below is written
        // after the form has closed.
        bool checkedExport = this.exportTarget == StringLookup.avd(-1998045058);
        if (checkedExport)
        {
            this.ExportCheckedFolders();
            // A shown archive error form means the export failed, so it is not reported as done.
            if (this.archiveErrorForm.DialogResult == DialogResult.None)
            {
                // CompleteExport fills the bar, sets OK and closes the form. The PST and mailbox
                // exports end here too, since in ExportCheckedFolders only the archive branches
                // show the error form.
                this.Invoke(new MethodInvoker(this.CompleteExport));
            }
            else
            {
                this.Invoke(new MethodInvoker(this.Close));
            }
        }
        else
        {
            bool folderExport = this.exportTarget == StringLookup.avd(-1998045032);
            if (folderExport)
            {
                this.ExportFolders();
                // ExportFolders sets DialogResult to OK through CloseWithSuccess when it reaches
                // its end. None here means it returned early after a failure.
                if (this.DialogResult == DialogResult.None)
                {
                    this.Invoke(new MethodInvoker(this.Close));
                }
            }
        }
        // This line is reached even when ExportFolders has already closed the form, because the
        // thread does not end with the form.
        if (this.enableLogging)
        {
            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
            {
                writer.WriteLine(DateTime.Now + StringLookup.avd(-1998043682));
            }
        }
    }

    /// <summary>
    /// Depth-first search below parent for the folder whose DisplayName equals currentFolderName
    /// and whose EntryIdString equals currentFolderEntryId; the result goes to currentPstFolder.
    /// parent itself is never tested, and a matched folder's own subfolders are not searched. The
    /// walk goes on after a match, so if several folders matched, the last one visited is kept.
    /// Example: for a node named A with tag T, the search enters each top folder, finds A with id T
    /// two levels down, stores it, and carries on through the remaining siblings.
    /// </summary>
    private void FindSourceFolder(FolderInfo parent)
    {
        if (parent.HasSubFolders)
        {
            foreach (FolderInfo subFolder in parent.GetSubFolders())
            {
                bool isMatch = subFolder.DisplayName == this.currentFolderName && subFolder.EntryIdString == this.currentFolderEntryId;
                if (isMatch)
                {
                    this.currentPstFolder = subFolder;
                }
                else
                {
                    this.FindSourceFolder(subFolder);
                }
            }
        }
    }

    /// <summary>
    /// Export of the checked tree nodes. In PST mode every checked node goes into one new file.
    /// Otherwise the checked nodes under the first root node go to the mailbox or to the archive,
    /// either in the default layout or under the named folder. When neither flag is set, nothing is
    /// copied.
    /// </summary>
    private void ExportCheckedFolders()
    {
        // Sets the bar to 1 out of the ProgressBar's default Maximum of 100 and shows the starting
        // text. The first folder's Initialize call later replaces that Maximum.
        this.Invoke(new MethodInvoker(this.ShowStartingStatus));
        bool toPst = this.exportMode == StringLookup.avd(-1998043664);
        if (toPst)
        {
            // The new file's path joins outputDirectory, the source file's name without extension,
            // the current long time string with two substrings removed and a fixed ending. The
            // file is created in the Unicode PST format. As with the log name, two runs from the
            // same source in the same second produce the same path.
            PersonalStorage targetPst = PersonalStorage.Create(this.outputDirectory + StringLookup.avd(-1998044311) + Path.GetFileNameWithoutExtension(this.sourceFilePath) + StringLookup.avd(-1998043674) + DateTime.Now.ToLongTimeString().Replace(StringLookup.avd(-1998036752), string.Empty).Replace(StringLookup.avd(-1998044311), string.Empty) + StringLookup.avd(-1998029632), FileFormatVersion.Unicode);
            try
            {
                // Unlike the mailbox and archive paths, this walk starts at Nodes[0] itself. A
                // checked root node therefore becomes a folder under the new file's root, and its
                // checked descendants nest inside it.
                this.CopyCheckedNodeToPst(targetPst, this.folderTree.Nodes[0], targetPst.RootFolder);
            }
            finally
            {
                if (targetPst != null)
                {
                    targetPst.Dispose();
                }
            }
        }
        else
        {
            if (this.exportToMailbox)
            {
                ExchangeFolderInfo rootFolder = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.RootUri);
                // With no folder name, each top-level child is copied with its special folders
                // mapped to the mailbox's own, and other folders are created under rootFolder.
                bool noFolderName = this.targetFolderName == string.Empty;
                if (noFolderName)
                {
                    // Only children of the first root node are visited, so the root node itself is
                    // never exported to the mailbox, checked or not.
                    foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                    {
                        this.CopyCheckedNodeToMailbox(node, rootFolder);
                    }
                }
                else
                {
                    ExchangeFolderInfo namedFolder = new ExchangeFolderInfo();
                    // FolderExists returns an existing folder through the out parameter. When the
                    // name is missing under the mailbox root, CreateFolder's result replaces that
                    // value.
                    bool folderMissing = !this.ewsClient.FolderExists(this.ewsClient.MailboxInfo.RootUri, this.targetFolderName, out namedFolder);
                    if (folderMissing)
                    {
                        namedFolder = this.ewsClient.CreateFolder(this.ewsClient.MailboxInfo.RootUri, this.targetFolderName);
                    }
                    this.targetFolder = namedFolder;
                    foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                    {
                        // Under a named folder the tree is copied without special-folder mapping.
                        // A source Inbox therefore becomes a plain subfolder, named after the
                        // node, inside the named folder.
                        this.CopyCheckedNodeToFolder(node, namedFolder);
                    }
                }
            }
            else
            {
                if (this.exportToArchive)
                {
                    bool noFolderName = this.targetFolderName == string.Empty;
                    if (noFolderName)
                    {
                        try
                        {
                            // The archive root is looked up with a fixed identifier. A null result
                            // or any exception shows the error form, which blocks this thread
                            // until it is closed, and then ends this export.
                            ExchangeFolderInfo archiveFolder = this.ewsClient.GetFolderInfo(StringLookup.avd(-1998043746));
                            bool archiveFound = archiveFolder != null;
                            if (archiveFound)
                            {
                                foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                                {
                                    this.CopyCheckedNodeToArchive(node, archiveFolder);
                                }
                            }
                            else
                            {
                                this.archiveErrorForm.ShowDialog();
                            }
                            // With no folder name given, this return always ends the method, so
                            // the block below runs only when a folder name was given.
                            return;
                        }
                        catch (Exception)
                        {
                            this.archiveErrorForm.ShowDialog();
                            return;
                        }
                    }
                    // Reached only when a folder name was given. The named folder is found or
                    // created inside the archive root, and the checked nodes are copied beneath
                    // it.
                    try
                    {
                        ExchangeFolderInfo archiveFolder = this.ewsClient.GetFolderInfo(StringLookup.avd(-1998043746));
                        ExchangeFolderInfo namedFolder = new ExchangeFolderInfo();
                        bool archiveFound = archiveFolder != null;
                        if (archiveFound)
                        {
                            bool folderMissing = !this.ewsClient.FolderExists(archiveFolder.Uri, this.targetFolderName, out namedFolder);
                            if (folderMissing)
                            {
                                namedFolder = this.ewsClient.CreateFolder(archiveFolder.Uri, this.targetFolderName);
                            }
                            foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                            {
                                this.CopyCheckedNodeToArchive(node, namedFolder);
                            }
                        }
                        else
                        {
                            this.archiveErrorForm.ShowDialog();
                        }
                    }
                    catch (Exception)
                    {
                        this.archiveErrorForm.ShowDialog();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Export used for the second exportTarget value. In notes and journal modes, items from
    /// matching nodes go into one new folder. Otherwise the nodes go to the mailbox, to the
    /// archive, or to both. The dialog is closed with OK only when the method gets to its end.
    /// </summary>
    private void ExportFolders()
    {
        bool notesMode = this.exportMode == StringLookup.avd(-1998043725);
        ExchangeFolderInfo exportFolder;
        if (notesMode)
        {
            // The new folder's name is a fixed prefix, the UTC long time string with ':' and '/'
            // replaced by '-', and a fixed suffix. Example: a time text of 10:04:05 appears as
            // 10-04-05 in the name. Runs at different clock times therefore get separate folders.
            exportFolder = this.ewsClient.CreateFolder(this.ewsClient.MailboxInfo.RootUri, StringLookup.avd(-1998043733) + DateTime.UtcNow.ToLongTimeString().Replace(':', '-').Replace('/', '-') + StringLookup.avd(-1998043815));
            // Every top-level child is passed in. ExportNotesNode decides from the node text
            // whether to copy, and the Checked state plays no part in this mode.
            foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
            {
                this.ExportNotesNode(node, exportFolder);
            }
        }
        else
        {
            bool journalMode = this.exportMode == StringLookup.avd(-1998043840);
            if (journalMode)
            {
                exportFolder = this.ewsClient.CreateFolder(this.ewsClient.MailboxInfo.RootUri, StringLookup.avd(-1998043784) + DateTime.UtcNow.ToLongTimeString().Replace(':', '-').Replace('/', '-') + StringLookup.avd(-1998043815));
                foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                {
                    this.ExportJournalNode(node, exportFolder);
                }
            }
            else
            {
                // The mailbox and archive blocks are separate ifs, not if-else. With both flags
                // set, the mailbox copy runs first and the archive copy after it, over the same
                // nodes.
                if (this.exportToMailbox)
                {
                    bool noFolderName = this.targetFolderName == string.Empty;
                    if (noFolderName)
                    {
                        try
                        {
                            // Top-level children are copied whether checked or not, since
                            // CopyNodeToMailbox does not test Checked. Below them only checked
                            // nodes are copied, through CopyCheckedNodeToFolder.
                            foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                            {
                                // The mailbox root's folder info is fetched again for each child.
                                this.CopyNodeToMailbox(node, this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.RootUri));
                            }
                        }
                        catch (Exception)
                        {
                            // The failed run skips CloseWithSuccess, so it is not reported as done.
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            ExchangeFolderInfo namedFolder = new ExchangeFolderInfo();
                            bool folderMissing = !this.ewsClient.FolderExists(this.ewsClient.MailboxInfo.RootUri, this.targetFolderName, out namedFolder);
                            if (folderMissing)
                            {
                                namedFolder = this.ewsClient.CreateFolder(this.ewsClient.MailboxInfo.RootUri, this.targetFolderName);
                            }
                            foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                            {
                                this.CopyCheckedNodeToFolder(node, namedFolder);
                            }
                        }
                        catch (Exception)
                        {
                            return;
                        }
                    }
                }
                // ExportCheckedFolders copies archive nodes with CopyCheckedNodeToArchive, but
                // this block uses CopyCheckedNodeToFolder. Both create folders by node name and
                // convert items the same way.
                if (this.exportToArchive)
                {
                    bool noFolderName = this.targetFolderName == string.Empty;
                    if (noFolderName)
                    {
                        try
                        {
                            ExchangeFolderInfo archiveFolder = this.ewsClient.GetFolderInfo(StringLookup.avd(-1998043746));
                            bool archiveFound = archiveFolder != null;
                            if (archiveFound)
                            {
                                foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                                {
                                    this.CopyCheckedNodeToFolder(node, archiveFolder);
                                }
                            }
                            else
                            {
                                this.archiveErrorForm.ShowDialog();
                                // These returns skip CloseWithSuccess at the end, so RunExport closes
                                // the dialog without the OK result.
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            this.archiveErrorForm.ShowDialog();
                            return;
                        }
                    }
                    else
                    {
                        try
                        {
                            ExchangeFolderInfo archiveFolder = this.ewsClient.GetFolderInfo(StringLookup.avd(-1998043746));
                            ExchangeFolderInfo namedFolder = new ExchangeFolderInfo();
                            bool archiveFound = archiveFolder != null;
                            if (archiveFound)
                            {
                                bool folderMissing = !this.ewsClient.FolderExists(archiveFolder.Uri, this.targetFolderName, out namedFolder);
                                if (folderMissing)
                                {
                                    namedFolder = this.ewsClient.CreateFolder(archiveFolder.Uri, this.targetFolderName);
                                }
                                foreach (TreeNode node in this.folderTree.Nodes[0].Nodes)
                                {
                                    this.CopyCheckedNodeToFolder(node, namedFolder);
                                }
                            }
                            else
                            {
                                this.archiveErrorForm.ShowDialog();
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            this.archiveErrorForm.ShowDialog();
                            return;
                        }
                    }
                }
            }
        }
        // CloseWithSuccess sets OK and closes the form. If the form's handle is already gone
        // because it was closed earlier, Invoke throws and the empty catch drops the exception, so
        // RunExport can finish.
        try
        {
            this.Invoke(new MethodInvoker(this.CloseWithSuccess));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Every level of the recursion appends to the same destination, so the source's subfolder
    /// structure is flattened into one folder. Items are converted with TNEF and appended without
    /// any date filter.
    /// </summary>
    private void ExportNotesNode(TreeNode node, ExchangeFolderInfo destination)
    {
        // Only nodes whose text contains this marker are exported, and the recursion below goes
        // only into children of matching nodes, so a match below a non-matching node is never
        // reached.
        bool isNotes = node.Text.Contains(StringLookup.avd(-1998030774));
        if (isNotes)
        {
            try
            {
                // A local counter, so every recursive call starts its own count and the demo limit
                // applies per folder. A matching node with two matching children can copy up to 60
                // items.
                int count = 0;
                // Tag.ToString throws on a node without a Tag. The outer catch then skips this
                // node and everything below it.
                this.currentFolderName = node.Name;
                this.currentFolderEntryId = node.Tag.ToString();
                this.Invoke(new MethodInvoker(this.ShowNotesFolderStatus));
                // The source folder is looked up before InitializeNotesProgress runs, because that
                // callback reads currentPstFolder.ContentCount to set the bar's Maximum.
                this.FindSourceFolder(this.sourcePst.RootFolder);
                this.Invoke(new MethodInvoker(this.InitializeNotesProgress));
                foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
                {
                    // The label is updated before the demo limit test. On a folder over the limit,
                    // the 21st item's subject is shown even though that item is not copied.
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        MailMessage mailMessage = message.ToMailMessage(new MailConversionOptions
                        {
                            ConvertAsTnef = true
                        });
                        // Any failure while converting or appending an item is dropped by the
                        // empty catch below, without logging, and the bar does not advance for
                        // that item.
                        this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                        this.Invoke(new MethodInvoker(this.AdvanceNotesProgress));
                    }
                    catch (Exception)
                    {
                    }
                    // The count goes up for failed items too, so failures use up the 20 items
                    // allowed by the demo limit.
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(this.ResetNotesProgress));
                bool hasChildren = node.Nodes.Count > 0;
                if (hasChildren)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        this.ExportNotesNode(child, destination);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Same procedure as ExportNotesNode. The journal marker selects the nodes, the journal
    /// progress callbacks are used, and all levels are flattened into the one destination folder.
    /// </summary>
    private void ExportJournalNode(TreeNode node, ExchangeFolderInfo destination)
    {
        // A node whose text lacks the marker ends the recursion on that branch, so matches below
        // it are never reached.
        bool isJournal = node.Text.Contains(StringLookup.avd(-1998030677));
        if (isJournal)
        {
            try
            {
                int count = 0;
                this.currentFolderName = node.Name;
                this.currentFolderEntryId = node.Tag.ToString();
                this.Invoke(new MethodInvoker(this.ShowJournalFolderStatus));
                this.FindSourceFolder(this.sourcePst.RootFolder);
                this.Invoke(new MethodInvoker(this.InitializeJournalProgress));
                foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        MailMessage mailMessage = message.ToMailMessage(new MailConversionOptions
                        {
                            ConvertAsTnef = true
                        });
                        this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                        this.Invoke(new MethodInvoker(this.AdvanceJournalProgress));
                    }
                    catch (Exception)
                    {
                    }
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(this.ResetJournalProgress));
                bool hasChildren = node.Nodes.Count > 0;
                if (hasChildren)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        this.ExportJournalNode(child, destination);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Recreates the checked part of the tree inside targetPst. A checked node gets a destination
    /// folder and its items, and its children are placed under that folder. An unchecked node adds
    /// nothing and passes parentFolder on. Example: with the root unchecked, A unchecked and A's
    /// child B checked, B is created directly under the new file's root folder.
    /// </summary>
    private void CopyCheckedNodeToPst(PersonalStorage targetPst, TreeNode node, FolderInfo parentFolder)
    {
        if (node.Checked)
        {
            FolderInfo destination = new FolderInfo();

            // Everything from choosing the folder to the child recursion sits in this try. A
            // failure in choosing the destination or finding the source therefore skips this node
            // and its whole subtree.
            try
            {
                int count = 0;
                this.currentFolderName = node.Name;
                this.currentFolderEntryId = node.Tag.ToString();
                this.Invoke(new MethodInvoker(this.ShowPstCopyStatus));
                // A node with this name is looked up under the new file's root rather than
                // created, whatever its depth in the tree.
                bool isDeletedItems = this.currentFolderName == StringLookup.avd(-1998034987);
                if (isDeletedItems)
                {
                    destination = targetPst.RootFolder.GetSubFolder(this.currentFolderName);
                }
                else
                {
                    // Nodes with these names get a predefined folder of the matching standard
                    // type, created through targetPst rather than as a plain subfolder of
                    // parentFolder.
                    bool isJournal = this.currentFolderName == StringLookup.avd(-1998030677);
                    if (isJournal)
                    {
                        destination = targetPst.CreatePredefinedFolder(StringLookup.avd(-1998030677), StandardIpmFolder.JournalEntries);
                    }
                    else
                    {
                        bool isNotes = this.currentFolderName == StringLookup.avd(-1998030774);
                        if (isNotes)
                        {
                            destination = targetPst.CreatePredefinedFolder(StringLookup.avd(-1998030774), StandardIpmFolder.Notes);
                        }
                        else
                        {
                            bool isSentItems = this.currentFolderName == StringLookup.avd(-1998030743);
                            if (isSentItems)
                            {
                                destination = targetPst.CreatePredefinedFolder(StringLookup.avd(-1998030743), StandardIpmFolder.SentItems);
                            }
                            else
                            {
                                bool isOutbox = this.currentFolderName == StringLookup.avd(-1998030834);
                                if (isOutbox)
                                {
                                    destination = targetPst.CreatePredefinedFolder(StringLookup.avd(-1998030834), StandardIpmFolder.Outbox);
                                }
                                else
                                {
                                    bool isDrafts = this.currentFolderName == StringLookup.avd(-1998030813);
                                    if (isDrafts)
                                    {
                                        destination = targetPst.CreatePredefinedFolder(StringLookup.avd(-1998030813), StandardIpmFolder.Drafts);
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Any other name becomes a plain subfolder of
                                            // parentFolder.
                                            destination = parentFolder.AddSubFolder(this.currentFolderName);
                                        }
                                        catch (Exception)
                                        {
                                            // When AddSubFolder throws, for example because the
                                            // folder already exists, it is looked up by name under
                                            // the same parent in the target file.
                                            destination = parentFolder.GetSubFolder(this.currentFolderName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The source folder is looked up once the destination is chosen, and messages are
                // read from it.
                this.FindSourceFolder(this.sourcePst.RootFolder);
                this.Invoke(new MethodInvoker(this.InitializePstCopyProgress));
                foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        // The filter reads the MapiMessage's DeliveryTime, because items go into
                        // the PST unconverted and there is no converted message to read a date
                        // from.
                        if (this.useDateFilter)
                        {
                            bool inRange = message.DeliveryTime.Date >= this.filterStartDate.Date && message.DeliveryTime.Date <= this.filterEndDate.Date;
                            if (inRange)
                            {
                                destination.AddMessage(message);
                            }
                        }
                        else
                        {
                            destination.AddMessage(message);
                        }
                        // The bar advances for every item that did not throw, including items the
                        // date filter skipped. It counts items looked at, not items added.
                        this.Invoke(new MethodInvoker(this.AdvancePstCopyProgress));
                    }
                    catch (Exception exception)
                    {
                        // A failure is logged with the folder, the item's subject, its zero-based
                        // position and the error text, and the loop then goes on to the next item.
                        if (this.enableLogging)
                        {
                            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                            {
                                writer.WriteLine(string.Concat(new object[]
                                {
                                    DateTime.Now,
                                    StringLookup.avd(-1998043901),
                                    this.currentFolderName,
                                    StringLookup.avd(-1998043841),
                                    message.Subject,
                                    StringLookup.avd(-1998043435),
                                    count,
                                    StringLookup.avd(-1998043444),
                                    exception.Message
                                }));
                            }
                        }
                    }
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(this.ResetPstCopyProgress));
                bool hasChildren = node.Nodes.Count > 0;
                if (hasChildren)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        this.CopyCheckedNodeToPst(targetPst, child, destination);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            bool hasChildNodes = node.Nodes.Count > 0;
            if (hasChildNodes)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    this.CopyCheckedNodeToPst(targetPst, child, parentFolder);
                }
            }
        }
    }

    /// <summary>
    /// Copies checked nodes under parentFolder on the server. It creates each folder by node name
    /// when missing, converts each item according to the source folder's ContainerClass, and
    /// appends it. Unchecked nodes pass parentFolder on to their children, as in
    /// CopyCheckedNodeToPst.
    /// </summary>
    private void CopyCheckedNodeToFolder(TreeNode node, ExchangeFolderInfo parentFolder)
    {
        if (node.Checked)
        {
            ExchangeFolderInfo destination = new ExchangeFolderInfo();

            try
            {
                int count = 0;
                this.currentFolderName = node.Name;
                this.currentFolderEntryId = node.Tag.ToString();
                this.Invoke(new MethodInvoker(this.ShowFolderCopyStatus));
                // An existing folder of that name under parentFolder is reused rather than a
                // second one being created.
                bool folderMissing = !this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName, out destination);
                if (folderMissing)
                {
                    destination = this.ewsClient.CreateFolder(parentFolder.Uri, this.currentFolderName);
                }
                this.FindSourceFolder(this.sourcePst.RootFolder);
                this.Invoke(new MethodInvoker(this.InitializeFolderCopyProgress));
                MailMessage mailMessage = new MailMessage();
                foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        // The item type is taken from the source folder's ContainerClass, not from
                        // the item, so every item in one folder takes the same branch.
                        MapiCalendar calendar = new MapiCalendar();
                        bool isAppointment = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043397);
                        if (isAppointment)
                        {
                            // The appointment is converted twice. This copy stays a MapiCalendar
                            // for the date filter below, and the second one is saved to the
                            // stream.
                            calendar = (MapiCalendar)message.ToMapiMessageItem();
                            MapiCalendar calendarCopy = (MapiCalendar)message.ToMapiMessageItem();
                            // Saving as MSG into a memory stream and loading it back turns each
                            // item into a MailMessage. The position must go back to 0 after Save,
                            // or Load would start reading at the end of the written data.
                            MemoryStream calendarStream = new MemoryStream();
                            calendarCopy.Save(calendarStream, AppointmentSaveFormat.Msg);
                            calendarStream.Position = 0;
                            mailMessage = MailMessage.Load(calendarStream);
                        }
                        else
                        {
                            bool isContact = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043499);
                            if (isContact)
                            {
                                MapiContact contact = (MapiContact)message.ToMapiMessageItem();
                                MemoryStream contactStream = new MemoryStream();
                                contact.Save(contactStream, ContactSaveFormat.Msg);
                                contactStream.Position = 0;
                                mailMessage = MailMessage.Load(contactStream);
                            }
                            else
                            {
                                bool isJournal = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043517);
                                if (isJournal)
                                {
                                    MapiJournal journal = (MapiJournal)message.ToMapiMessageItem();
                                    MemoryStream journalStream = new MemoryStream();
                                    journal.Save(journalStream);
                                    journalStream.Position = 0;
                                    mailMessage = MailMessage.Load(journalStream);
                                }
                                else
                                {
                                    bool isNote = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043471);
                                    if (isNote)
                                    {
                                        MapiNote note = (MapiNote)message.ToMapiMessageItem();
                                        MemoryStream noteStream = new MemoryStream();
                                        note.Save(noteStream, NoteSaveFormat.Msg);
                                        noteStream.Position = 0;
                                        mailMessage = MailMessage.Load(noteStream);
                                    }
                                    else
                                    {
                                        // Tasks and every other class are converted the same way,
                                        // with ToMailMessage and TNEF.
                                        bool isTask = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043476);
                                        if (isTask)
                                        {
                                            mailMessage = message.ToMailMessage(new MailConversionOptions
                                            {
                                                ConvertAsTnef = true
                                            });
                                        }
                                        else
                                        {
                                            mailMessage = message.ToMailMessage(new MailConversionOptions
                                            {
                                                ConvertAsTnef = true
                                            });
                                        }
                                    }
                                }
                            }
                        }
                        bool isCalendarFolder = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043555);
                        if (isCalendarFolder)
                        {
                            if (this.useDateFilter)
                            {
                                // calendar holds a converted item only when the appointment branch
                                // above ran for this item. Otherwise it is the blank MapiCalendar
                                // created before it, and its EndDate is what gets compared.
                                bool inRange = calendar.EndDate.Date >= this.filterStartDate.Date && calendar.EndDate.Date <= this.filterEndDate.Date;
                                if (inRange)
                                {
                                    this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                                }
                            }
                            else
                            {
                                this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                            }
                        }
                        else
                        {
                            if (this.useDateFilter)
                            {
                                // Folders other than calendars are filtered on the converted
                                // message's Date.
                                bool inRange = mailMessage.Date.Date >= this.filterStartDate.Date && mailMessage.Date.Date <= this.filterEndDate.Date;
                                if (inRange)
                                {
                                    this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                                }
                            }
                            else
                            {
                                this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                            }
                        }
                        // As in the PST copy, the bar also advances for items the filter skipped.
                        this.Invoke(new MethodInvoker(this.AdvanceFolderCopyProgress));
                    }
                    catch (Exception exception)
                    {
                        if (this.enableLogging)
                        {
                            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                            {
                                // If conversion throws, mailMessage still holds the previous item,
                                // or the empty message made before the loop, so the logged subject
                                // belongs to that item. count is the zero-based position in the
                                // folder, so the third item is logged as 2.
                                writer.WriteLine(string.Concat(new object[]
                                {
                                    DateTime.Now,
                                    StringLookup.avd(-1998043901),
                                    this.currentFolderName,
                                    StringLookup.avd(-1998043841),
                                    mailMessage.Subject,
                                    StringLookup.avd(-1998043435),
                                    count,
                                    StringLookup.avd(-1998043444),
                                    exception.Message
                                }));
                            }
                        }
                    }
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(this.ResetFolderCopyProgress));
                bool hasChildren = node.Nodes.Count > 0;
                if (hasChildren)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        // Children are created under this node's folder, whether that folder was
                        // found or newly made.
                        this.CopyCheckedNodeToFolder(child, destination);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            bool hasChildren = node.Nodes.Count > 0;
            if (hasChildren)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    this.CopyCheckedNodeToFolder(child, parentFolder);
                }
            }
        }
    }

    /// <summary>
    /// Copies one top-level node into the mailbox without testing its Checked state. The
    /// destination is chosen by folder name or ContainerClass: some go to the mailbox's fixed
    /// folders, contacts and appointments go to the import methods, and the rest get a folder by
    /// name. Children are then copied through CopyCheckedNodeToFolder, so below this level only
    /// checked nodes are exported.
    /// </summary>
    private void CopyNodeToMailbox(TreeNode node, ExchangeFolderInfo parentFolder)
    {
        // If the destination choice below fails, this stays a blank folder with a null Uri, and
        // the appends in the item loop use that null Uri.
        ExchangeFolderInfo destination = new ExchangeFolderInfo();

        try
        {
            int count = 0;
            this.currentFolderName = node.Name;
            this.currentFolderEntryId = node.Tag.ToString();
            this.Invoke(new MethodInvoker(this.ShowMailboxNodeStatus));
            MailMessage mailMessage;
            // The inner catch drops errors raised while choosing the destination, and the item
            // loop still runs. In CopyCheckedNodeToMailbox the same errors skip the node's items.
            try
            {
                this.FindSourceFolder(this.sourcePst.RootFolder);
                bool isContacts = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043499);
                if (isContacts)
                {
                    this.ImportContacts(this.ewsClient, this.currentPstFolder);
                    // These returns leave the method, so the tree children of a contacts,
                    // appointments or calendar-subfolder node are not visited here. ImportContacts
                    // and ImportCalendar walk the source subfolders themselves.
                    return;
                }
                bool isAppointments = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043397);
                if (isAppointments)
                {
                    this.ImportCalendar(this.ewsClient, this.currentPstFolder);
                    return;
                }
                // This test is on the tree node's name containing a marker, while the two tests
                // above check the source folder's ContainerClass.
                bool isCalendarSubfolder = this.currentFolderName.Contains(StringLookup.avd(-1998030474));
                if (isCalendarSubfolder)
                {
                    this.ImportToCalendarSubfolder(this.ewsClient, this.currentPstFolder);
                    return;
                }
                bool isInbox = this.currentFolderName == StringLookup.avd(-1998035428);
                if (isInbox)
                {
                    // Only an Inbox directly under the mailbox root maps to the mailbox's Inbox.
                    // Deeper ones become ordinary folders under their parent.
                    bool atRoot = parentFolder.Uri == this.ewsClient.MailboxInfo.RootUri;
                    if (atRoot)
                    {
                        destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.InboxUri);
                    }
                    else
                    {
                        bool folderMissing = !this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName, out destination);
                        if (folderMissing)
                        {
                            destination = this.ewsClient.CreateFolder(parentFolder.Uri, this.currentFolderName);
                        }
                    }
                }
                else
                {
                    // Names matched in this chain map to the mailbox's fixed folders through
                    // MailboxInfo at any depth, and no new folder is created for them.
                    bool isDrafts = this.currentFolderName == StringLookup.avd(-1998035405);
                    if (isDrafts)
                    {
                        destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.DraftsUri);
                    }
                    else
                    {
                        bool isOutbox = this.currentFolderName == StringLookup.avd(-1998035456);
                        if (isOutbox)
                        {
                            destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.OutboxUri);
                        }
                        else
                        {
                            bool isSentItems = this.currentFolderName == StringLookup.avd(-1998035418);
                            if (isSentItems)
                            {
                                destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.SentItemsUri);
                            }
                            else
                            {
                                bool isJunk = this.currentFolderName == StringLookup.avd(-1998035007);
                                if (isJunk)
                                {
                                    destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.JunkeMailsUri);
                                }
                                else
                                {
                                    bool isDeletedItems = this.currentFolderName == StringLookup.avd(-1998043530);
                                    if (isDeletedItems)
                                    {
                                        destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.DeletedItemsUri);
                                    }
                                    else
                                    {
                                        // From here the choice goes by the source folder's
                                        // ContainerClass again. The notes, tasks and journal
                                        // classes go to the mailbox's matching folders.
                                        bool isNotes = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043471);
                                        if (isNotes)
                                        {
                                            destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.NotesUri);
                                        }
                                        else
                                        {
                                            bool isTasks = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043476);
                                            if (isTasks)
                                            {
                                                destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.TasksUri);
                                            }
                                            else
                                            {
                                                bool isJournal = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043517);
                                                if (isJournal)
                                                {
                                                    destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.JournalUri);
                                                }
                                                else
                                                {
                                                    // A parent without a Uri is treated as the mailbox
                                                    // root.
                                                    bool noParentUri = parentFolder.Uri == null;
                                                    if (noParentUri)
                                                    {
                                                        // The first FolderExists call only tests whether the
                                                        // folder exists; the overload with the out parameter
                                                        // then fetches it. A missing name is created
                                                        // instead.
                                                        bool exists = this.ewsClient.FolderExists(this.ewsClient.MailboxInfo.RootUri, this.currentFolderName);
                                                        if (exists)
                                                        {
                                                            this.ewsClient.FolderExists(this.ewsClient.MailboxInfo.RootUri, this.currentFolderName, out destination);
                                                        }
                                                        else
                                                        {
                                                            destination = this.ewsClient.CreateFolder(this.ewsClient.MailboxInfo.RootUri, this.currentFolderName);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        bool exists = this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName);
                                                        if (exists)
                                                        {
                                                            this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName, out destination);
                                                        }
                                                        else
                                                        {
                                                            destination = this.ewsClient.CreateFolder(parentFolder.Uri, this.currentFolderName);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Progress and item copying run for every node that gets this far, using whatever
            // destination the block above left.
            this.Invoke(new MethodInvoker(this.InitializeMailboxNodeProgress));
            mailMessage = new MailMessage();
            foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                }));
                bool limitReached = this.isDemoVersion && count >= 20;
                if (limitReached)
                {
                    break;
                }
                try
                {
                    mailMessage = message.ToMailMessage(new MailConversionOptions
                    {
                        ConvertAsTnef = true
                    });
                    // Every class is converted with ToMailMessage here, with none of the MSG round
                    // trip used in CopyCheckedNodeToFolder, and the filter reads the converted
                    // Date.
                    if (this.useDateFilter)
                    {
                        bool inRange = mailMessage.Date.Date >= this.filterStartDate.Date && mailMessage.Date.Date <= this.filterEndDate.Date;
                        if (inRange)
                        {
                            this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                        }
                    }
                    else
                    {
                        this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                    }
                    this.Invoke(new MethodInvoker(this.AdvanceMailboxNodeProgress));
                }
                catch (Exception exception)
                {
                    if (this.enableLogging)
                    {
                        using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                        {
                            writer.WriteLine(string.Concat(new object[]
                            {
                                DateTime.Now,
                                StringLookup.avd(-1998043901),
                                this.currentFolderName,
                                StringLookup.avd(-1998043841),
                                mailMessage.Subject,
                                StringLookup.avd(-1998043435),
                                count,
                                StringLookup.avd(-1998043444),
                                exception.Message
                            }));
                        }
                    }
                }
                count++;
            }
            count = 0;
            this.Invoke(new MethodInvoker(this.ResetMailboxNodeProgress));
            bool hasChildren = node.Nodes.Count > 0;
            if (hasChildren)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    // Children of the top-level node are copied through CopyCheckedNodeToFolder.
                    // Below this level only checked nodes count, and special names get no mapping.
                    this.CopyCheckedNodeToFolder(child, destination);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same copy as CopyCheckedNodeToFolder, used for the archive by ExportCheckedFolders. Checked
    /// nodes get a folder by name under parentFolder, and their items are converted according to
    /// ContainerClass. Unchecked nodes pass parentFolder on to their children.
    /// </summary>
    private void CopyCheckedNodeToArchive(TreeNode node, ExchangeFolderInfo parentFolder)
    {
        ExchangeFolderInfo destination = new ExchangeFolderInfo();

        // The name is set before the Checked test, so visiting an unchecked node also changes
        // currentFolderName for the status callbacks.
        this.currentFolderName = node.Name;
        if (node.Checked)
        {
            try
            {
                int count = 0;
                this.currentFolderEntryId = node.Tag.ToString();
                this.Invoke(new MethodInvoker(this.ShowArchiveNodeStatus));
                bool folderMissing = !this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName, out destination);
                if (folderMissing)
                {
                    destination = this.ewsClient.CreateFolder(parentFolder.Uri, this.currentFolderName);
                }
                this.FindSourceFolder(this.sourcePst.RootFolder);
                this.Invoke(new MethodInvoker(this.InitializeArchiveNodeProgress));
                MailMessage mailMessage = new MailMessage();
                foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        MapiCalendar calendar = new MapiCalendar();
                        bool isAppointment = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043397);
                        if (isAppointment)
                        {
                            calendar = (MapiCalendar)message.ToMapiMessageItem();
                            MapiCalendar calendarCopy = (MapiCalendar)message.ToMapiMessageItem();
                            MemoryStream calendarStream = new MemoryStream();
                            calendarCopy.Save(calendarStream, AppointmentSaveFormat.Msg);
                            calendarStream.Position = 0;
                            mailMessage = MailMessage.Load(calendarStream);
                        }
                        else
                        {
                            bool isContact = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043499);
                            if (isContact)
                            {
                                MapiContact contact = (MapiContact)message.ToMapiMessageItem();
                                MemoryStream contactStream = new MemoryStream();
                                contact.Save(contactStream, ContactSaveFormat.Msg);
                                contactStream.Position = 0;
                                mailMessage = MailMessage.Load(contactStream);
                            }
                            else
                            {
                                bool isJournal = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043517);
                                if (isJournal)
                                {
                                    MapiJournal journal = (MapiJournal)message.ToMapiMessageItem();
                                    MemoryStream journalStream = new MemoryStream();
                                    journal.Save(journalStream);
                                    journalStream.Position = 0;
                                    mailMessage = MailMessage.Load(journalStream);
                                }
                                else
                                {
                                    bool isNote = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043471);
                                    if (isNote)
                                    {
                                        MapiNote note = (MapiNote)message.ToMapiMessageItem();
                                        MemoryStream noteStream = new MemoryStream();
                                        note.Save(noteStream, NoteSaveFormat.Msg);
                                        noteStream.Position = 0;
                                        mailMessage = MailMessage.Load(noteStream);
                                    }
                                    else
                                    {
                                        bool isTask = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043476);
                                        if (isTask)
                                        {
                                            mailMessage = message.ToMailMessage(new MailConversionOptions
                                            {
                                                ConvertAsTnef = true
                                            });
                                        }
                                        else
                                        {
                                            mailMessage = message.ToMailMessage(new MailConversionOptions
                                            {
                                                ConvertAsTnef = true
                                            });
                                        }
                                    }
                                }
                            }
                        }
                        bool isCalendarFolder = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043555);
                        if (isCalendarFolder)
                        {
                            if (this.useDateFilter)
                            {
                                bool inRange = calendar.EndDate.Date >= this.filterStartDate.Date && calendar.EndDate.Date <= this.filterEndDate.Date;
                                if (inRange)
                                {
                                    this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                                }
                            }
                            else
                            {
                                this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                            }
                        }
                        else
                        {
                            if (this.useDateFilter)
                            {
                                bool inRange = mailMessage.Date.Date >= this.filterStartDate.Date && mailMessage.Date.Date <= this.filterEndDate.Date;
                                if (inRange)
                                {
                                    this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                                }
                            }
                            else
                            {
                                this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                            }
                        }
                        this.Invoke(new MethodInvoker(this.AdvanceArchiveNodeProgress));
                    }
                    catch (Exception exception)
                    {
                        if (this.enableLogging)
                        {
                            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                            {
                                writer.WriteLine(string.Concat(new object[]
                                {
                                    DateTime.Now,
                                    StringLookup.avd(-1998043901),
                                    this.currentFolderName,
                                    StringLookup.avd(-1998043841),
                                    mailMessage.Subject,
                                    StringLookup.avd(-1998043435),
                                    count,
                                    StringLookup.avd(-1998043444),
                                    exception.Message
                                }));
                            }
                        }
                    }
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(this.ResetArchiveNodeProgress));
                bool hasChildren = node.Nodes.Count > 0;
                if (hasChildren)
                {
                    foreach (TreeNode child in node.Nodes)
                    {
                        // Children of a checked node go under its archive folder.
                        this.CopyCheckedNodeToArchive(child, destination);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        else
        {
            bool hasChildren = node.Nodes.Count > 0;
            if (hasChildren)
            {
                foreach (TreeNode child in node.Nodes)
                {
                    this.CopyCheckedNodeToArchive(child, parentFolder);
                }
            }
        }
    }

    /// <summary>
    /// Gives checked nodes the same destination mapping as CopyNodeToMailbox, but skips unchecked
    /// nodes and has no calendar-subfolder branch. Its junk test uses Contains instead of equality,
    /// and its deleted-items test compares with a different lookup string.
    /// </summary>
    private void CopyCheckedNodeToMailbox(TreeNode node, ExchangeFolderInfo parentFolder)
    {
        ExchangeFolderInfo destination = new ExchangeFolderInfo();

        if (node.Checked)
        {
            try
            {
                int count = 0;
                this.currentFolderName = node.Name;
                this.currentFolderEntryId = node.Tag.ToString();
                this.Invoke(new MethodInvoker(this.ShowCheckedMailboxNodeStatus));

                // The lookup and the destination choice are not wrapped in their own try. A
                // failure here goes straight to the outer catch and this node's items are not
                // copied, but its children are still visited afterwards.
                this.FindSourceFolder(this.sourcePst.RootFolder);

                bool isContacts = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043499);
                if (isContacts)
                {
                    this.ImportContacts(this.ewsClient, this.currentPstFolder);
                    // This return also skips the child loop at the end, so subfolders of a contacts
                    // or appointments folder are reached only through the recursion inside
                    // ImportContacts and ImportCalendar.
                    return;
                }
                bool isAppointments = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043397);
                if (isAppointments)
                {
                    this.ImportCalendar(this.ewsClient, this.currentPstFolder);
                    return;
                }
                bool isInbox = this.currentFolderName == StringLookup.avd(-1998035428);
                if (isInbox)
                {
                    bool atRoot = parentFolder.Uri == this.ewsClient.MailboxInfo.RootUri;
                    if (atRoot)
                    {
                        destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.InboxUri);
                    }
                    else
                    {
                        bool folderMissing = !this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName, out destination);
                        if (folderMissing)
                        {
                            destination = this.ewsClient.CreateFolder(parentFolder.Uri, this.currentFolderName);
                        }
                    }
                }
                else
                {
                    bool isDrafts = this.currentFolderName == StringLookup.avd(-1998035405);
                    if (isDrafts)
                    {
                        destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.DraftsUri);
                    }
                    else
                    {
                        bool isOutbox = this.currentFolderName == StringLookup.avd(-1998035456);
                        if (isOutbox)
                        {
                            destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.OutboxUri);
                        }
                        else
                        {
                            bool isSentItems = this.currentFolderName == StringLookup.avd(-1998035418);
                            if (isSentItems)
                            {
                                destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.SentItemsUri);
                            }
                            else
                            {
                                // Contains is used, so any name that includes this string maps to
                                // the mailbox's junk folder.
                                bool isJunk = this.currentFolderName.Contains(StringLookup.avd(-1998035007));
                                if (isJunk)
                                {
                                    destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.JunkeMailsUri);
                                }
                                else
                                {
                                    bool isDeletedItems = this.currentFolderName == StringLookup.avd(-1998034987);
                                    if (isDeletedItems)
                                    {
                                        destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.DeletedItemsUri);
                                    }
                                    else
                                    {
                                        bool isNotes = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043471);
                                        if (isNotes)
                                        {
                                            destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.NotesUri);
                                        }
                                        else
                                        {
                                            bool isTasks = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043476);
                                            if (isTasks)
                                            {
                                                destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.TasksUri);
                                            }
                                            else
                                            {
                                                bool isJournal = this.currentPstFolder.ContainerClass == StringLookup.avd(-1998043517);
                                                if (isJournal)
                                                {
                                                    destination = this.ewsClient.GetFolderInfo(this.ewsClient.MailboxInfo.JournalUri);
                                                }
                                                else
                                                {
                                                    bool noParentUri = parentFolder.Uri == null;
                                                    if (noParentUri)
                                                    {
                                                        bool exists = this.ewsClient.FolderExists(this.ewsClient.MailboxInfo.RootUri, this.currentFolderName);
                                                        if (exists)
                                                        {
                                                            this.ewsClient.FolderExists(this.ewsClient.MailboxInfo.RootUri, this.currentFolderName, out destination);
                                                        }
                                                        else
                                                        {
                                                            destination = this.ewsClient.CreateFolder(this.ewsClient.MailboxInfo.RootUri, this.currentFolderName);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        bool exists = this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName);
                                                        if (exists)
                                                        {
                                                            this.ewsClient.FolderExists(parentFolder.Uri, this.currentFolderName, out destination);
                                                        }
                                                        else
                                                        {
                                                            destination = this.ewsClient.CreateFolder(parentFolder.Uri, this.currentFolderName);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This Initialize call does not set Value, so the bar starts from whatever the
                // last reset left. For the first folder that is 1, from ShowStartingStatus. If the
                // new Maximum is below the current Value, ProgressBar lowers Value to that
                // Maximum.
                this.Invoke(new MethodInvoker(this.InitializeCheckedMailboxNodeProgress));
                MailMessage mailMessage = new MailMessage();
                foreach (MapiMessage message in this.currentPstFolder.EnumerateMapiMessages())
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + this.currentFolderName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        mailMessage = message.ToMailMessage(new MailConversionOptions
                        {
                            ConvertAsTnef = true
                        });
                        if (this.useDateFilter)
                        {
                            bool inRange = mailMessage.Date.Date >= this.filterStartDate.Date && mailMessage.Date.Date <= this.filterEndDate.Date;
                            if (inRange)
                            {
                                this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                            }
                        }
                        else
                        {
                            this.ewsClient.AppendMessage(destination.Uri, mailMessage);
                        }
                        this.Invoke(new MethodInvoker(this.AdvanceCheckedMailboxNodeProgress));
                    }
                    catch (Exception exception)
                    {
                        if (this.enableLogging)
                        {
                            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                            {
                                writer.WriteLine(string.Concat(new object[]
                                {
                                    DateTime.Now,
                                    StringLookup.avd(-1998043901),
                                    this.currentFolderName,
                                    StringLookup.avd(-1998043841),
                                    mailMessage.Subject,
                                    StringLookup.avd(-1998043435),
                                    count,
                                    StringLookup.avd(-1998043444),
                                    exception.Message
                                }));
                            }
                        }
                    }
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(this.ResetCheckedMailboxNodeProgress));
            }
            catch (Exception)
            {
            }
        }
        // Children are visited whether or not this node was checked. For an unchecked node,
        // destination is still the blank ExchangeFolderInfo made at the start, with a null Uri, so
        // checked children fall into the null-Uri branch above and are created under the mailbox
        // root.
        bool hasChildren = node.Nodes.Count > 0;
        if (hasChildren)
        {
            foreach (TreeNode child in node.Nodes)
            {
                this.CopyCheckedNodeToMailbox(child, destination);
            }
        }
    }

    /// <summary>
    /// Creates a contact on the server for each item of folder, then recurses into all its
    /// subfolders through EnumerateFolders. Progress uses its own inline callbacks rather than the
    /// helper methods, and no date filter is applied.
    /// </summary>
    private void ImportContacts(IEWSClient client, FolderInfo folder)
    {
        try
        {
            int count = 0;
            // The Maximum is set per folder. With a ContentCount of 0 the Maximum is 0, and the
            // advance check 0 < 0 keeps the bar at 0.
            this.Invoke(new MethodInvoker(delegate()
            {
                bool demoLimit = this.isDemoVersion;
                if (demoLimit)
                {
                    this.progressBar.Maximum = 20;
                }
                else
                {
                    this.progressBar.Maximum = folder.ContentCount;
                }
                this.statusLabel.Text = StringLookup.avd(-1998044250) + folder.DisplayName + StringLookup.avd(-1998044225);
            }));
            MapiContact contact = new MapiContact();
            foreach (MapiMessage message in folder.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.statusLabel.Text = StringLookup.avd(-1998044258) + folder.DisplayName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                }));
                bool limitReached = this.isDemoVersion && count >= 20;
                if (limitReached)
                {
                    break;
                }
                try
                {
                    // An item that is not a MapiContact makes the cast throw, so that item is
                    // logged and skipped.
                    contact = (MapiContact)message.ToMapiMessageItem();
                    client.CreateContact(contact);
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
                        if (canAdvance)
                        {
                            this.progressBar.Value++;
                        }
                    }));
                }
                catch (Exception exception)
                {
                    if (this.enableLogging)
                    {
                        using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                        {
                            // When the cast above throws, contact still holds the previous
                            // contact, or the blank one made before the loop, so the logged name
                            // is that one.
                            writer.WriteLine(string.Concat(new object[]
                            {
                                DateTime.Now,
                                StringLookup.avd(-1998043599),
                                contact.NameInfo.DisplayName,
                                StringLookup.avd(-1998043435),
                                count,
                                StringLookup.avd(-1998043444),
                                exception.Message
                            }));
                        }
                    }
                }
                count++;
            }
            count = 0;
            // The bar is zeroed after each folder, so the next folder's Maximum applies from 0.
            this.Invoke(new MethodInvoker(delegate()
            {
                this.progressBar.Value = 0;
            }));
            // Subfolders are imported as contacts whatever their ContainerClass, since this
            // recursion does not test it.
            if (folder.HasSubFolders)
            {
                foreach (FolderInfo subFolder in folder.EnumerateFolders())
                {
                    this.ImportContacts(client, subFolder);
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Converts each item with ToMailMessage and TNEF and appends it to the mailbox's CalendarUri.
    /// All nested calendar folders without the marker are therefore merged into the one server
    /// calendar.
    /// </summary>
    private void ImportCalendar(IEWSClient client, FolderInfo folder)
    {
        // A folder whose display name contains this text goes to the calendar subfolder import
        // instead of the main calendar. The check is made again for every subfolder reached by the
        // recursion below.
        bool isCalendarSubfolder = folder.DisplayName.Contains(StringLookup.avd(-1998030474));
        if (isCalendarSubfolder)
        {
            this.ImportToCalendarSubfolder(client, folder);
        }
        else
        {
            try
            {
                int count = 0;
                this.Invoke(new MethodInvoker(delegate()
                {
                    bool demoLimit = this.isDemoVersion;
                    if (demoLimit)
                    {
                        this.progressBar.Maximum = 20;
                    }
                    else
                    {
                        this.progressBar.Maximum = folder.ContentCount;
                    }
                    this.statusLabel.Text = StringLookup.avd(-1998044250) + folder.DisplayName + StringLookup.avd(-1998044225);
                }));
                MailMessage mailMessage = new MailMessage();
                foreach (MapiMessage message in folder.EnumerateMapiMessages())
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        this.statusLabel.Text = StringLookup.avd(-1998044258) + folder.DisplayName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                    }));
                    bool limitReached = this.isDemoVersion && count >= 20;
                    if (limitReached)
                    {
                        break;
                    }
                    try
                    {
                        mailMessage = message.ToMailMessage(new MailConversionOptions
                        {
                            ConvertAsTnef = true
                        });
                        client.AppendMessage(client.MailboxInfo.CalendarUri, mailMessage);
                        this.Invoke(new MethodInvoker(delegate()
                        {
                            bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
                            if (canAdvance)
                            {
                                this.progressBar.Value++;
                            }
                        }));
                    }
                    catch (Exception exception)
                    {
                        if (this.enableLogging)
                        {
                            using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                            {
                                writer.WriteLine(string.Concat(new object[]
                                {
                                    DateTime.Now,
                                    StringLookup.avd(-1998043195),
                                    mailMessage.Subject,
                                    StringLookup.avd(-1998043435),
                                    count,
                                    StringLookup.avd(-1998043444),
                                    exception.Message
                                }));
                            }
                        }
                    }
                    count++;
                }
                count = 0;
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.progressBar.Value = 0;
                }));
                if (folder.HasSubFolders)
                {
                    foreach (FolderInfo subFolder in folder.EnumerateFolders())
                    {
                        this.ImportCalendar(client, subFolder);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Appends every item of folder to a subfolder of the mailbox calendar whose display name
    /// equals the marker text. Unlike the other two import methods, it does not recurse into the
    /// folder's subfolders.
    /// </summary>
    private void ImportToCalendarSubfolder(IEWSClient client, FolderInfo folder)
    {
        try
        {
            int count = 0;
            this.Invoke(new MethodInvoker(delegate()
            {
                bool demoLimit = this.isDemoVersion;
                if (demoLimit)
                {
                    this.progressBar.Maximum = 20;
                }
                else
                {
                    this.progressBar.Maximum = folder.ContentCount;
                }
                this.statusLabel.Text = StringLookup.avd(-1998044250) + folder.DisplayName + StringLookup.avd(-1998044225);
            }));
            foreach (MapiMessage message in folder.EnumerateMapiMessages())
            {
                this.Invoke(new MethodInvoker(delegate()
                {
                    this.statusLabel.Text = StringLookup.avd(-1998044258) + folder.DisplayName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
                }));
                bool limitReached = this.isDemoVersion && count >= 20;
                if (limitReached)
                {
                    break;
                }
                try
                {
                    ExchangeFolderInfo calendarSubfolder = new ExchangeFolderInfo();
                    // The calendar's subfolders are listed again for every item. If several share
                    // the marker name, the last one listed is used.
                    ExchangeFolderInfoCollection calendarFolders = client.ListSubFolders(client.MailboxInfo.CalendarUri);
                    foreach (ExchangeFolderInfo candidate in calendarFolders)
                    {
                        bool isMatch = candidate.DisplayName == StringLookup.avd(-1998030474);
                        if (isMatch)
                        {
                            calendarSubfolder = candidate;
                        }
                    }
                    MailMessage mailMessage = message.ToMailMessage(new MailConversionOptions
                    {
                        ConvertAsTnef = true
                    });
                    // When no subfolder matched, calendarSubfolder has no Uri, the append throws,
                    // and the failure is logged.
                    client.AppendMessage(calendarSubfolder.Uri, mailMessage);
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
                        if (canAdvance)
                        {
                            this.progressBar.Value++;
                        }
                    }));
                }
                catch (Exception exception)
                {
                    if (this.enableLogging)
                    {
                        using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                        {
                            // Unlike the other two import methods, this one logs the subject of
                            // the source MapiMessage, which belongs to the item that failed.
                            writer.WriteLine(string.Concat(new object[]
                            {
                                DateTime.Now,
                                StringLookup.avd(-1998043195),
                                message.Subject,
                                StringLookup.avd(-1998043435),
                                count,
                                StringLookup.avd(-1998043444),
                                exception.Message
                            }));
                        }
                    }
                }
                count++;
            }
            count = 0;
            this.Invoke(new MethodInvoker(delegate()
            {
                this.progressBar.Value = 0;
            }));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on the UI thread. The log line is written before the caption and the thread state
    /// change. The new caption is the text the next click is compared against.
    /// </summary>
    private void OnPauseClick(object sender, EventArgs e)
    {
        bool isPauseCaption = this.pauseButton.Text == StringLookup.avd(-1998043243);
        if (isPauseCaption)
        {
            if (this.enableLogging)
            {
                using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                {
                    writer.WriteLine(DateTime.Now + StringLookup.avd(-1998043239));
                }
            }
            this.pauseButton.Text = StringLookup.avd(-1998043216);
            this.exportThread.Suspend();
        }
        else
        {
            if (this.enableLogging)
            {
                using (StreamWriter writer = new StreamWriter(this.GetLogFilePath(), true))
                {
                    writer.WriteLine(DateTime.Now + StringLookup.avd(-1998043229));
                }
            }
            this.pauseButton.Text = StringLookup.avd(-1998043243);
            this.exportThread.Resume();
        }
    }

    /// <summary>
    /// Removes the static network handler only when disposing is true, then disposes the designer
    /// components and the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            NetworkChange.NetworkAvailabilityChanged -= this.OnNetworkAvailabilityChanged;
        }
        bool disposeComponents = disposing && this.components != null;
        if (disposeComponents)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The window is fixed at 531 by 176, with equal minimum and maximum size and
    /// no maximize or minimize box. The progress bar keeps its default Maximum of 100, and the
    /// pause button starts on the caption OnPauseClick treats as running. The status label has
    /// equal minimum and maximum sizes, so long subjects stay within 485 by 38 pixels. Load is
    /// hooked to OnFormLoad here.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportProgressDialog));
        this.progressBar = new ProgressBar();
        this.cancelButton = new Button();
        this.statusLabel = new Label();
        this.pauseButton = new Button();
        base.SuspendLayout();
        this.progressBar.Location = new Point(12, 57);
        this.progressBar.Name = StringLookup.avd(-1998043303);
        this.progressBar.Size = new Size(491, 23);
        this.progressBar.TabIndex = 0;
        this.cancelButton.BackColor = Color.White;
        this.cancelButton.FlatStyle = FlatStyle.Flat;
        this.cancelButton.Font = new Font(StringLookup.avd(-1998034916), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.cancelButton.ForeColor = Color.FromArgb(67, 130, 197);
        this.cancelButton.Location = new Point(114, 94);
        this.cancelButton.Name = StringLookup.avd(-1998043276);
        this.cancelButton.Size = new Size(105, 31);
        this.cancelButton.TabIndex = 17;
        this.cancelButton.Text = StringLookup.avd(-1998043291);
        this.cancelButton.UseVisualStyleBackColor = false;
        this.cancelButton.Click += this.OnCancelClick;
        this.statusLabel.AutoSize = true;
        this.statusLabel.Font = new Font(StringLookup.avd(-1998032989), 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.statusLabel.Location = new Point(16, 16);
        this.statusLabel.MaximumSize = new Size(485, 38);
        this.statusLabel.MinimumSize = new Size(485, 38);
        this.statusLabel.Name = StringLookup.avd(-1998043287);
        this.statusLabel.Size = new Size(485, 38);
        this.statusLabel.TabIndex = 18;
        this.statusLabel.Text = StringLookup.avd(-1998043387);
        this.pauseButton.BackColor = Color.White;
        this.pauseButton.FlatStyle = FlatStyle.Flat;
        this.pauseButton.Font = new Font(StringLookup.avd(-1998034916), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.pauseButton.ForeColor = Color.FromArgb(67, 130, 197);
        this.pauseButton.Location = new Point(305, 94);
        this.pauseButton.Name = StringLookup.avd(-1998043342);
        this.pauseButton.Size = new Size(105, 31);
        this.pauseButton.TabIndex = 29;
        this.pauseButton.Text = StringLookup.avd(-1998043243);
        this.pauseButton.UseVisualStyleBackColor = false;
        this.pauseButton.Click += this.OnPauseClick;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.BackColor = Color.White;
        base.ClientSize = new Size(515, 137);
        base.Controls.Add(this.pauseButton);
        base.Controls.Add(this.statusLabel);
        base.Controls.Add(this.cancelButton);
        base.Controls.Add(this.progressBar);
        base.Icon = (Icon)resources.GetObject(StringLookup.avd(-1998034038));
        base.MaximizeBox = false;
        base.MaximumSize = new Size(531, 176);
        base.MinimizeBox = false;
        base.MinimumSize = new Size(531, 176);
        base.Name = StringLookup.avd(-1998043357);
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringLookup.avd(-1998038818);
        base.Load += this.OnFormLoad;
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Sets the caption that means the export is running, so OnPauseClick suspends the thread when
    /// this text is shown. The network handler calls it through Invoke.
    /// </summary>
    private void ShowPauseCaption()
    {
        this.pauseButton.Text = StringLookup.avd(-1998043243);
    }

    /// <summary>
    /// Sets the caption that means the export is paused, so the next click resumes the thread.
    /// </summary>
    private void ShowResumeCaption()
    {
        this.pauseButton.Text = StringLookup.avd(-1998043216);
    }

    /// <summary>
    /// Final step of a finished checked export. It shows the done text, fills the bar to its
    /// current Maximum and closes the form with OK.
    /// </summary>
    private void CompleteExport()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038840);
        this.progressBar.Value = this.progressBar.Maximum;
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Invoked once at the start of ExportCheckedFolders, before any folder sets its own Maximum.
    /// </summary>
    private void ShowStartingStatus()
    {
        this.progressBar.Value = 1;
        this.statusLabel.Text = StringLookup.avd(-1998038804);
    }

    /// <summary>
    /// End of a finished ExportFolders run. It closes with OK and does not fill the bar, so the
    /// label and bar stay as the last folder left them.
    /// </summary>
    private void CloseWithSuccess()
    {
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Shows the folder being started, using the name the export thread stored in currentFolderName
    /// just before invoking this.
    /// </summary>
    private void ShowNotesFolderStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Sets the bar's Maximum to 20 in the demo version, matching the item limit, and otherwise to
    /// the source folder's ContentCount. Example: a folder of 150 items gives a Maximum of 150. In
    /// the demo it gives 20, and the bar fills as items 0 to 19 succeed.
    /// </summary>
    private void InitializeNotesProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            // Reads currentPstFolder, so FindSourceFolder must have run for the current node
            // before this is invoked.
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Adds one only while Value is below Maximum, because ProgressBar throws an argument exception
    /// when Value is set above Maximum. The check also keeps a folder with ContentCount 0 from
    /// failing.
    /// </summary>
    private void AdvanceNotesProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Zeroes the bar after a folder's items, so the next folder counts from 0.
    /// </summary>
    private void ResetNotesProgress()
    {
        this.progressBar.Value = 0;
    }

    /// <summary>
    /// Same text as ShowNotesFolderStatus, used by the journal copy.
    /// </summary>
    private void ShowJournalFolderStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Same Maximum rule as InitializeNotesProgress, and it likewise needs FindSourceFolder to have
    /// run first.
    /// </summary>
    private void InitializeJournalProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Called once for each journal item appended, with the same upper bound as the other advance
    /// helpers.
    /// </summary>
    private void AdvanceJournalProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Called after a journal folder's items, before its matching children are visited.
    /// </summary>
    private void ResetJournalProgress()
    {
        this.progressBar.Value = 0;
    }

    /// <summary>
    /// Status text for CopyCheckedNodeToPst, set before the destination folder is chosen.
    /// </summary>
    private void ShowPstCopyStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Invoked after FindSourceFolder, so ContentCount is that of the folder whose items are about
    /// to go into the new file.
    /// </summary>
    private void InitializePstCopyProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Called for every PST item that did not throw, whether or not the date filter let it through.
    /// </summary>
    private void AdvancePstCopyProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Called once a PST folder's items are done and before its checked children are visited.
    /// </summary>
    private void ResetPstCopyProgress()
    {
        this.progressBar.Value = 0;
    }

    /// <summary>
    /// Status text for CopyCheckedNodeToFolder, set before the destination is found or created.
    /// </summary>
    private void ShowFolderCopyStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Same Maximum rule as the other Initialize helpers, for the folder copy.
    /// </summary>
    private void InitializeFolderCopyProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Called for each item that did not throw in CopyCheckedNodeToFolder, filtered items included.
    /// </summary>
    private void AdvanceFolderCopyProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Called after a folder copy's items, before its children.
    /// </summary>
    private void ResetFolderCopyProgress()
    {
        this.progressBar.Value = 0;
    }

    /// <summary>
    /// Status text for CopyNodeToMailbox, shown before the source folder is looked up.
    /// </summary>
    private void ShowMailboxNodeStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// The only Initialize helper that also resets Value to 0. Each top-level node copied by
    /// CopyNodeToMailbox therefore starts from an empty bar, even after a contacts or calendar
    /// import elsewhere.
    /// </summary>
    private void InitializeMailboxNodeProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.progressBar.Value = 0;
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Called for each item appended by CopyNodeToMailbox, filtered or not.
    /// </summary>
    private void AdvanceMailboxNodeProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Called after the top-level node's items, before its children go to CopyCheckedNodeToFolder.
    /// </summary>
    private void ResetMailboxNodeProgress()
    {
        this.progressBar.Value = 0;
    }

    /// <summary>
    /// Status text for CopyCheckedNodeToArchive, shown only for checked nodes.
    /// </summary>
    private void ShowArchiveNodeStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Same Maximum rule as the other Initialize helpers, for the archive copy.
    /// </summary>
    private void InitializeArchiveNodeProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Called for each archive item that did not throw, filtered items included.
    /// </summary>
    private void AdvanceArchiveNodeProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Called after an archive folder's items, before its children.
    /// </summary>
    private void ResetArchiveNodeProgress()
    {
        this.progressBar.Value = 0;
    }

    /// <summary>
    /// Status text for CopyCheckedNodeToMailbox, shown before the source folder is looked up.
    /// </summary>
    private void ShowCheckedMailboxNodeStatus()
    {
        this.statusLabel.Text = StringLookup.avd(-1998038898) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Unlike InitializeMailboxNodeProgress, this helper leaves Value as it was, which is normally
    /// the 0 left by the last reset.
    /// </summary>
    private void InitializeCheckedMailboxNodeProgress()
    {
        bool demoLimit = this.isDemoVersion;
        if (demoLimit)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = this.currentPstFolder.ContentCount;
        }
        this.statusLabel.Text = StringLookup.avd(-1998044250) + this.currentFolderName + StringLookup.avd(-1998044225);
    }

    /// <summary>
    /// Called for each item appended by CopyCheckedNodeToMailbox, filtered or not.
    /// </summary>
    private void AdvanceCheckedMailboxNodeProgress()
    {
        bool canAdvance = this.progressBar.Value < this.progressBar.Maximum;
        if (canAdvance)
        {
            this.progressBar.Value++;
        }
    }

    /// <summary>
    /// Called after a checked mailbox node's items. The child loop in CopyCheckedNodeToMailbox runs
    /// after this.
    /// </summary>
    private void ResetCheckedMailboxNodeProgress()
    {
        this.progressBar.Value = 0;
    }
}
