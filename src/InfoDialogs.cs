using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A message with one button that closes it; the dialogs below differ only in their text.
/// </summary>
public class InfoDialog : Form
{
    private Label labelMessage;
    private Button buttonOk;

    protected InfoDialog(string title, string message)
    {
        this.labelMessage = new Label();
        this.buttonOk = new Button();
        this.SuspendLayout();
        this.labelMessage.Location = new Point(12, 12);
        this.labelMessage.Name = "labelMessage";
        this.labelMessage.Size = new Size(416, 96);
        this.labelMessage.Text = message;
        this.buttonOk.DialogResult = DialogResult.OK;
        this.buttonOk.Location = new Point(338, 114);
        this.buttonOk.Name = "buttonOk";
        this.buttonOk.Size = new Size(90, 28);
        this.buttonOk.Text = "OK";
        this.AcceptButton = this.buttonOk;
        this.ClientSize = new Size(440, 154);
        this.Controls.Add(this.labelMessage);
        this.Controls.Add(this.buttonOk);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = GetType().Name;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = title;
        this.ResumeLayout(false);
    }
}

/// <summary>
/// Shown from the bulk migration window's "Sample CSV Format" link.
/// </summary>
public sealed class HelpDialog : InfoDialog
{
    public HelpDialog()
        : base("Sample CSV Format", "One user a line: the mailbox address, a comma, then the path of the PST file to move into it." + Environment.NewLine + Environment.NewLine + "user1@example.com,C:\\PST\\user1.pst" + Environment.NewLine + "user2@example.com,C:\\PST\\user2.pst")
    {
    }
}

/// <summary>
/// Tells how the program is activated when the user chooses to activate instead of the trial.
/// </summary>
public sealed class LicenseInfoDialog : InfoDialog
{
    public LicenseInfoDialog()
        : base("Activation", "To activate, buy a licence and place the licence file you receive in the program's folder, then start the program again. Until then every run is a trial.")
    {
    }
}

/// <summary>
/// Shown by the export when the archive mailbox of the signed-in user is not found.
/// </summary>
public sealed class ErrorForm : InfoDialog
{
    public ErrorForm()
        : base("Error", "The archive mailbox was not found. Please make sure the archive is enabled for this mailbox and try again.")
    {
    }
}
