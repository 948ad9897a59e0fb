// Stand-in for the Aspose.Email library: stored messages and the item types built from them (own code, written from the callers).
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Email.Mail;

namespace Aspose.Email.Outlook
{
    public class MailConversionOptions
    {
        public bool ConvertAsTnef { get; set; }
    }

    public enum AppointmentSaveFormat { Msg, Ics }
    public enum ContactSaveFormat { Msg, Mht, VCard }
    public enum NoteSaveFormat { Msg }
    public enum TaskSaveFormat { Msg }
    public enum MapiTaskStatus { NotStarted, InProgress, Complete, Waiting, Deferred }

    public interface IMapiMessageItem { }

    public class MapiMessage : IMapiMessageItem
    {
        // Scalar fields (class, subject, date, ...) by name; unknown ones round-trip.
        internal readonly Dictionary<string, string> Props;
        internal readonly List<MapiAttachment> AttachmentList = new List<MapiAttachment>();
        internal readonly List<MapiRecipient> RecipientList = new List<MapiRecipient>();

        internal MapiMessage(IDictionary<string, string> props, string body)
        {
            Props = ItemText.NewProps(props);
            Body = body;
        }

        public string MessageClass { get { return ItemText.Get(Props, "class"); } }
        public string Subject { get { return ItemText.Get(Props, "subject"); } }
        public string Body { get; private set; }
        public DateTime DeliveryTime { get { return ItemText.ParseDate(ItemText.Get(Props, "date")); } }

        internal MapiMessage Clone()
        {
            var m = new MapiMessage(Props, Body);
            foreach (var a in AttachmentList) m.AttachmentList.Add(new MapiAttachment(a.FileName, a.Data));
            foreach (var r in RecipientList) m.RecipientList.Add(new MapiRecipient(r.EmailAddress, r.DisplayName));
            return m;
        }

        /// <summary>
        /// The options argument is ignored in this stub; in Aspose.Email, ConvertAsTnef changes how
        /// the message is converted.
        /// </summary>
        public MailMessage ToMailMessage(MailConversionOptions options)
        {
            var m = new MailMessage { Subject = Subject, Body = Body, Date = DeliveryTime };
            m.Headers.AddRange(ItemText.Headers(Props));
            return m;
        }

        public IMapiMessageItem ToMapiMessageItem()
        {
            switch ((MessageClass ?? string.Empty).ToUpperInvariant())
            {
                case "IPM.CONTACT": return new MapiContact(this);
                case "IPM.APPOINTMENT": return new MapiCalendar(this);
                case "IPM.TASK": return new MapiTask(this);
                case "IPM.ACTIVITY": return new MapiJournal(this);
                case "IPM.STICKYNOTE": return new MapiNote(this);
                default: return this;
            }
        }
    }

    public class MapiContactNamePropertySet
    {
        public string DisplayName { get; set; }
    }

    public class MapiContact : IMapiMessageItem
    {
        private readonly Dictionary<string, string> props;
        private readonly string body;

        public MapiContact() { props = ItemText.NewProps(null); NameInfo = new MapiContactNamePropertySet(); }

        internal MapiContact(MapiMessage m)
        {
            props = ItemText.NewProps(m.Props);
            body = m.Body;
            Subject = m.Subject;
            NameInfo = new MapiContactNamePropertySet { DisplayName = ItemText.Get(props, "name") };
        }

        public MapiContactNamePropertySet NameInfo { get; set; }
        public string Subject { get; set; }

        /// <summary>
        /// The format argument is ignored here, and every format writes the same text form;
        /// Aspose.Email writes MSG, MHT or vCard as asked.
        /// </summary>
        public void Save(Stream stream, ContactSaveFormat format)
        {
            var p = ItemText.NewProps(props);
            ItemText.Set(p, "name", NameInfo == null ? null : NameInfo.DisplayName);
            ItemText.WriteItem(stream, p, Subject, body);
        }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        private readonly Dictionary<string, string> props;

        public MapiCalendar() { props = ItemText.NewProps(null); }

        internal MapiCalendar(MapiMessage m)
        {
            props = ItemText.NewProps(m.Props);
            Subject = m.Subject;
            Body = m.Body;
            StartDate = ItemText.ParseDate(ItemText.Get(props, "start"));
            EndDate = ItemText.ParseDate(ItemText.Get(props, "end"));
            Location = ItemText.Get(props, "location");
        }

        public string Subject { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Location { get; set; }
        public string Body { get; set; }

        /// <summary>
        /// The format argument is ignored, so Ics gives the same text form as Msg; Aspose.Email
        /// writes an iCalendar file for Ics.
        /// </summary>
        public void Save(Stream stream, AppointmentSaveFormat format)
        {
            var p = ItemText.NewProps(props);
            p["start"] = ItemText.FormatDate(StartDate);
            p["end"] = ItemText.FormatDate(EndDate);
            ItemText.Set(p, "location", Location);
            ItemText.WriteItem(stream, p, Subject, Body);
        }
    }

