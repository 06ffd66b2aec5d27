// Stand-in for Outlook's store behind the Redemption (RDO) library: appointments, tasks and contacts.
// An item keeps the iCalendar (VEVENT, VTODO) or vCard text that Import read, and SaveAs writes it;
// UID, Subject (SUMMARY), FullName (FN) and the dates (DTSTART, DTEND or DURATION, DUE) are read from
// that text. Its file "<EntryID>.item" holds "Name: value" lines (ItemType, ReceivedByName,
// LastModificationTime, ReminderSet), a blank line, then the text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;

namespace Redemption
{
    public class RDOMailClass : RDOMail
    {
        // Outlook's date for "none"
        internal static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        // The sync reads a folder while it saves and deletes items on another thread: one at a time
        internal static readonly object Store = new object();

        private static readonly Regex PropertyLine = new Regex(@"^(?:[\w-]+\.)?([\w-]+)((?:;(?:""[^""]*""|[^"":;])*)*):(.*)$");

        private readonly rdoItemType type;
        private readonly string component;
        private string file;
        private string content;

        internal RDOMailClass(rdoItemType type, string component)
        {
            this.type = type;
            this.component = component;
            content = component == "VCARD" ? "BEGIN:VCARD\r\nVERSION:3.0\r\nEND:VCARD\r\n"
                : "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Outlook store stand-in//EN\r\nBEGIN:" + component + "\r\nEND:" + component + "\r\nEND:VCALENDAR\r\n";
        }

        // Unique, and in the order of creation
        internal static string NewEntryID()
        {
            return DateTime.UtcNow.Ticks.ToString("X16") + Guid.NewGuid().ToString("N").Substring(16).ToUpperInvariant();
        }

        private static RDOMailClass New(rdoItemType type, string file)
        {
            RDOMailClass item = type == rdoItemType.olAppointmentItem ? new RDOAppointmentItemClass() : type == rdoItemType.olTaskItem ? (RDOMailClass)new RDOTaskItemClass() : new RDOContactItemClass();
            item.file = file;
            item.EntryID = Path.GetFileNameWithoutExtension(file);
            return item;
        }

        internal static RDOMailClass Create(string folder, rdoItemType type)
        {
            return New(type, Path.Combine(folder, NewEntryID() + ".item"));
        }

