// Stand-in for the Aspose.Email library: the small text form shared by mail, items and mailbox files (own code, written from the callers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Aspose.Email
{
    // Text form: "Name: value" header lines (values escaped onto one line), a blank line, then the body.
    internal static class ItemText
    {
        internal static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static string FormatDate(DateTime d) { return d.ToString("s", Inv); }

        internal static DateTime ParseDate(string s)
        {
            DateTime d;
            return s != null && DateTime.TryParse(s, Inv, DateTimeStyles.None, out d) ? d : DateTime.MinValue;
        }

        internal static string Get(IDictionary<string, string> p, string key)
        {
            string v;
            return p != null && p.TryGetValue(key, out v) ? v : null;
        }

        internal static Dictionary<string, string> NewProps(IDictionary<string, string> from)
        {
            var d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (from != null) foreach (var kv in from) d[kv.Key] = kv.Value;
            return d;
        }

        // Every property except subject/date/body as a header, name capitalised ("class" -> "Class").
        internal static List<KeyValuePair<string, string>> Headers(IDictionary<string, string> props)
        {
            var list = new List<KeyValuePair<string, string>>();
            foreach (var kv in props)
            {
                string k = kv.Key.ToLowerInvariant();
                if (k == "subject" || k == "date" || k == "body" || kv.Value == null) continue;
                list.Add(new KeyValuePair<string, string>(char.ToUpperInvariant(kv.Key[0]) + kv.Key.Substring(1), kv.Value));
            }
            return list;
        }

        internal static void Write(Stream stream, string subject, DateTime date, IEnumerable<KeyValuePair<string, string>> headers, string body)
        {
            using (var w = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
            {
                w.NewLine = "\n";
                w.WriteLine("Subject: " + Escape(subject));
                w.WriteLine("Date: " + FormatDate(date));
                if (headers != null)
                    foreach (var h in headers) w.WriteLine(h.Key + ": " + Escape(h.Value));
                w.WriteLine();
                w.Write(body ?? string.Empty);
            }
        }

        // Item save: subject, the props' date, every other prop as a header, extra headers, body.
        internal static void WriteItem(Stream stream, IDictionary<string, string> props, string subject, string body,
            IEnumerable<KeyValuePair<string, string>> extra = null)
        {
            var headers = Headers(props);
            if (extra != null) headers.AddRange(extra);
            Write(stream, subject, ParseDate(Get(props, "date")), headers, body);
        }

        internal static void Set(IDictionary<string, string> props, string key, string value)
        {
            if (value == null) props.Remove(key); else props[key] = value;
        }

        internal static void WriteFile(string path, string subject, DateTime date, IEnumerable<KeyValuePair<string, string>> headers, string body)
        {
            using (var fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write)) Write(fs, subject, date, headers, body);
        }

        // Reads headers (in order, Subject and Date included) and returns the body.
        internal static string Read(Stream stream, List<KeyValuePair<string, string>> headers)
        {
            using (var r = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
            {
                string line;
                while ((line = r.ReadLine()) != null && line.Length > 0)
                {
                    int i = line.IndexOf(':');
                    if (i <= 0) continue;
                    string value = line.Substring(i + 1);
                    if (value.StartsWith(" ")) value = value.Substring(1);
                    headers.Add(new KeyValuePair<string, string>(line.Substring(0, i), Unescape(value)));
                }
                return r.ReadToEnd();
            }
        }

        private static string Escape(string s)
        {
            return (s ?? string.Empty).Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
