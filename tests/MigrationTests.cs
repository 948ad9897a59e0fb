/*
 * Drives the bulk migration window end to end through the UiTest helpers. Each test starts the
 * program, signs in, writes a users CSV into the work folder and loads it with Browse, then checks
 * rows and sets options before clicking Migrate and taking the trial at the licence dialog.
 * Results are read from the message box text and from the mailbox folders under the work store,
 * where each migrated item is one file. Each Message call waits for and dismisses the next box, so
 * a test must call it once per box the program shows, in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>The bulk migration window, started without a file, as a user drives it.</summary>
public sealed class MigrationTests : UiTest
{
    /// <summary>A mailbox address that the CSV row filter lists (see StringLookup).</summary>
    private static string Address(string name)
    {
        return name + Token(-1998036752) + "@example.com";
    }

    /// <summary>Signs in, loads a users CSV with Browse and turns the log off.</summary>
    private Form OpenImport(params string[] rows)
    {
        // The order matters: SignIn waits for the sign-in window that Start brings up, and the
        // import window only appears after sign-in.
        Start();
        SignIn();
        Form import = Window("MailImportForm");
        Load(import, rows);
        // Unchecking this turns the log off; TheLogIsWrittenInTheChosenFolder checks it again to
        // choose a log folder.
        Do(import, () => Control<CheckBox>(import, "ckbDefaultFolderPath").Checked = false);
        return import;
    }

    private void Load(Form import, params string[] rows)
    {
        string csv = Path.Combine(Work, "users.csv");
        File.WriteAllLines(csv, rows);
        Click(import, "BtnCSVLocation");
        ChooseFile(csv);
        // The non-null form only marks success for Wait; waiting for the path to reach the text
        // box keeps callers from reading the list before the chosen CSV is in place.
        Wait(() => Control<TextBox>(import, "txtCSVFileLocation").Text == csv ? import : null, "the CSV");
    }

    private static void SelectAll(Form import)
    {
        // Setting the box inside Do runs its change handler on the UI thread, where it checks
        // every row of the list.
        Do(import, () => Control<CheckBox>(import, "ckbSelectAll").Checked = true);
    }

    private static void Check(Form import, string box, bool value = true)
    {
        Do(import, () => Control<CheckBox>(import, box).Checked = value);
    }

    /// <summary>Start, then the trial.</summary>
    private static void Migrate(Form import)
    {
        Click(import, "btnMigrate");
        // Click does not wait for the migrate handler, so License waits here for the licence
        // dialog that the handler opens.
        License("buttonTrial");
    }

    private static string BackupFolder(string pst)
    {
        // For sample.pst this gives "sample_" plus today's UTC long date plus "_Backup", the
        // folder name the runs are expected to create.
        return Path.GetFileNameWithoutExtension(pst) + "_" + DateTime.UtcNow.ToLongDateString() + "_Backup";
    }

    [Fact]
    public void TheCsvIsListedAndItsRowsCanBeChecked()
    {
        string erin = Address("erin"), finn = Address("finn");
        // Three CSV rows go in, but the middle address lacks the token, so only erin's and finn's
        // rows are expected in the list.
        Form import = OpenImport(erin + ",erin.pst", "plain@example.com,plain.pst", finn + ",finn.pst");
        ListView list = Control<ListView>(import, "lstFolderList");
        string[] rows = null;
        bool selectedChecked = false, otherChecked = true;
        Do(import, () =>
        {
            // Each row is rebuilt as "address,path" from the text and the first sub-item, so it
            // can be compared with the CSV lines.
            rows = list.Items.Cast<ListViewItem>().Select(i => i.Text + "," + i.SubItems[1].Text).ToArray();
            // Selecting the second row should check it and leave the first one unchecked.
            list.Items[1].Selected = true;
            selectedChecked = list.Items[1].Checked;
            otherChecked = list.Items[0].Checked;
        });
        Assert.Equal(new[] { erin + ",erin.pst", finn + ",finn.pst" }, rows);
        Assert.True(selectedChecked && !otherChecked);
        SelectAll(import);
        Assert.True(list.Items.Cast<ListViewItem>().All(i => i.Checked));
        // The protected OnLinkClicked is raised by reflection with the first link, through
        // BeginInvoke because it opens the modal HelpDialog, which is then closed with its OK
        // button.
        LinkLabel link = Control<LinkLabel>(import, "lblSampleCSVFileFormatting");
        import.BeginInvoke(new MethodInvoker(() => typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) })));
        Click(Window("HelpDialog"), "buttonOk");
        Click(import, "btnExit");
    }

    [Fact]
    public void EachCheckedUserGetsThePstInItsStandardFolders()
    {
        string erin = Address("erin"), finn = Address("finn");
        // Finn's PST holds one mail folder named "Sent" with 20 mails, which should land in Sent
        // Items rather than in a new Sent folder.
        Form import = OpenImport(erin + "," + SamplePst, finn + "," + Pst("Sent"));
        SelectAll(import);
        Migrate(import);
        // The leading digit matches the number of checked rows that were migrated, two here and
        // one in the single-row tests.
        Assert.Equal("2" + Token(-1998036570), Message());
        Click(import, "btnExit");
        Assert.Equal(20, Items(Mailbox(finn, "Sent Items")).Length);
        Assert.False(Directory.Exists(Mailbox(finn, "Sent")));
        Assert.Equal(4, Items(Mailbox(erin, "Inbox")).Length);
        Assert.Equal(2, Items(Mailbox(erin, "Inbox", "Projects")).Length);
        Assert.Equal(3, Items(Mailbox(erin, "Sent Items")).Length);
        Assert.Equal(20, Items(Mailbox(erin, "Newsletters")).Length);
        Assert.Equal(2, Items(Mailbox(erin, "Contacts")).Length);
        // The signed-in user's own mailbox must receive none of erin's contacts.
        Assert.Empty(Items(Mailbox(User, "Contacts")));
        Assert.Equal(2, Items(Mailbox(erin, "Calendar")).Length);
        // Single also asserts that exactly one task item was written; its file text must carry
        // each field listed below.
        string task = Items(Mailbox(erin, "Tasks")).Single();
        foreach (string field in new[] { "Subject: Plan migration", "Status: InProgress", "Due: 2025-06-30T17:00:00", "Percent: 50", "ActualWork: 120", "Billing: B-1", "Companies: Acme;Globex", "Mileage: 12 km", "Attendees: bob@example.com", "Attachment: notes.txt;", "Check folder sizes first." })
        {
            Assert.Contains(field, task);
        }
    }

    [Fact]
    public void OnlyTheCheckedRowsAreMigrated()
    {
        string erin = Address("erin"), finn = Address("finn");
        Form import = OpenImport(erin + "," + SamplePst, finn + "," + SamplePst);
        // Only finn's row is selected and so checked; erin's mailbox folder must never be created.
        Do(import, () => Control<ListView>(import, "lstFolderList").Items[1].Selected = true);
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        Click(import, "btnExit");
        Assert.Equal(4, Items(Mailbox(finn, "Inbox")).Length);
        Assert.False(Directory.Exists(Mailbox(erin)));
    }

    [Fact]
    public void ANamedFolderHoldsTheBackupFolderOfThePst()
    {
        string erin = Address("erin");
        Form import = OpenImport(erin + "," + SamplePst);
        SelectAll(import);
        // With this option and the "Archive" prefix, the items go under Archive and the PST's
        // backup folder, and the standard Calendar stays empty.
        Check(import, "selectchangeditem");
        Do(import, () => Control<TextBox>(import, "txtPrefix").Text = "Archive");
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        string backup = BackupFolder(SamplePst);
        Assert.Equal(4, Items(Mailbox(erin, "Archive", backup, "Inbox")).Length);
        Assert.Equal(2, Items(Mailbox(erin, "Archive", backup, "Inbox", "Projects")).Length);
        Assert.Equal(20, Items(Mailbox(erin, "Archive", backup, "Newsletters")).Length);
        Assert.Contains(Items(Mailbox(erin, "Archive", backup, "Calendar")), i => i.Contains("Class: IPM.Appointment"));
        Assert.Empty(Items(Mailbox(erin, "Calendar")));
        // The target is switched to PST and back to mailbox with option boxes toggled on the way;
        // the second run should then put the two calendar items into the standard Calendar and
        // leave the standard Inbox empty.
        Do(import, () => Control<RadioButton>(import, "chkPSTFile").Checked = true);
        Check(import, "deletesourceitem");
        Check(import, "deletesourceitem", false);
        Check(import, "fromscrath");
        Do(import, () => Control<RadioButton>(import, "rdoMailbox").Checked = true);
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        Click(import, "btnExit");
        Assert.Equal(2, Items(Mailbox(erin, "Calendar")).Length);
        Assert.Empty(Items(Mailbox(User, "Calendar")));
        Assert.Empty(Items(Mailbox(erin, "Inbox")));
    }

    [Fact]
    public void CalendarOnlyContactsOnlyOrBothWithTheDateRangeOnCalendarItems()
    {
        string erin = Address("erin");
        Form import = OpenImport(erin + "," + SamplePst);
        SelectAll(import);
        Check(import, "deletesourceitem");
        // With source deletion, this option and a 2025 date range, only one calendar item is
        // expected and no contacts.
        Check(import, "chkNonArchiveMailbox");
        Do(import, () =>
        {
            Control<DateTimePicker>(import, "dtFromDate").Value = new DateTime(2025, 1, 1);
            Control<DateTimePicker>(import, "dtToDate").Value = new DateTime(2025, 12, 31);
        });
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        Assert.Single(Items(Mailbox(erin, "Calendar")));
        Assert.Empty(Items(Mailbox(erin, "Contacts")));
        Check(import, "chkNonArchiveMailbox", false);
        Check(import, "deletesourceitem", false);
        // Later runs go into the same mailbox, so counts add up: after four runs Calendar holds 3
        // items and Contacts 4, with two of each under Archive.
        Check(import, "lockfolder");
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        Assert.Single(Items(Mailbox(erin, "Calendar")));
        Assert.Equal(2, Items(Mailbox(erin, "Contacts")).Length);
        Check(import, "deletesourceitem");
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        Do(import, () => Control<RadioButton>(import, "chkPSTFile").Checked = true);
        Check(import, "selectchangeditem");
        Do(import, () => Control<TextBox>(import, "txtPrefix").Text = "Archive");
        Migrate(import);
        Assert.Equal("1" + Token(-1998036570), Message());
        Click(import, "btnExit");
        Assert.Equal(2, Items(Mailbox(erin, "Archive", "Calendar")).Length);
        Assert.Equal(2, Items(Mailbox(erin, "Archive", "Contacts")).Length);
        Assert.Equal(3, Items(Mailbox(erin, "Calendar")).Length);
        Assert.Equal(4, Items(Mailbox(erin, "Contacts")).Length);
        Assert.Empty(Items(Mailbox(erin, "Inbox")));
    }

    [Fact]
    public void ThePstTargetOnlyMakesTheBackupFolderAndCloseEndsTheRun()
    {
        string erin = Address("erin");
        Form import = OpenImport(erin + "," + SamplePst);
        SelectAll(import);
        Do(import, () => Control<RadioButton>(import, "chkPSTFile").Checked = true);
        Migrate(import);
        Form migration = Window("MigrationForm");
        // The backup folder appears in the signed-in user's mailbox; the private migration thread
        // is then read by reflection and polled until it is no longer alive.
        Wait(() => Directory.Exists(Mailbox(User, BackupFolder(SamplePst))) ? migration : null, "the backup folder");
        Wait(() => Control<Thread>(migration, "migrationThread").IsAlive ? null : migration, "the end of the run");
        // Clicking pause after the run has ended must leave the button reading "Pause".
        Click(migration, "pauseButton");
        string pause = null;
        Do(migration, () => pause = Control<Button>(migration, "pauseButton").Text);
        Assert.Equal("Pause", pause);
        Click(migration, "closeButton");
        Assert.Equal(Token(-1998036632), Message());
        Click(import, "btnExit");
        // The PST target should write no item files into either mailbox.
        Assert.Equal(0, ItemCount(User) + ItemCount(erin));
    }

    [Fact]
    public void TheInputChecksStopTheMigrationWithTheirMessage()
    {
        // Signing in with empty fields shows the first message before the real sign-in.
        Start();
        Click(Window("ExportOptionsDialog"), "buttonSignIn");
        Assert.Equal("Please enter the Office 365 user and password.", Message());
        SignIn();
        Form import = Window("MailImportForm");
        // Each Migrate click below runs with one input changed and expects a different message,
        // starting with no CSV loaded.
        Click(import, "btnMigrate");
        Assert.Equal(Token(-1998036899), Message());
        Load(import, Address("erin") + "," + SamplePst);
        Check(import, "chkMboxFIle");
        Click(import, "btnMigrate");
        Assert.Equal(Token(-1998037253), Message());
        Check(import, "chkMboxFIle", false);
        Check(import, "selectchangeditem");
        Click(import, "btnMigrate");
        Assert.Equal(Token(-1998037339), Message());
        Check(import, "selectchangeditem", false);
        Click(import, "btnMigrate");
        Assert.Equal(Token(-1998036542), Message());
        Check(import, "ckbDefaultFolderPath", false);
        Click(import, "btnMigrate");
        Assert.Equal(Token(-1998036591), Message());
        Click(import, "btnExit");
        // None of the checks may reach the licence dialog, and the store root, given by an empty
        // address, must hold only the signed-in user's folder.
        Assert.False(IsOpen("LicenseDialog"));
        Assert.Equal(new[] { User }, Directory.GetDirectories(Mailbox("")).Select(Path.GetFileName));
    }

    [Fact]
    public void ARowWithABlankPathShowsAMessageAndTheNextRowIsMigrated()
    {
        string erin = Address("erin"), finn = Address("finn");
        // Erin's row has an empty path after the comma.
        Form import = OpenImport(erin + ",", finn + "," + SamplePst);
        SelectAll(import);
        Migrate(import);
        // The first box reports the blank path; its text is not checked.
        Message();
        Assert.Equal("1" + Token(-1998036570), Message());
        Click(import, "btnExit");
        Assert.Equal(4, Items(Mailbox(finn, "Inbox")).Length);
        Assert.False(Directory.Exists(Mailbox(erin)));
    }

    [Fact]
    public void ActivateOrCancelAtTheLicenceGateMigratesNothing()
    {
        string erin = Address("erin");
        Form import = OpenImport(erin + "," + SamplePst);
        SelectAll(import);
        Click(import, "btnMigrate");
        // Activate leads to the LicenseInfoDialog; the MigrationForm still opens and closing it
        // shows the same message as after a cancel.
        License("buttonActivate");
        Click(Window("LicenseInfoDialog"), "buttonOk");
        Click(Window("MigrationForm"), "closeButton");
        Assert.Equal(Token(-1998036632), Message());
        Click(import, "btnMigrate");
        License("buttonCancel");
        Click(Window("MigrationForm"), "closeButton");
        Assert.Equal(Token(-1998036632), Message());
        Click(import, "btnExit");
        Assert.False(Directory.Exists(Mailbox(erin)));
    }

    [Fact]
    public void TheLogIsWrittenInTheChosenFolder()
    {
        string erin = Address("erin"), chosen = Path.Combine(Work, "logs");
        Directory.CreateDirectory(chosen);
        Form import = OpenImport(erin + "," + SamplePst);
        // Checking the box again turns the log on; the folder is picked through the browse picture
        // and the dialog field that holds the path.
        Check(import, "ckbDefaultFolderPath");
        ChooseFolder(import, "loadLocation", "btnFileBrowsing", chosen);
        Wait(() => Control<TextBox>(import, "txtMailBackupLocation").Text == chosen ? import : null, "the chosen folder");
        SelectAll(import);
        Migrate(import);
        // The result box is dismissed without checking its text.
        Message();
        Click(import, "btnExit");
        // The log goes into a "log" subfolder of the chosen folder, and Single asserts that there
        // is exactly one file there.
        string log = Directory.GetFiles(Path.Combine(chosen, "log")).Single();
        Assert.StartsWith("log_", Path.GetFileName(log));
        Assert.Contains(": Started!", File.ReadAllText(log));
        Assert.Contains(": Finished!", File.ReadAllText(log));
    }

    /// <summary>Migrates a PST of 40 folders and pauses once items arrive.</summary>
    private Form PausedMigration(string address, out Form import)
    {
        import = OpenImport(address + "," + BigPst(40));
        // BigPst(40) gives 40 folders of 20 mails, so a full run writes 800 items, the total the
        // pause tests expect.
        SelectAll(import);
        Migrate(import);
        Form migration = Window("MigrationForm");
        Wait(() => ItemCount(address) > 0 ? migration : null, "the first items");
        Click(migration, "pauseButton");
        // Pause is only confirmed once the button reads "Resume", so the helper returns a run that
        // is really paused.
        return Wait(() => Control<Button>(migration, "pauseButton").Text == "Resume" ? migration : null, "the pause");
    }

    [Fact]
    public void PauseStopsTheMigrationAndResumeFinishesIt()
    {
        string erin = Address("erin");
        Form import;
        Form migration = PausedMigration(erin, out import);
        // The first sleep lets writes already under way finish before counting; the count must
        // then stay the same over the next 700 ms.
        Thread.Sleep(300);
        int paused = ItemCount(erin);
        Thread.Sleep(700);
        Assert.Equal(paused, ItemCount(erin));
        // The same button now resumes, and the run ends with its result message.
        Click(migration, "pauseButton");
        Assert.Equal("1" + Token(-1998036570), Message());
        Click(import, "btnExit");
        Assert.True(paused < 800);
        Assert.Equal(800, ItemCount(erin));
    }

    [Fact]
    public void CloseStopsAPausedMigration()
    {
        string erin = Address("erin");
        Form import;
        Form migration = PausedMigration(erin, out import);
        Click(migration, "closeButton");
        // The aborted run also reports, from its catch, that it can't connect to the mailbox.
        string[] messages = { Message(), Message() };
        // The two boxes may come in either order, so each is checked by containment.
        Assert.Contains(Token(-1998036632), messages);
        Assert.Contains(messages, m => m.StartsWith("Can't connect to your mailbox"));
        // The count taken after close must not grow, and it must fall short of the full 800.
        int stopped = ItemCount(erin);
        Thread.Sleep(700);
        Click(import, "btnExit");
        Assert.Equal(stopped, ItemCount(erin));
        Assert.True(stopped < 800);
    }
}
