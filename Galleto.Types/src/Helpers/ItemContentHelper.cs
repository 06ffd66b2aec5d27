/*
 * Reads and rewrites iCalendar and vCard text as raw strings, line by line. The overloads without
 * a delimiter parameter split on CRLF and retry with LF when that finds nothing. In unfolded mode,
 * continuation lines that start with a space or tab are first joined to their property, so values
 * come back as logical text. In folded mode those lines are re-attached with the delimiter, so a
 * value matches the raw content and can go straight back into String.Replace. The Check methods
 * use that folded form to swap UID, PRODID and TZID values in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Galleto.Types.Enums;

namespace Galleto.Types.Helpers
{
    public static class ItemContentHelper
    {
        /// <summary>
        /// CRLF and LF are the line delimiters, tried in that order; TAB and SPACE at the start of
        /// a line mark a continuation of the previous property.
        /// </summary>
        const String CRLF = "\r\n";
        const String LF = "\n";
        const string TAB = "\t";
        const string SPACE = " ";

        public class DisallowProperty
        {
            public string PropertyName { get; set; }
            public string OutlookFolderName { get; set; }
            public string FolderType { get; set; }
            public string SyncType { get; set; }
        }

        /// <summary>
        /// Modifies interpreted lines to fit into unfolded lines given from varying sources with proper delimiters
        /// </summary>
        private static string UnfoldItem(string content, string delimiter)
        {
            // Deletes every delimiter+space and delimiter+tab pair, which joins a continuation
            // line to the line before it and drops the fold whitespace: "SUMMARY:Lo\r\n ng"
            // becomes "SUMMARY:Long". A fold written with the other line ending is left as it is.
            return content.Replace(String.Format("{0} ", delimiter), String.Empty)
                            .Replace(String.Format("{0}{1}", delimiter, TAB), String.Empty);
        }

        /// <summary>
        /// Categorizes interpreted lines into lines of string, based on given delimiters and separates items with respected delimiter provided.
        /// </summary>
        private static List<string> SplitItemIntoLines(string content, string delimiter)
        {
            // The delimiter is used as a regex pattern, and CRLF and LF hold no special
            // characters. Empty and whitespace-only lines are dropped, so indices count only lines
            // with content.
            return Regex.Split(content, delimiter).Where(n => !String.IsNullOrWhiteSpace(n)).ToList();
        }

        /// <summary>
        /// Gets the first occurrence of value of property list given in string list.
        /// </summary>
        public static string GetPropertyValueOfItem(this string content, string propertyName, bool unfolded = true)
        {
            List<String> results = GetAllPropertyValuesOfItem(content, propertyName, unfolded);
            String result = null;
            if (results != null && results.Count > 0)
            {
                result = results[0];
            };

            return result;
        }

        /// <summary>
        /// List of PROPERTIES to find it's value in String.
        /// </summary>
        public static string GetPropertyValueOfItem(string content, List<String> propertyNames, bool unfolded)
        {
            string result = null;
            // The first hit goes by line order, not by the order of propertyNames, because the
            // search walks the lines in the outer loop.
            List<String> results = GetAllPropertyValuesOfItem(content, propertyNames, unfolded, CRLF);
            if (results == null || results.Count == 0)
            {
                results = GetAllPropertyValuesOfItem(content, propertyNames, unfolded, LF);
            }

            if (results != null && results.Count > 0)
            {
                result = results[0];
            };

            return result;
        }

        /// <summary>
        /// Returns all possible values of a property that is in a string
        /// </summary>
        public static List<String> GetAllPropertyValuesOfItem(string content, string propertyName, bool unfolded)
        {
            List<String> propertyNames = new List<string>();
            propertyNames.Add(propertyName);
            List<String> results = GetAllPropertyValuesOfItem(content, propertyNames, unfolded, CRLF);
            if (results == null || results.Count == 0)
            {
                results = GetAllPropertyValuesOfItem(content, propertyNames, unfolded, LF);
            }
            return results;
        }

        /// <summary>
        /// Matching is a plain prefix test and the value is everything after the name, so a name
        /// should carry its separator (as in "UID:") or the value keeps it. A line that matches two
        /// names is returned twice.
        /// </summary>
        public static List<String> GetAllPropertyValuesOfItem(string content, List<String> propertyNames, bool unfolded, string delimiter)
        {
            List<String> results = new List<string>();
            List<String> lines = null;

            if (unfolded)
            {
                content = UnfoldItem(content, delimiter);
                lines = SplitItemIntoLines(content, delimiter);
                foreach (string line in lines)
                {
                    foreach (string propertyName in propertyNames)
                    {
                        if (line.StartsWith(propertyName))
                        {
                            results.Add(line.Substring(propertyName.Length));
                        }
                    }
                }
            }
            else
            {
                lines = SplitItemIntoLines(content, delimiter);
                StringBuilder str = null;
                for (int i = 0; i < lines.Count; i++)
                {
                    foreach (var propertyName in propertyNames)
                    {
                        if (lines[i].StartsWith(propertyName))
                        {
                            // The value is the rest of the matching line plus each following line
                            // that starts with a space or tab, re-joined with the delimiter and
                            // keeping that whitespace. Lines "UID:ab" and " cd" give "ab" +
                            // delimiter + " cd", which equals the raw text.
                            str = new StringBuilder();
                            str.Append(lines[i].Substring(propertyName.Length));
                            for (int x = i + 1; x < lines.Count; x++)
                            {
                                if (!lines[x].StartsWith(TAB) && !lines[x].StartsWith(SPACE))
                                {
                                    break;
                                }
                                str.Append(delimiter).Append(lines[x].ToString());
                            }
                            results.Add(str.ToString());
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns whole property lines that contain searchText, in unfolded form when unfolded is
        /// true and in raw folded form otherwise.
        /// </summary>
        public static List<String> SearchAllPropertiesOfItem(string content, string searchText, bool unfolded, string delimiter)
        {
            List<String> results = new List<string>();
            List<String> lines = null;

            if (unfolded)
            {
                content = UnfoldItem(content, delimiter);
                lines = SplitItemIntoLines(content, delimiter);
                foreach (string line in lines)
                {
                    if (line.Contains(searchText))
                    {
                        results.Add(line);
                    }
                }
            }
            else
            {
                lines = SplitItemIntoLines(content, delimiter);
                StringBuilder str = new StringBuilder();
                for (int i = 0; i < lines.Count; i++)
                {
                    // Only a line that starts a property builds a candidate. A continuation line
                    // leaves str empty, so it is returned only when searchText is empty.
                    if (!lines[i].StartsWith(TAB) && !lines[i].StartsWith(SPACE))
                    {
                        str.Append(lines[i]);
                        for (int x = i + 1; x < lines.Count; x++)
                        {
                            if (!lines[x].StartsWith(TAB) && !lines[x].StartsWith(SPACE))
                            {
                                break;
                            }
                            str.Append(delimiter).Append(lines[x].ToString());
                        }
                    }

                    // The unfolded form is tested as well, so text that a fold split across two
                    // lines is still found; the folded form is what gets returned.
                    if (str.ToString().Contains(searchText) || UnfoldItem(str.ToString(), delimiter).Contains(searchText))
                    {
                        results.Add(str.ToString());
                    }
                    str = new StringBuilder();
                }
            }

            return results;
        }


        /// <summary>
        /// Checks and PROPERTY UID in string. 
        /// If no PROPERTY UID found or empty, appends PROPERTY UID string by using value parameterized.
        /// If more than 1 PROPERTY UIDs are found, replaces all with the value parameterized.
        /// </summary>
        public static string CheckUID(string itemContent, String uid, EnumDavFolderType folderType)
        {
            // Folded values are used so that each one matches the raw text Replace looks for.
            List<String> propertyUID = GetAllPropertyValuesOfItem(itemContent, "UID:", false);
            if (propertyUID == null || propertyUID.Count == 0)
            {
                if (folderType == EnumDavFolderType.Calendar || folderType == EnumDavFolderType.Task)
                {
                    // With no UID, one is inserted after the SUMMARY line, joined with CRLF
                    // whatever line ending the content uses. If no line starts with SUMMARY:, the
                    // lookup gives null and the pattern becomes just "SUMMARY:".
                    string vevent_summary = GetPropertyValueOfItem(itemContent, "SUMMARY:", false);
                    itemContent = itemContent.Replace(
                        String.Format("SUMMARY:{0}", vevent_summary),
                        String.Format("SUMMARY:{0}{1}UID:{2}", vevent_summary, CRLF, uid));
                }
                else if (folderType == EnumDavFolderType.Contact)
                {
                    // FN is searched without a colon, so the value keeps it: "FN:X" gives ":X" and
                    // becomes "FN:X" + CRLF + "UID:" + uid. Other folder types get no UID.
                    string vevent_summary = GetPropertyValueOfItem(itemContent, "FN", false);
                    itemContent = itemContent.Replace(
                        String.Format("FN{0}", vevent_summary),
                        String.Format("FN{0}{1}UID:{2}", vevent_summary, CRLF, uid));
                }
            }
            else if (propertyUID.Count == 1)
            {
                // Every occurrence of "UID:" plus the old folded value is replaced, so a UID
                // folded across lines is rewritten as one line.
                itemContent = itemContent.Replace(String.Format("UID:{0}", propertyUID[0]), String.Format("UID:{0}", uid));
            }
            else if (propertyUID.Count > 1)
            {
                for (int i = 0; i < propertyUID.Count; i++)
                {
                    // Each old value is replaced in turn, so all UID lines end up carrying the
                    // same uid.
                    itemContent = itemContent.Replace(String.Format("UID:{0}", propertyUID[i]), String.Format("UID:{0}", uid));
                }
            }
            return itemContent;
        }

        /// <summary>
        /// Checks and PROPERTY PRODID in string. 
        /// If no PROPERTY PRODID found or empty, appends PROPERTY PRODID string by using prodId parameterized in the position where folderType parameterized chooses.
        /// If more than 1 PROPERTY PRODIDs are found, replaces all with the value parameterized.
        /// </summary>
        public static string CheckPRODID(string itemContent, String prodId, EnumDavFolderType folderType)
        {
            string propertyPRODID = GetPropertyValueOfItem(itemContent, "PRODID:", false);
            if (String.IsNullOrEmpty(propertyPRODID))
            {
                if (folderType == EnumDavFolderType.Calendar || folderType == EnumDavFolderType.Task)
                {
                    // A missing or empty PRODID is inserted right after the BEGIN line of the
                    // component, joined with LF rather than CRLF and prefixed with "-//".
                    itemContent = itemContent.Replace("BEGIN:VCALENDAR", String.Format("BEGIN:VCALENDAR{0}PRODID:-//{1}", LF, prodId));
                } 
                else if (folderType == EnumDavFolderType.Contact)
                {
                    itemContent = itemContent.Replace("BEGIN:VCARD", String.Format("BEGIN:VCARD{0}PRODID:-//{1}", LF, prodId));
                }
            }
            else
            {
                // With prodId "X", "PRODID:abc" becomes "PRODID:-//X". A prodId that already
                // starts with "-//" ends up with the prefix twice.
                itemContent = itemContent.Replace(
                    String.Format("PRODID:{0}", propertyPRODID),
                    String.Format("PRODID:-//{0}", prodId));
            }
            return itemContent;
        }
        /// <summary>
        /// Checks and PROPERTY-VALUE TZID by replacing all entries with new TZID provided.
        /// </summary>
        public static string CheckTZID(string itemContent, String newTZID)
        {
            // Only lines that start with "TZID:" match, not TZID= parameters on other properties.
            // Only the first value is read, but every occurrence of that exact text is replaced.
            string propertyTZID = ItemContentHelper.GetPropertyValueOfItem(itemContent, "TZID:", false);
            if (!String.IsNullOrEmpty(propertyTZID))
            {
                itemContent = itemContent.Replace(
                    String.Format("TZID:{0}", propertyTZID),
                    String.Format("TZID:{0}", newTZID));
            }
            return itemContent;
        }

        /// <summary>
        /// Checks and changes the TZID of a property.
        /// e.g. "DTEND;TZID=Hellenic Standard Time". 
        /// Replaces it with the same property and TZID set to the newTZID provided.
        /// </summary>
        public static string CheckTZIDofProperty(string itemContent, string propertyName, string newTZID)
        {
            var properties = ItemContentHelper.GetAllPropertyValuesOfItem(itemContent, propertyName, false);
            if (properties != null && properties.Count > 0)
            {
                foreach (var prop in properties)
                {
                    if (!string.IsNullOrEmpty(prop) && prop.Contains("TZID="))
                    {
                        // propertyName goes straight before TZID= in the output, so it has to
                        // include its separator, e.g. "DTEND;". For prop "TZID=Old:T1", the split
                        // on "=" gives "Old:T1" and the split on ":" gives "T1", so the line
                        // becomes DTEND;TZID="New":T1 with the new zone quoted.
                        var temp = Regex.Split(prop, @"=");
                        temp = Regex.Split(temp[1], @":");

                        itemContent = itemContent.Replace(
                            String.Format("{0}{1}", propertyName, prop),
                            String.Format("{0}TZID=\"{1}\":{2}", propertyName, newTZID, temp[1]));
                    }
                }
            }
            return itemContent;
        }

        /// <summary>
        /// Decoding VCARD body which has quoted-printable differently from original delimiters unfolded.
        /// </summary>
        public static string DecodeQuotedPrintableInVcard(string content)
        {
            String encodedString = "ENCODING=QUOTED-PRINTABLE:";
            // list holds the raw folded properties, which are the text to replace; listUnfolded
            // holds the same properties joined, which are what gets decoded. The loop pairs the
            // two lists by index.
            List<String> list = SearchAllPropertiesOfItem(content, encodedString, false, CRLF);
            if (list == null || list.Count == 0)
            {
                list = SearchAllPropertiesOfItem(content, encodedString, false, "\n");
            }
            List<String> listUnfolded = SearchAllPropertiesOfItem(content, encodedString, true, CRLF);
            if (listUnfolded == null || listUnfolded.Count == 0)
            {
                listUnfolded = SearchAllPropertiesOfItem(content, encodedString, true, "\n");
            }
            for (int i = 0; i < list.Count; i++)
            {
                // The ENCODING parameter is removed before decoding:
                // "NOTE;ENCODING=QUOTED-PRINTABLE:Caf=C3=A9" becomes "NOTE:Café".
                String res = DecodeQuotedPrintables(listUnfolded[i].Replace(";ENCODING=QUOTED-PRINTABLE", ""));
                content = content.Replace(list[i], res);
            }
            return content;
        }

        public static bool QuotedPrintableExists(string content)
        {
            String encodedString = "ENCODING=QUOTED-PRINTABLE:";
            // A case-sensitive substring test on the same marker that DecodeQuotedPrintableInVcard
            // searches for.
            return content.Contains(encodedString);
        }

        /// <summary>
        /// Gets quoted-printable from parameterized string
        /// </summary>
        /// <param name="input">String where contains quoted-printable</param>
        /// <returns>Decoded string where no quoted-printables.</returns>
        private static string DecodeQuotedPrintables(string input)
        {
            // Each match is a run of consecutive =XX escapes in uppercase hex. Decoding a whole
            // run as one UTF-8 byte array keeps multi-byte characters intact, so =C3=A9 gives é. A
            // run of n escapes is 3n characters long, hence Length / 3 bytes.
            var regex = new Regex("(=[0-9A-F][0-9A-F])+", RegexOptions.Singleline);
            foreach (Match match in regex.Matches(input))
            {
                var bytes = new byte[match.Value.Length / 3];

                for (int i = 0; i < bytes.Length; i++)
                {
                    int hex = Convert.ToInt32(match.Value.Substring((i * 3) + 1, 2), fromBase: 16);
                    bytes[i] = Convert.ToByte(hex);
                }

                input = regex.Replace(input, Encoding.UTF8.GetString(bytes), count: 1);
            }

            return input;
        }

        /// <summary>
        /// Gets the last modified from the string item provided.
        /// If it cannot be read, the current time is returned.
        /// </summary>
        public static DateTime GetStringItemLastModified(string content)
        {
            // DateTime.Now is returned on any failure, including a missing property, where the
            // null value throws on Replace inside the try.
            DateTime itemModified = DateTime.Now;
            var searchProperties = new List<String>() { "LAST-MODIFIED:", "LASTMOD:", "LAST-MODIFIED;VALUE=DATE-TIME:", "REV:", "DTSTAMP;VALUE=DATE-TIME:" };
            try
            {
                // The first matching line in content wins, whichever name it uses. "+00:00" is
                // turned into "Z" before colons are removed, because afterwards it would no longer
                // match, so yyyy-MM-ddTHH:mm:ss+00:00 becomes yyyyMMddTHHmmssZ. T and Z in the
                // format are literal characters, so no time zone conversion happens. Other
                // offsets, date-only values and fractional seconds fail and fall back.
                itemModified
                    = DateTime.ParseExact(
                        GetPropertyValueOfItem(content, searchProperties, true)
                            .Replace("+00:00", "Z")
                            .Replace(":", String.Empty)
                            .Replace("-", String.Empty),
                        "yyyyMMddTHHmmssZ",
                        null);
            }
            catch { }
            return itemModified;
        }

        /// <summary>
        /// Gets title of the item provided.
        /// Calendar Event title is SUMMARY property
        /// Task item title is SUMMARY property
        /// Contact item file name is FN property
        /// </summary>
        public static string GetItemTitle(EnumDavFolderType folderType, String content)
        {
            string result = String.Empty;
            // Every type other than Contact, including Calendar and Task, is read from SUMMARY:,
            // and null comes back when that property is absent.
            if (folderType != EnumDavFolderType.Contact)
            {
                result = GetPropertyValueOfItem(content, "SUMMARY:", unfolded: true);
            }
            else
            {
                result = GetPropertyValueOfItem(content, "FN:", unfolded: true);
                if (String.IsNullOrWhiteSpace(result))
                {
                    // For FN with parameters, the value starts at the parameters:
                    // "FN;CHARSET=UTF-8:X" gives "CHARSET=UTF-8:X", and the text after the first
                    // colon, "X", is kept.
                    result = GetPropertyValueOfItem(content, "FN;", unfolded: true);
                    if (!String.IsNullOrWhiteSpace(result))
                    {
                        result = result.Substring(result.IndexOf(':') + 1);
                    }
                }
            }

            return result;
        }
    }
}
