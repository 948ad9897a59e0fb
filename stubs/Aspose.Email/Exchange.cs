// Stand-in for the Aspose.Email library: the mail server client, working on a folder tree on disk (own code, written from the callers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Mail;
using Aspose.Email.Outlook;

namespace Aspose.Email.Exchange
{
    public interface IEWSClient
    {
        bool UseSlashAsFolderSeparator { get; set; }
        ExchangeMailboxInfo MailboxInfo { get; }
        ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress);
        ExchangeFolderInfo GetFolderInfo(string folderUri);
        bool FolderExists(string parentFolderUri, string folderName);
        bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folder);
        ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName);
        ExchangeFolderInfoCollection ListSubFolders(string folderUri);
        string AppendMessage(string folderUri, MailMessage message);
        string CreateContact(MapiContact contact);
        void MoveItem(string itemUri, string destinationFolderUri);
        string CreateTask(string folderUri, ExchangeTask task);
    }

    public static class EWSClient
    {
        // No server: mailboxes live under $PST_MIGRATION_MAILBOXES (default ./mailboxes), one directory each.
        public static IEWSClient GetEWSClient(string mailboxUri, string username, string password)
        {
            // mailboxUri and password are never read in this stub, unlike Aspose.Email, which
            // signs in to the EWS service at that URI with those credentials.
            if (string.IsNullOrEmpty(username)) throw new ArgumentException("A user name is required.", "username");
            string store = Environment.GetEnvironmentVariable("PST_MIGRATION_MAILBOXES");
            if (string.IsNullOrEmpty(store)) store = "mailboxes";
            return new DiskMailClient(DiskMailClient.Norm(store), username);
        }
    }

    public class ExchangeMailboxInfo
    {
        internal ExchangeMailboxInfo() { }

        public string RootUri { get; internal set; }
        public string InboxUri { get; internal set; }
        public string DraftsUri { get; internal set; }
        public string OutboxUri { get; internal set; }
        public string SentItemsUri { get; internal set; }
        public string JunkeMailsUri { get; internal set; }
        public string DeletedItemsUri { get; internal set; }
        public string NotesUri { get; internal set; }
        public string JournalUri { get; internal set; }
        public string CalendarUri { get; internal set; }
        public string ContactsUri { get; internal set; }
        public string TasksUri { get; internal set; }
    }

    public class ExchangeFolderInfo
    {
        public ExchangeFolderInfo() { }

        public string Uri { get; internal set; }
        public string DisplayName { get; internal set; }
    }

    public class ExchangeFolderInfoCollection : List<ExchangeFolderInfo>
    {
        internal ExchangeFolderInfoCollection() { }
    }

    public class ExchangeTask
    {
        public ExchangeTask()
        {
            Companies = new List<string>();
            Attendees = new List<string>();
            Attachments = new List<Attachment>();
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public MapiTaskStatus Status { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime CompletionDate { get; set; }
        public float PercentComplete { get; set; }
        public int ActualWork { get; set; }
        public string BillingInformation { get; set; }
        public List<string> Companies { get; set; }
        public string Mileage { get; set; }
        public DateTime ReminderDate { get; set; }
        public List<string> Attendees { get; set; }
        public List<Attachment> Attachments { get; set; }
    }

    // Folder URI = full directory path; item URI = full path of its "NNNN.eml" file.
    internal sealed class DiskMailClient : IEWSClient
    {
        private readonly string store;

        internal DiskMailClient(string store, string user)
        {
            this.store = store;
            MailboxInfo = GetMailboxInfo(user);
        }

        public bool UseSlashAsFolderSeparator { get; set; }
        public ExchangeMailboxInfo MailboxInfo { get; private set; }

        public ExchangeMailboxInfo GetMailboxInfo(string mailboxAddress)
        {
            if (string.IsNullOrEmpty(mailboxAddress)) throw new ArgumentException("A mailbox address is required.", "mailboxAddress");
            // Any address gets a mailbox here, created on disk on first use, unlike Aspose.Email,
            // which reads the mailbox from the server.
            string root = Path.Combine(store, Escape(mailboxAddress));
            Func<string, string> make = n => { string d = Path.Combine(root, n); Directory.CreateDirectory(d); return d; };
            Directory.CreateDirectory(root);
            return new ExchangeMailboxInfo
            {
                RootUri = root, InboxUri = make("Inbox"), DraftsUri = make("Drafts"), OutboxUri = make("Outbox"),
                SentItemsUri = make("Sent Items"), JunkeMailsUri = make("Junk Email"), DeletedItemsUri = make("Deleted Items"),
                NotesUri = make("Notes"), JournalUri = make("Journal"), CalendarUri = make("Calendar"),
                ContactsUri = make("Contacts"), TasksUri = make("Tasks")
            };
        }

        public ExchangeFolderInfo GetFolderInfo(string folderUri)
        {
            string dir = folderUri == "IPM_SUBTREE" ? MailboxInfo.RootUri : Resolve(folderUri);
            return dir == null ? null : Folder(dir);
        }

        public bool FolderExists(string parentFolderUri, string folderName)
        {
            ExchangeFolderInfo folder;
            return FolderExists(parentFolderUri, folderName, out folder);
        }

        public bool FolderExists(string parentFolderUri, string folderName, out ExchangeFolderInfo folder)
        {
            string dir = Require(parentFolderUri);
            foreach (string part in Parts(folderName))
            {
                dir = Path.Combine(dir, Escape(part));
                if (!Directory.Exists(dir)) { folder = null; return false; }
            }
            folder = Folder(dir);
            return true;
        }

        public ExchangeFolderInfo CreateFolder(string parentFolderUri, string folderName)
        {
            string dir = Require(parentFolderUri);
            foreach (string part in Parts(folderName)) dir = Path.Combine(dir, Escape(part));
            if (Directory.Exists(dir)) throw new InvalidOperationException("The folder '" + folderName + "' already exists.");
            Directory.CreateDirectory(dir);
            return Folder(dir);
        }

        public ExchangeFolderInfoCollection ListSubFolders(string folderUri)
        {
            var list = new ExchangeFolderInfoCollection();
            foreach (string d in Directory.GetDirectories(Require(folderUri)).OrderBy(d => d, StringComparer.Ordinal))
                list.Add(Folder(d));
            return list;
        }

        public string AppendMessage(string folderUri, MailMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            string path = FreeItemPath(Require(folderUri));
            message.WriteTo(path);
            return path;
        }

        public string CreateContact(MapiContact contact)
        {
            if (contact == null) throw new ArgumentNullException("contact");
            string path = FreeItemPath(MailboxInfo.ContactsUri);
            using (var fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write)) contact.Save(fs, ContactSaveFormat.Msg);
            return path;
        }

        public void MoveItem(string itemUri, string destinationFolderUri)
        {
            string dest = Require(destinationFolderUri);
            string src = string.IsNullOrEmpty(itemUri) ? null : Norm(itemUri);
            if (src == null || !src.StartsWith(store + Path.DirectorySeparatorChar, StringComparison.Ordinal) || !File.Exists(src))
                throw new FileNotFoundException("No such item: " + itemUri);
            if (Path.GetDirectoryName(src) == dest) return;
            File.Move(src, FreeItemPath(dest));
        }

        public string CreateTask(string folderUri, ExchangeTask task)
        {
            if (task == null) throw new ArgumentNullException("task");
            string path = FreeItemPath(Require(folderUri));
            var inv = ItemText.Inv;
            var h = new List<KeyValuePair<string, string>>();
            Action<string, string> add = (k, v) => h.Add(new KeyValuePair<string, string>(k, v ?? string.Empty));
            add("Class", "IPM.Task");
            add("Status", task.Status.ToString());
            add("Start", ItemText.FormatDate(task.StartDate));
            add("Due", ItemText.FormatDate(task.DueDate));
            add("Completed", ItemText.FormatDate(task.CompletionDate));
            add("Percent", task.PercentComplete.ToString("R", inv));
            add("ActualWork", task.ActualWork.ToString(inv));
            add("Billing", task.BillingInformation);
            add("Companies", string.Join(";", task.Companies ?? new List<string>()));
            add("Mileage", task.Mileage);
            add("Reminder", ItemText.FormatDate(task.ReminderDate));
            add("Attendees", string.Join(",", task.Attendees ?? new List<string>()));
            foreach (var a in task.Attachments ?? new List<Attachment>())
                add("Attachment", a.Name + ";" + Convert.ToBase64String(a.Content));
            ItemText.WriteFile(path, task.Subject, task.StartDate, h, task.Body);
            return path;
        }

        internal static string Norm(string path)
        {
            string full = Path.GetFullPath(path);
            string trimmed = full.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return trimmed.Length == 0 || trimmed.EndsWith(":") ? full : trimmed;
        }

        private ExchangeFolderInfo Folder(string dir)
        {
            return new ExchangeFolderInfo { Uri = dir, DisplayName = Uri.UnescapeDataString(Path.GetFileName(dir)) };
        }

        // Existing folder inside the store, as its normalised path; null otherwise.
        private string Resolve(string uri)
        {
            if (string.IsNullOrEmpty(uri)) return null;
            string full;
            try { full = Norm(uri); } catch (Exception) { return null; }
            return full.StartsWith(store + Path.DirectorySeparatorChar, StringComparison.Ordinal) && Directory.Exists(full) ? full : null;
        }

        private string Require(string uri)
        {
            if (string.IsNullOrEmpty(uri)) throw new ArgumentException("No folder URI given.", "folderUri");
            string dir = uri == "IPM_SUBTREE" ? MailboxInfo.RootUri : Resolve(uri);
            if (dir == null) throw new DirectoryNotFoundException("No such folder: " + uri);
            return dir;
        }

        private IEnumerable<string> Parts(string name)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Folder name is empty.", "folderName");
            if (!UseSlashAsFolderSeparator) return new[] { name };
            var parts = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) throw new ArgumentException("Folder name is empty.", "folderName");
            return parts;
        }

        private static string FreeItemPath(string dir)
        {
            for (int i = 1; ; i++)
            {
                string p = Path.Combine(dir, i.ToString("D4", ItemText.Inv) + ".eml");
                if (!File.Exists(p)) return p;
            }
        }

        // '%', '/', '\' and characters not allowed in file names become %XX; "." and ".." are escaped too.
        private static string Escape(string name)
        {
            var bad = Path.GetInvalidFileNameChars();
            var sb = new StringBuilder();
            foreach (char c in name)
            {
                if (c == '%' || c == '/' || c == '\\' || c == ':' || Array.IndexOf(bad, c) >= 0) sb.Append('%').Append(((int)c).ToString("X2"));
                else sb.Append(c);
            }
            string s = sb.ToString();
            return s == "." || s == ".." ? s.Replace(".", "%2E") : s;
        }
    }
}
