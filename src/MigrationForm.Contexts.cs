using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;

/// <summary>
/// UI callbacks of the mailbox job and of the contacts, calendar and tasks walks. Like the other
/// contexts they touch controls, so they are called through Invoke.
/// </summary>
public sealed partial class MigrationForm {
    private void StartFolder(FolderInfo folder) {
        // 20 matches the per-folder trial cap in the migrate loops.
        if ((this.isTrial)) {
            this.progressBar.Maximum = 20;
        }

        else {
            this.progressBar.Maximum = folder.ContentCount;
        }

        this.progressBar.Value = 0;
        this.statusLabel.Text = StringLookup.avd(-1998049365) + folder.DisplayName + StringLookup.avd(-1998044225);
    }

    private void AdvanceProgress() {
        if ((this.progressBar.Value < this.progressBar.Maximum)) {
            this.progressBar.Value++;
        }
    }

    private void ShowMessage(FolderInfo folder, MapiMessage message) {
        this.statusLabel.Text = StringLookup.avd(-1998049463) + folder.DisplayName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
    }

    private sealed partial class MailboxJob {
        internal void axk() {
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = "Migrating " + this.Item.anf() + " into mailbox " + this.Item.ang();
        }
    }

    private sealed partial class MailFolderContext {
        internal void axo() {
            this.Owner.StartFolder(this.Folder);
        }

        internal void axp() {
            this.Owner.AdvanceProgress();
        }

        internal void axq() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class MailMessageContext {
        internal void axt() {
            this.FolderContext.Owner.ShowMessage(this.FolderContext.Folder, this.Message);
        }
    }

    private sealed partial class CalendarFolderContext {
        internal void aya() {
            this.Owner.StartFolder(this.Folder);
        }

        internal void ayb() {
            this.Owner.AdvanceProgress();
        }

        internal void ayc() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class CalendarMessageContext {
        internal void axw() {
            this.FolderContext.Owner.ShowMessage(this.FolderContext.Folder, this.Message);
        }
    }

    private sealed partial class TaskFolderContext {
        internal void ayg() {
            this.Owner.StartFolder(this.Folder);
        }

        internal void ayh() {
            this.Owner.AdvanceProgress();
        }

        internal void ayi() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class TaskMessageContext {
        internal void ayl() {
            this.FolderContext.Owner.ShowMessage(this.FolderContext.Folder, this.Message);
        }
    }
}
