using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>The export window, started with a PST file, as a user drives it.</summary>
public sealed class ExportTests : UiTest
{
    /// <summary>Opens the export window for a PST, by default with no log.</summary>
    private Form OpenExport(string pst = null, bool log = false)
    {
        Start(pst ?? SamplePst);
        Form export = Window("PstExportForm");
        // Sets the log box to the asked value, false unless a test passes true, so each test
        // starts with the box in a known state.
        Do(export, () => Control<CheckBox>(export, "checkSaveOutput").Checked = log);
        return export;
    }

    /// <summary>Export, trial, sign-in.</summary>
    private static void Export(Form export)
    {
        // Export is always followed by the licence step answered with the trial button and then
        // sign-in; tests that stop before either step call Click and License themselves.
        Click(export, "buttonExport");
        License("buttonTrial");
        SignIn();
    }

    /// <summary>Waits for the closing message and closes the export window.</summary>
    private static string Finish(Form export)
    {
        // The closing message is read before Cancel closes the window. Later asserts on the
        // mailbox rely on the export having reached that message.
        string message = Message();
        Click(export, "buttonCancel");
        return message;
    }

    private static TreeNode Node(Form export, params string[] path)
    {
        // Walks from the tree's single root node by child name. The string indexer of
        // TreeNodeCollection matches the node's Name key and gives null when there is none, so a
        // wrong name makes the next step throw.
        TreeNode node = Control<TreeView>(export, "treeViewFolders").Nodes[0];
        foreach (string name in path)
        {
            node = node.Nodes[name];
        }
        return node;
    }

    private static void SelectFolders(Form export, params string[][] paths)
    {
        Do(export, () =>
        {
            // Choosing the radio button first matters: switching to selected folders clears every
            // check, as the first test shows. Checking nodes before the switch would lose them.
            Control<RadioButton>(export, "radioSelectedFolders").Checked = true;
            foreach (string[] path in paths)
            {
                Node(export, path).Checked = true;
            }
        });
    }

    private static void Name(Form export, string name)
    {
        Do(export, () =>
        {
            Control<CheckBox>(export, "checkPrimaryName").Checked = true;
            Control<TextBox>(export, "textPrimaryName").Text = name;
        });
    }

