// Stand-in for the Aspose.Email library: the personal store, kept as a plain XML file (own code, written from the callers).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Aspose.Email.Outlook;

namespace Aspose.Email.Outlook.Pst
{
    public enum FileFormatVersion { Unicode }

    public enum StandardIpmFolder { Inbox, SentItems, Outbox, Drafts, DeletedItems, Notes, JournalEntries, Appointments, Contacts, Tasks }

    public class PersonalStorage : IDisposable
    {
        private readonly string path;
        private int lastId;
        internal bool Changed;

        private PersonalStorage(string path) { this.path = path; }

        public FolderInfo RootFolder { get; private set; }

        /// <summary>
        /// This stub reads an XML file of nested folder elements; Aspose.Email reads the binary
        /// Outlook PST format.
        /// </summary>
        public static PersonalStorage FromFile(string path)
        {
            string full = Path.GetFullPath(path);
            using (var fs = File.OpenRead(full)) return Load(fs, full);
        }

        public static PersonalStorage FromStream(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            return Load(copy, null);
        }

        /// <summary>
        /// The version argument is ignored, and nothing reaches disk until Dispose; Aspose.Email
        /// creates a binary PST file of the given version.
        /// </summary>
        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var s = new PersonalStorage(Path.GetFullPath(path)) { Changed = true };
            s.RootFolder = new FolderInfo(s, "Personal Folders", "");
            return s;
        }

        private static PersonalStorage Load(Stream stream, string path)
        {
            var doc = XDocument.Load(stream);
            var rootEl = doc.Root == null ? null : doc.Root.Element("folder");
            if (rootEl == null) throw new InvalidDataException("Not a store file: no root <folder> element.");
            var s = new PersonalStorage(path);
            s.RootFolder = s.ReadFolder(rootEl);
            return s;
        }

        internal string NextId() { return (++lastId).ToString("X8"); }

        private FolderInfo ReadFolder(XElement el)
        {
            var f = new FolderInfo(this, (string)el.Attribute("name"), (string)el.Attribute("class"));
            foreach (var m in el.Elements("message"))
            {
                var props = m.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
                var msg = new MapiMessage(props, (string)m.Element("body") ?? string.Empty);
                foreach (var a in m.Elements("attachment"))
                    msg.AttachmentList.Add(new MapiAttachment((string)a.Attribute("name"), Convert.FromBase64String(a.Value.Trim())));
                foreach (var r in m.Elements("recipient"))
                    msg.RecipientList.Add(new MapiRecipient((string)r.Attribute("email"), (string)r.Attribute("name")));
                f.Messages.Add(msg);
            }
            foreach (var c in el.Elements("folder")) f.Children.Add(ReadFolder(c));
            return f;
        }

        private static XElement WriteFolder(FolderInfo f)
        {
            var el = new XElement("folder", new XAttribute("name", f.DisplayName ?? ""), new XAttribute("class", f.ContainerClass ?? ""));
            foreach (var m in f.Messages)
            {
                var me = new XElement("message", m.Props.Where(p => p.Value != null).Select(p => new XAttribute(p.Key, p.Value)));
                me.Add(new XElement("body", m.Body ?? ""));
                foreach (var a in m.AttachmentList)
                    me.Add(new XElement("attachment", new XAttribute("name", a.FileName ?? ""), Convert.ToBase64String(a.Data)));
                foreach (var r in m.RecipientList)
                    me.Add(new XElement("recipient", new XAttribute("email", r.EmailAddress ?? ""), new XAttribute("name", r.DisplayName ?? "")));
                el.Add(me);
            }
            foreach (var c in f.Children) el.Add(WriteFolder(c));
            return el;
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder kind)
        {
            string cls = ClassOf(kind), name = MailNameOf(kind);
            return Walk(RootFolder).Skip(1).FirstOrDefault(f => name != null ? f.DisplayName == name : f.ContainerClass == cls);
        }

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder kind)
        {
            return RootFolder.AddChild(name, ClassOf(kind));
        }

        private static IEnumerable<FolderInfo> Walk(FolderInfo f)
        {
            yield return f;
            foreach (var c in f.Children)
                foreach (var d in Walk(c)) yield return d;
        }

        private static string ClassOf(StandardIpmFolder kind)
        {
            switch (kind)
            {
                case StandardIpmFolder.Appointments: return "IPF.Appointment";
                case StandardIpmFolder.Contacts: return "IPF.Contact";
                case StandardIpmFolder.Tasks: return "IPF.Task";
                case StandardIpmFolder.Notes: return "IPF.StickyNote";
                case StandardIpmFolder.JournalEntries: return "IPF.Journal";
                default: return "IPF.Note";
            }
        }

        private static string MailNameOf(StandardIpmFolder kind)
        {
            switch (kind)
            {
                case StandardIpmFolder.Inbox: return "Inbox";
                case StandardIpmFolder.SentItems: return "Sent Items";
                case StandardIpmFolder.Outbox: return "Outbox";
                case StandardIpmFolder.Drafts: return "Drafts";
                case StandardIpmFolder.DeletedItems: return "Deleted Items";
                default: return null;
            }
        }

        /// <summary>
        /// In this stub, changes reach the file only here, and only for a store opened from or
        /// created at a path. A store from FromStream is never written back.
        /// </summary>
        public void Dispose()
        {
            if (path == null || !Changed || RootFolder == null) return;
            new XDocument(new XElement("pst", WriteFolder(RootFolder))).Save(path);
            Changed = false;
        }
    }

    public class FolderInfoCollection : List<FolderInfo>
    {
        internal FolderInfoCollection(IEnumerable<FolderInfo> items) : base(items) { }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage store;
        internal readonly List<FolderInfo> Children = new List<FolderInfo>();
        internal readonly List<MapiMessage> Messages = new List<MapiMessage>();

        public FolderInfo() { }

        internal FolderInfo(PersonalStorage store, string name, string containerClass)
        {
            this.store = store;
            DisplayName = name;
            ContainerClass = containerClass;
            EntryIdString = store.NextId();
        }

        public string DisplayName { get; private set; }
        public string EntryIdString { get; private set; }
        public string ContainerClass { get; private set; }
        public int ContentCount { get { return Messages.Count; } }
        public bool HasSubFolders { get { return Children.Count > 0; } }

        public FolderInfoCollection GetSubFolders() { return new FolderInfoCollection(Children); }

        public IEnumerable<FolderInfo> EnumerateFolders() { return Children.ToList(); }

        public IEnumerable<MapiMessage> EnumerateMapiMessages() { return Messages.ToList(); }

        public FolderInfo GetSubFolder(string name) { return Children.FirstOrDefault(c => c.DisplayName == name); }

        public FolderInfo AddSubFolder(string name) { return AddChild(name, "IPF.Note"); }

        public void AddMessage(MapiMessage message)
        {
            if (message == null) throw new ArgumentNullException("message");
            Messages.Add(message.Clone());
            if (store != null) store.Changed = true;
        }

        internal FolderInfo AddChild(string name, string containerClass)
        {
            if (string.IsNullOrEmpty(name)) throw new ArgumentException("Folder name is empty.", "name");
            if (store == null) throw new InvalidOperationException("This folder does not belong to a store.");
            if (GetSubFolder(name) != null) throw new InvalidOperationException("A folder named '" + name + "' already exists.");
            var f = new FolderInfo(store, name, containerClass);
            Children.Add(f);
            store.Changed = true;
            return f;
        }
    }
}
