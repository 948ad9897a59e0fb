// Stand-in for the Aspose.Email library: mail message and file attachment (own code, written from the callers).
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Email.Mail
{
    public class MailMessage
    {
        // Headers other than Subject and Date, kept in order so they are written back out.
        internal readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

        public MailMessage() { }

        public string Subject { get; set; }
        public DateTime Date { get; set; }
        public string Body { get; set; }

        // Reads the text form from the stream's current position; the stream is left open.
        public static MailMessage Load(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            if (stream.CanSeek && stream.Position >= stream.Length) throw new InvalidDataException("No message at the stream's position.");
            var all = new List<KeyValuePair<string, string>>();
            var m = new MailMessage { Body = ItemText.Read(stream, all) };
            foreach (var h in all)
            {
                if (string.Equals(h.Key, "Subject", StringComparison.OrdinalIgnoreCase)) m.Subject = h.Value;
                else if (string.Equals(h.Key, "Date", StringComparison.OrdinalIgnoreCase)) m.Date = ItemText.ParseDate(h.Value);
                else m.Headers.Add(h);
            }
            return m;
        }

        internal void WriteTo(string path)
        {
            ItemText.WriteFile(path, Subject, Date, Headers, Body);
        }
    }

    public class Attachment
    {
        internal readonly byte[] Content;

        // Reads name and bytes at once: callers delete the file right afterwards.
        public Attachment(string filePath)
        {
            Content = File.ReadAllBytes(filePath);
            Name = Path.GetFileName(filePath);
        }

        public string Name { get; set; }
    }
}