    public class MapiTask : IMapiMessageItem
    {
        private readonly Dictionary<string, string> props;

        public MapiTask()
        {
            props = ItemText.NewProps(null);
            Attachments = new List<MapiAttachment>();
            Recipients = new List<MapiRecipient>();
        }

        internal MapiTask(MapiMessage m) : this()
        {
            props = ItemText.NewProps(m.Props);
            Func<string, string> get = k => ItemText.Get(props, k);
            Subject = m.Subject;
            Body = m.Body;
            MapiTaskStatus status;
            if (Enum.TryParse(get("status"), true, out status)) Status = status;
            StartDate = ItemText.ParseDate(get("start"));
            DueDate = ItemText.ParseDate(get("due"));
            DateCompleted = ItemText.ParseDate(get("completed"));
            double percent;
            if (double.TryParse(get("percent"), System.Globalization.NumberStyles.Float, ItemText.Inv, out percent)) PercentComplete = percent;
            int effort;
            if (int.TryParse(get("effort"), System.Globalization.NumberStyles.Integer, ItemText.Inv, out effort)) ActualEffort = effort;
            Billing = get("billing");
            Companies = get("companies") == null ? null : get("companies").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            Mileage = get("mileage");
            ReminderTime = ItemText.ParseDate(get("reminder"));
            foreach (var a in m.AttachmentList) Attachments.Add(new MapiAttachment(a.FileName, a.Data));
            foreach (var r in m.RecipientList) Recipients.Add(new MapiRecipient(r.EmailAddress, r.DisplayName));
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public MapiTaskStatus Status { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime DateCompleted { get; set; }
        public double PercentComplete { get; set; }
        public int ActualEffort { get; set; }
        public string Billing { get; set; }
        public string[] Companies { get; set; }
        public string Mileage { get; set; }
        public DateTime ReminderTime { get; set; }
        public List<MapiAttachment> Attachments { get; private set; }
        public List<MapiRecipient> Recipients { get; private set; }

        /// <summary>
        /// The format argument is ignored here. Whatever it is, this writes the stub's text form,
        /// not an Outlook MSG file.
        /// </summary>
        public void Save(Stream stream, TaskSaveFormat format)
        {
            var p = ItemText.NewProps(props);
            p["status"] = Status.ToString();
            p["start"] = ItemText.FormatDate(StartDate);
            p["due"] = ItemText.FormatDate(DueDate);
            p["completed"] = ItemText.FormatDate(DateCompleted);
            p["percent"] = PercentComplete.ToString("R", ItemText.Inv);
            p["effort"] = ActualEffort.ToString(ItemText.Inv);
            ItemText.Set(p, "billing", Billing);
            ItemText.Set(p, "companies", Companies == null ? null : string.Join(";", Companies));
            ItemText.Set(p, "mileage", Mileage);
            p["reminder"] = ItemText.FormatDate(ReminderTime);
            var extra = new List<KeyValuePair<string, string>>();
            foreach (var a in Attachments)
                extra.Add(new KeyValuePair<string, string>("Attachment", a.FileName + ";" + Convert.ToBase64String(a.Data ?? new byte[0])));
            foreach (var r in Recipients)
                extra.Add(new KeyValuePair<string, string>("Recipient", r.DisplayName + " <" + r.EmailAddress + ">"));
            ItemText.WriteItem(stream, p, Subject, Body, extra);
        }
    }

    public class MapiJournal : IMapiMessageItem
    {
        private readonly Dictionary<string, string> props;

        public MapiJournal() { props = ItemText.NewProps(null); }

        internal MapiJournal(MapiMessage m) { props = ItemText.NewProps(m.Props); Subject = m.Subject; Body = m.Body; }

        public string Subject { get; set; }
        public string Body { get; set; }

        public void Save(Stream stream) { ItemText.WriteItem(stream, props, Subject, Body); }
    }

    public class MapiNote : IMapiMessageItem
    {
        private readonly Dictionary<string, string> props;

        public MapiNote() { props = ItemText.NewProps(null); }

        internal MapiNote(MapiMessage m) { props = ItemText.NewProps(m.Props); Subject = m.Subject; Body = m.Body; }

        public string Subject { get; set; }
        public string Body { get; set; }

        public void Save(Stream stream, NoteSaveFormat format) { ItemText.WriteItem(stream, props, Subject, Body); }
    }

    public class MapiAttachment
    {
        internal readonly byte[] Data;

        internal MapiAttachment(string fileName, byte[] data) { FileName = fileName; Data = data ?? new byte[0]; }

        public string FileName { get; set; }

        public void Save(string path) { File.WriteAllBytes(path, Data); }
    }

    public class MapiRecipient
    {
        internal MapiRecipient(string email, string name) { EmailAddress = email; DisplayName = name; }

        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
    }
}
