/*
 * Translates between time zone IDs and display names read from timezone.txt, which is loaded on
 * the first lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Galleto.Types.Helpers
{
    public static class TimeZoneHelper
    {
        /// <summary>
        /// Both maps are keyed by the file's line index, so an ID and its name share a key. Lines
        /// without a ';' leave a gap in the keys.
        /// </summary>
        private static Dictionary<int, string> tzID = new Dictionary<int, string>();
        private static Dictionary<int, string> tzDN = new Dictionary<int, string>();

        /// <summary>timezone.txt ("ID;Name" lines), shipped beside the program.</summary>
        public static readonly string TimeZoneFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "timezone.txt");

        public static void LoadTimeZone()
        {
            string timeZoneData = File.ReadAllText(TimeZoneFile);
            string[] lines = timeZoneData.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Replace("\r", string.Empty).Replace("\t", string.Empty);
                string[] fields = line.Split(';');
                if (fields.Length > 1)
                {
                    // Add throws on an existing key, so LoadTimeZone fails if it is called again
                    // once the maps hold entries.
                    tzID.Add(i, fields[0]);
                    tzDN.Add(i, fields[1]);
                }
            }
        }

        /// <summary>
        /// Strips quotes from q, then looks it up among IDs when isID is true and among names
        /// otherwise. For a line "A;B", the query "'A'" with true gives "B". Input that matches
        /// nothing comes back unchanged with its quotes removed, and any exception, such as a
        /// missing file, gives null.
        /// </summary>
        public static string GetTimeZoneName(string q, bool isID)
        {
            try
            {
                if (tzID.Count == 0)
                    LoadTimeZone();

                q = q.Replace("\"", string.Empty);
                q = q.Replace("'", string.Empty);
                if (isID)
                {
                    if (tzID.ContainsValue(q))
                        return tzDN[tzID.FirstOrDefault(x => x.Value == q).Key];
                    else
                        return q;
                }
                else
                {
                    if (tzDN.ContainsValue(q))
                        return tzID[tzDN.FirstOrDefault(x => x.Value == q).Key];
                    else
                        return q;
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