        internal static RDOMailClass Load(string file)
        {
            string text = File.ReadAllText(file);
            int split = text.IndexOf("\n\n", StringComparison.Ordinal);
            Dictionary<string, string> header = text.Substring(0, split).Split('\n').ToDictionary(l => l.Substring(0, l.IndexOf(':')), l => l.Substring(l.IndexOf(':') + 2));
            RDOMailClass item = New((rdoItemType)Enum.Parse(typeof(rdoItemType), header["ItemType"]), file);
            item.ReceivedByName = header["ReceivedByName"];
            item.LastModificationTime = DateTime.Parse(header["LastModificationTime"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            item.ReminderSet = bool.Parse(header["ReminderSet"]);
            item.content = text.Substring(split + 2);
            return item;
        }

        public string EntryID { get; private set; }

        public string ReceivedByName { get; set; }

        public DateTime LastModificationTime { get; private set; }

        public bool ReminderSet { get; set; }

        public string Subject
        {
            get { return Text("SUMMARY"); }
        }

        // Every Save moves LastModificationTime on by a second at least: the sync compares it cut to the second
        public void Save()
        {
            long now = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
            LastModificationTime = new DateTime(Math.Max(now, LastModificationTime.Ticks / TimeSpan.TicksPerSecond + 1) * TimeSpan.TicksPerSecond, DateTimeKind.Local);
            lock (Store) File.WriteAllText(file, "ItemType: " + type + "\nReceivedByName: " + ReceivedByName + "\nLastModificationTime: " + LastModificationTime.ToString("o", CultureInfo.InvariantCulture) + "\nReminderSet: " + ReminderSet + "\n\n" + content);
        }

        public void Delete(object DeleteFlags = null)
        {
            lock (Store) File.Delete(file);
        }

        public void Import(string Path, object Type = null)
        {
            string text = File.ReadAllText(Path);
            if (!Unfold(text).Any(l => l.Trim().Equals("BEGIN:" + component, StringComparison.OrdinalIgnoreCase))) throw new COMException("MAPI_E_INVALID_PARAMETER: " + Path + " holds no " + component, unchecked((int)0x80070057));
            content = text;
        }

        public void SaveAs(string Path, object Type = null)
        {
            File.WriteAllText(Path, content);
        }

        private static string[] Unfold(string text)
        {
            return Regex.Replace(text, @"\r?\n[ \t]", "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        }

        // Index of the component's first property of that name (not of a component nested in it, such as
        // VALARM) in the unfolded lines, or -1; begin is the index of the component's BEGIN line
        private int Find(string[] lines, string name, out int begin, out Match match)
        {
            begin = Array.FindIndex(lines, l => l.Trim().Equals("BEGIN:" + component, StringComparison.OrdinalIgnoreCase));
            match = null;
            for (int i = begin + 1, depth = 0; begin >= 0 && i < lines.Length; i++)
            {
                if (lines[i].StartsWith("BEGIN:", StringComparison.OrdinalIgnoreCase)) depth++;
                else if (lines[i].StartsWith("END:", StringComparison.OrdinalIgnoreCase)) { if (depth-- == 0) break; }
                else if (depth == 0 && (match = PropertyLine.Match(lines[i])).Success && match.Groups[1].Value.Equals(name, StringComparison.OrdinalIgnoreCase)) return i;
            }
            return -1;
        }

        // The property's value, and its parameters (";TZID=...")
        protected string Property(string name, out string parameters)
        {
            int begin;
            Match match;
            bool found = Find(Unfold(content), name, out begin, out match) >= 0;
            parameters = found ? match.Groups[2].Value : null;
            return found ? match.Groups[3].Value : null;
        }

        protected void SetProperty(string name, string parametersAndValue)
        {
            int begin;
            Match match;
            List<string> lines = Unfold(content).ToList();
            int index = Find(lines.ToArray(), name, out begin, out match);
            if (index >= 0) lines.RemoveAt(index);
            lines.Insert(begin + 1, name + parametersAndValue);
            content = string.Join("\r\n", lines);
        }

        protected string Text(string name)
        {
            string parameters, value = Property(name, out parameters);
            return value == null ? null : Regex.Replace(value, @"\\([\\,;nN])", m => m.Groups[1].Value.ToLowerInvariant() == "n" ? "\n" : m.Groups[1].Value);
        }

        // In UTC: a date alone is the local day's start, a time with TZID is in that zone (taken as local
        // time where this system does not know the zone), one with neither is local
        protected DateTime? Date(string name)
        {
            string parameters, value = Property(name, out parameters);
            if (string.IsNullOrWhiteSpace(value)) return null;
            value = value.Trim();
            if (value.Length == 8) return DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal | DateTimeStyles.AdjustToUniversal);
            if (value.EndsWith("Z")) return DateTime.ParseExact(value, "yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            DateTime time = DateTime.ParseExact(value, "yyyyMMdd'T'HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None);
            Match tzid = Regex.Match(parameters, @"TZID=""?([^"";]+)", RegexOptions.IgnoreCase);
            try
            {
                if (tzid.Success) return TimeZoneInfo.ConvertTimeToUtc(time, TimeZoneInfo.FindSystemTimeZoneById(tzid.Groups[1].Value));
            }
            catch (Exception)
            {
            }
            return DateTime.SpecifyKind(time, DateTimeKind.Local).ToUniversalTime();
        }
    }

    public class RDOAppointmentItemClass : RDOMailClass, RDOAppointmentItem
    {
        public RDOAppointmentItemClass() : base(rdoItemType.olAppointmentItem, "VEVENT")
        {
            GlobalAppointmentID = Guid.NewGuid().ToString();
        }

        // The iCalendar UID
        public string GlobalAppointmentID
        {
            get { string parameters; return Property("UID", out parameters); }
            set { SetProperty("UID", ":" + value); }
        }

        public DateTime StartUTC
        {
            get { return Date("DTSTART") ?? NoDate; }
            set { SetProperty("DTSTART", value.ToUniversalTime().ToString("':'yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture)); }
        }

        // DTEND, else DTSTART plus DURATION; an all-day event with neither lasts its day
        public DateTime EndUTC
        {
            get
            {
                string parameters, start = Property("DTSTART", out parameters), duration = Property("DURATION", out parameters);
                if (Date("DTEND") != null) return Date("DTEND").Value;
                if (duration != null) return StartUTC + (duration.Trim().EndsWith("W") ? TimeSpan.FromDays(7 * int.Parse(duration.Trim().Trim('+', 'P', 'W'))) : XmlConvert.ToTimeSpan(duration.Trim()));
                return start != null && start.Trim().Length == 8 ? StartUTC.AddDays(1) : StartUTC;
            }
        }
    }

    public class RDOTaskItemClass : RDOMailClass, RDOTaskItem
    {
        public RDOTaskItemClass() : base(rdoItemType.olTaskItem, "VTODO")
        {
        }

        // Local days, Outlook's "none" date where the task has no such date
        public DateTime StartDate
        {
            get { DateTime? start = Date("DTSTART"); return start == null ? NoDate : start.Value.ToLocalTime().Date; }
            set { SetProperty("DTSTART", value.ToString("';VALUE=DATE:'yyyyMMdd", CultureInfo.InvariantCulture)); }
        }

        public DateTime DueDate
        {
            get { DateTime? due = Date("DUE"); return due == null ? NoDate : due.Value.ToLocalTime().Date; }
        }
    }

    public class RDOContactItemClass : RDOMailClass, RDOContactItem
    {
        public RDOContactItemClass() : base(rdoItemType.olContactItem, "VCARD")
        {
        }

        public string FullName
        {
            get { return Text("FN"); }
        }
    }
}
