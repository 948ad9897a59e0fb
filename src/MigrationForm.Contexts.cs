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
            // In trial mode a folder with fewer than 20 items leaves the bar short of full.
            this.progressBar.Maximum = 20;
        }

        else {
            // A ContentCount of 0 gives a Maximum of 0, and AdvanceProgress then never moves the
            // bar.
            this.progressBar.Maximum = folder.ContentCount;
        }

        this.progressBar.Value = 0;
        this.statusLabel.Text = StringLookup.avd(-1998049365) + folder.DisplayName + StringLookup.avd(-1998044225);
    }

    private void AdvanceProgress() {
        // Keeps Value within Maximum. More items than the trial cap of 20, or more than
        // ContentCount reported, would otherwise make WinForms throw ArgumentOutOfRangeException.
        if ((this.progressBar.Value < this.progressBar.Maximum)) {
            this.progressBar.Value++;
        }
    }

    private void ShowMessage(FolderInfo folder, MapiMessage message) {
        this.statusLabel.Text = StringLookup.avd(-1998049463) + folder.DisplayName + StringLookup.avd(-1998044279) + message.Subject + StringLookup.avd(-1998044225);
    }

    private sealed partial class MailboxJob {
        internal void ShowMailbox() {
            // Only the value is reset; Maximum keeps whatever the last folder set until
            // StartFolder runs again.
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = "Migrating " + this.Item.GetPstFilePath() + " into mailbox " + this.Item.GetEmailAddress();
        }
    }

    private sealed partial class MailboxContactFolderContext {
        internal void StartFolder() {
            this.Owner.StartFolder(this.Folder);
        }

        internal void AdvanceProgress() {
            this.Owner.AdvanceProgress();
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class MailboxContactMessageContext {
        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.ShowMessage(this.FolderContext.Folder, this.Message);
        }
    }

    private sealed partial class CalendarFolderContext {
        internal void StartFolder() {
            this.Owner.StartFolder(this.Folder);
        }

        internal void AdvanceProgress() {
            this.Owner.AdvanceProgress();
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class CalendarMessageContext {
        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.ShowMessage(this.FolderContext.Folder, this.Message);
        }
    }

    private sealed partial class TaskFolderContext {
        internal void StartFolder() {
            this.Owner.StartFolder(this.Folder);
        }

        internal void AdvanceProgress() {
            this.Owner.AdvanceProgress();
        }

        internal void ResetProgress() {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class TaskMessageContext {
        internal void UpdateMessageLabel() {
            this.FolderContext.Owner.ShowMessage(this.FolderContext.Folder, this.Message);
        }
    }
}