    [Fact]
    public void TheTreeShowsThePstFoldersAllCheckedUntilSelectedFoldersIsChosen()
    {
        Form export = OpenExport();
        TreeView tree = Control<TreeView>(export, "treeViewFolders");
        // Flattens two levels in order, each top folder followed by its own children. With the
        // sample, Inbox is followed by Projects.
        Func<bool[]> states = () => tree.Nodes[0].Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>())).Select(n => n.Checked).ToArray();
        string[] names = null;
        bool[] before = null, after = null;
        bool locked = false, unlocked = false;
        Do(export, () =>
        {
            names = tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
            before = states();
            locked = !tree.Enabled;
            Control<RadioButton>(export, "radioSelectedFolders").Checked = true;
            after = states();
            unlocked = tree.Enabled;
        });
        Click(export, "buttonCancel");
        // Only top-level folders are listed, so Projects, a child of Inbox, is not among them.
        Assert.Equal(new[] { "Inbox", "Sent Items", "Newsletters", "Contacts", "Calendar", "Tasks" }, names);
        // Before the switch, every node is checked and the tree is disabled. After the switch,
        // every node is unchecked and the tree is enabled.
        Assert.True(before.All(c => c) && locked);
        Assert.True(after.All(c => !c) && unlocked);
    }

    [Fact]
    public void AllFoldersGoIntoTheSignedInMailboxAtMostTwentyAFolderInTheTrial()
    {
        Form export = OpenExport();
        Export(export);
        // Newsletters stops at 20, the per-folder trial limit in the test's name. The other
        // folders hold fewer items, so they arrive whole.
        Assert.Equal(Token(-1998044994), Finish(export));
        Assert.Equal(4, Items(Mailbox(User, "Inbox")).Length);
        Assert.Equal(2, Items(Mailbox(User, "Inbox", "Projects")).Length);
        Assert.Equal(3, Items(Mailbox(User, "Sent Items")).Length);
        Assert.Equal(20, Items(Mailbox(User, "Newsletters")).Length);
        Assert.Contains(Items(Mailbox(User, "Inbox")), i => i.Contains("Subject: Welcome aboard") && i.Contains("Your desk is on floor 3."));
    }

    [Fact]
    public void AllFoldersGoIntoANamedFolder()
    {
        Form export = OpenExport();
        Name(export, "Backup");
        Export(export);
        Assert.Equal(Token(-1998044994), Finish(export));
        Assert.Equal(4, Items(Mailbox(User, "Backup", "Inbox")).Length);
        Assert.Equal(2, Items(Mailbox(User, "Backup", "Inbox", "Projects")).Length);
        Assert.Equal(20, Items(Mailbox(User, "Backup", "Newsletters")).Length);
        // With a name set, the mailbox's own Inbox stays empty. Everything lands under Backup
        // instead.
        Assert.Empty(Items(Mailbox(User, "Inbox")));
    }

    [Fact]
    public void ACheckedChildOfAnUncheckedFolderIsExportedToTheMailbox()
    {
        Form export = OpenExport();
        SelectFolders(export, new[] { "Inbox", "Projects" }, new[] { "Sent Items" });
        Export(export);
        Assert.Equal(Token(-1998044994), Finish(export));
        // Projects lands at the top of the mailbox because its parent Inbox is unchecked.
        // Newsletters is unchecked too, so no folder for it is made at all.
        Assert.Equal(2, Items(Mailbox(User, "Projects")).Length);
        Assert.Equal(3, Items(Mailbox(User, "Sent Items")).Length);
        Assert.Empty(Items(Mailbox(User, "Inbox")));
        Assert.False(Directory.Exists(Mailbox(User, "Newsletters")));
    }

    [Fact]
    public void CheckedFoldersGoIntoANamedFolder()
    {
        // The calendar gets the folder class that the export reads from StringLookup.
        string pst = Path.Combine(Work, "calendar.pst");
        // Only the quoted form of the class is replaced in the sample's text, so the calendar
        // folder's class attribute changes. The expected token stays as given.
        File.WriteAllText(pst, File.ReadAllText(SamplePst).Replace("\"IPF.Appointment\"", "\"" + Token(-1998043397) + "\""));
        Form export = OpenExport(pst);
        SelectFolders(export, new[] { "Inbox", "Projects" }, new[] { "Sent Items" }, new[] { "Calendar" });
        Name(export, "Backup");
        Export(export);
        Assert.Equal(Token(-1998044994), Finish(export));
        Assert.Equal(2, Items(Mailbox(User, "Backup", "Projects")).Length);
        Assert.Equal(3, Items(Mailbox(User, "Backup", "Sent Items")).Length);
        Assert.Contains(Items(Mailbox(User, "Backup", "Calendar")), i => i.Contains("Subject: Team offsite") && i.Contains("Class: IPM.Appointment"));
        // Only the three checked folders appear under Backup, compared in name order. Inbox is
        // absent because only its child was checked.
        Assert.Equal(new[] { "Calendar", "Projects", "Sent Items" }, Directory.GetDirectories(Mailbox(User, "Backup")).Select(Path.GetFileName).OrderBy(n => n));
    }

    [Fact]
    public void AMissingArchiveShowsTheErrorFormAndWritesNothing()
    {
        Form export = OpenExport();
        // The alternate choice is made with no archive, so the export fails. The error form must
        // be dismissed before the closing message appears.
        Do(export, () => Control<RadioButton>(export, "radioAlternate").Checked = true);
        Export(export);
        Click(Window("ErrorForm"), "buttonOk");
        Assert.Equal(Token(-1998036632), Message());
        // A second run with a different folder choice ends the same way. This shows the failure
        // does not depend on which folders are chosen.
        SelectFolders(export, new[] { "Sent Items" });
        Export(export);
        Click(Window("ErrorForm"), "buttonOk");
        Assert.Equal(Token(-1998036632), Finish(export));
        Assert.Equal(0, ItemCount(User));
    }

    [Fact]
    public void TheDateFilterKeepsBothEndDaysAndDropsTheRest()
    {
        Form export = OpenExport();
        Do(export, () =>
        {
            Control<CheckBox>(export, "checkDateFilter").Checked = true;
            // Both times sit off midnight: the range starts at 23:00 and ends at 00:00. The test
            // therefore passes only when whole end days are kept; three of the four Inbox items
            // fall inside and "Server maintenance" falls outside.
            Control<DateTimePicker>(export, "dateFrom").Value = new DateTime(2024, 2, 12, 23, 0, 0);
            Control<DateTimePicker>(export, "dateTo").Value = new DateTime(2025, 1, 17, 0, 0, 0);
        });
        Export(export);
        Finish(export);
        string[] inbox = Items(Mailbox(User, "Inbox"));
        Assert.Equal(3, inbox.Length);
        Assert.DoesNotContain(inbox, i => i.Contains("Server maintenance"));
        Assert.Contains(inbox, i => i.Contains("Welcome aboard"));
        Assert.Contains(inbox, i => i.Contains("Lunch on Friday?"));
    }

    [Fact]
    public void TheLogIsWrittenBesideTheChosenFolder()
    {
        string chosen = Path.Combine(Work, "logs");
        Directory.CreateDirectory(chosen);
        // This is the only test that passes true for the log. That turns on saving output before a
        // folder is chosen.
        Form export = OpenExport(Pst(Token(-1998030474)), true);
        ChooseFolder(export, "folderBrowserDialog", "pictureBrowse", chosen);
        // Wait polls until its function gives a non-null value and returns that value, so it can
        // wait for a state or fetch a result.
        Wait(() => Control<TextBox>(export, "textOutputFolder").Text == chosen ? chosen : null, "the chosen folder");
        Export(export);
        Finish(export);
        // The paths are built by appending to the chosen folder's path rather than joining inside
        // it. Both the output folder and the log therefore sit in Work beside "logs".
        Assert.True(Directory.Exists(chosen + Token(-1998044348)));
        string log = Wait(() => Directory.GetFiles(Work).FirstOrDefault(f => f.StartsWith(chosen + Token(-1998044302))), "the log file");
        // The log can still be growing after the closing message, so its contents are read only
        // once the end marker is present.
        Wait(() => File.ReadAllText(log).Contains(Token(-1998043682)) ? log : null, "the end of the log");
        Assert.Contains(Token(-1998044098), File.ReadAllText(log));
        // The log reports "Mail 0" after the token, even though the export itself finished
        // normally.
        Assert.Contains(Token(-1998043195) + "Mail 0", File.ReadAllText(log));
    }

    [Fact]
    public void TheInputChecksStopTheExportWithTheirMessage()
    {
        Form export = OpenExport();
        // The first Export, cancelled at the licence step, leaves the window open for the input
        // checks. Each check below is triggered by one bad setting at a time.
        Click(export, "buttonExport");
        License("buttonCancel");
        Do(export, () => Control<RadioButton>(export, "radioSelectedFolders").Checked = true);
        Click(export, "buttonExport");
        // Selected folders with no folder checked gives the first message.
        Assert.Equal(Token(-1998044967), Message());
        Do(export, () =>
        {
            Control<RadioButton>(export, "radioAllFolders").Checked = true;
            Control<CheckBox>(export, "checkSaveOutput").Checked = true;
        });
        Click(export, "buttonExport");
        // The log turned on without an output folder chosen gives the second message.
        Assert.Equal(Token(-1998036542), Message());
        Do(export, () => Control<CheckBox>(export, "checkSaveOutput").Checked = false);
        Name(export, string.Empty);
        Click(export, "buttonExport");
        // An empty name with the name box checked gives the third message.
        Assert.Equal(Token(-1998036961), Message());
        Click(export, "buttonCancel");
        // At the end, no licence dialog is open and no mailbox folder exists.
        Assert.False(IsOpen("LicenseDialog"));
        Assert.False(Directory.Exists(Mailbox(User)));
    }

    [Fact]
    public void ActivateOrCancelAtTheLicenceGateExportsNothing()
    {
        Form export = OpenExport();
        Click(export, "buttonExport");
        // Activate leads to an information dialog rather than to an export. Cancel, tried next,
        // also stops at the gate.
        License("buttonActivate");
        Click(Window("LicenseInfoDialog"), "buttonOk");
        Click(export, "buttonExport");
        License("buttonCancel");
        Click(export, "buttonCancel");
        Assert.False(IsOpen("ExportOptionsDialog"));
        Assert.False(Directory.Exists(Mailbox(User)));
    }

    /// <summary>Exports a PST of 40 folders and gives the progress dialog once items arrive.</summary>
    private Form LongExport(out Form export)
    {
        // 800 in the asserts below is 40 folders of 20 items each.
        export = OpenExport(BigPst(40));
        Export(export);
        Form progress = Window("ExportProgressDialog");
        // Waiting for the first item ensures pause or cancel hits a copy that is already running.
        return Wait(() => ItemCount(User) > 0 ? progress : null, "the first items");
    }

    [Fact]
    public void PauseStopsTheCopyingAndResumeFinishesIt()
    {
        Form export;
        Form progress = LongExport(out export);
        Click(progress, "pauseButton");
        // The pause button's text changes once pausing has taken effect, and the test waits for
        // that.
        Wait(() => Control<Button>(progress, "pauseButton").Text == Token(-1998043216) ? progress : null, "the pause");
        // The short sleep lets a copy already in flight land before counting. The longer one then
        // shows the count no longer moves.
        Thread.Sleep(300);
        int paused = ItemCount(User);
        Thread.Sleep(700);
        Assert.Equal(paused, ItemCount(User));
        Assert.Contains("Mail ", Control<Label>(progress, "statusLabel").Text);
        // The bar starts again at 0 for each folder of 20 mails, and steps after each copy.
        Assert.True(Control<ProgressBar>(progress, "progressBar").Value > 0 || paused % 20 <= 1);
        Click(progress, "pauseButton");
        Assert.Equal(Token(-1998044994), Finish(export));
        // Fewer than 800 items at the pause proves it stopped the copy before the end. The final
        // 800 shows resume completed every folder.
        Assert.True(paused < 800);
        Assert.Equal(800, ItemCount(User));
    }

    [Fact]
    public void CancelStopsARunningExport()
    {
        Form export;
        Form progress = LongExport(out export);
        Click(progress, "cancelButton");
        // Cancelling ends with the same closing message as the failed export with a missing
        // archive.
        Assert.Equal(Token(-1998036632), Finish(export));
        int stopped = ItemCount(User);
        // The count is checked again after a wait, so the copying itself has stopped, not just the
        // window.
        Thread.Sleep(700);
        Assert.Equal(stopped, ItemCount(User));
        Assert.True(stopped < 800);
    }
}
