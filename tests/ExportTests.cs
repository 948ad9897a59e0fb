using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public sealed class ExportTests : UiTest
{
    /// <summary>Opens the export window for the sample PST with no log.</summary>
    private Form OpenExport()
    {
        Start(SamplePst);
        Form export = Window("PstExportForm");
        Do(export, () => Control<CheckBox>(export, "checkSaveOutput").Checked = false);
        return export;
    }

    /// <summary>Export, trial, sign-in; returns the closing message.</summary>
    private string Export(Form export)
    {
        Click(export, "buttonExport");
        License("buttonTrial");
        SignIn();
        string message = Message();
        Click(export, "buttonCancel");
        return message;
    }

    [Fact]
    public void AllFoldersGoIntoTheSignedInMailbox()
    {
        Form export = OpenExport();
        Assert.Equal(Token(-1998044994), Export(export));
        Assert.Equal(4, Items(Mailbox(User, "Inbox")).Length);
        Assert.Equal(2, Items(Mailbox(User, "Inbox", "Projects")).Length);
        Assert.Equal(3, Items(Mailbox(User, "Sent Items")).Length);
        Assert.Equal(20, Items(Mailbox(User, "Newsletters")).Length);
        Assert.Contains(Items(Mailbox(User, "Inbox")), i => i.Contains("Subject: Welcome aboard") && i.Contains("Your desk is on floor 3."));
    }
}
