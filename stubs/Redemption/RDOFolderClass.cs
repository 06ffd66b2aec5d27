// Stand-in for Outlook's store behind the Redemption (RDO) library: folders, subfolders and item
// collections. A folder is a directory of the store (its EntryID is the directory's name, its Name is
// kept in the file ".name"), an item is a file "<EntryID>.item" in it. Find and Restrict take the
// filters the program passes: [Property] compared (=, <>, <, >, <=, >=) with a quoted value or null,
// joined by and/or and parentheses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Redemption
{
    public class RDOFolderClass : RDOFolder
    {
        private readonly string path;

        public RDOFolderClass(string path)
        {
            this.path = path;
        }

        public string EntryID
        {
            get { return Path.GetFileName(path); }
        }

        public string Name
        {
            get { return File.Exists(Path.Combine(path, ".name")) ? File.ReadAllText(Path.Combine(path, ".name")) : EntryID; }
            set { File.WriteAllText(Path.Combine(path, ".name"), value); }
        }

        public RDOItems Items
        {
            get { return new RDOItemsClass(path, null); }
        }

        public RDOFolders Folders
        {
            get { return new RDOFoldersClass(path); }
        }
    }

    public class RDOFoldersClass : RDOFolders
    {
        private readonly string path;

        public RDOFoldersClass(string path)
        {
            this.path = path;
        }

        // In the order they were added (EntryIDs begin with the time)
        private List<RDOFolder> All
        {
            get { return Directory.GetDirectories(path).OrderBy(d => d, StringComparer.Ordinal).Select(d => (RDOFolder)new RDOFolderClass(d)).ToList(); }
        }

        /// <summary>
        /// Type is ignored here, so every folder is the same plain directory, whereas Redemption's
        /// Folders.Add uses Type to choose the kind of folder it makes.
        /// </summary>
        public RDOFolder Add(string Name, object Type = null)
        {
            RDOFolder folder = new RDOFolderClass(Directory.CreateDirectory(Path.Combine(path, RDOMailClass.NewEntryID())).FullName);
            folder.Name = Name;
            return folder;
        }

        public RDOFolder GetLast()
        {
            return All.LastOrDefault();
        }

        // By name, or by 1-based position
        public RDOFolder this[object Index]
        {
            get
            {
                List<RDOFolder> all = All;
                RDOFolder folder = Index is string ? all.FirstOrDefault(f => string.Equals(f.Name, (string)Index, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= all.Count ? all[Convert.ToInt32(Index) - 1] : null;
                if (folder == null) throw new COMException("MAPI_E_NOT_FOUND: no folder " + Index, unchecked((int)0x8004010F));
                return folder;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return All.GetEnumerator();
        }
    }

    public class RDOItemsClass : RDOItems
    {
        private readonly string path;
        private readonly string restriction;

        public RDOItemsClass(string path, string restriction)
        {
            this.path = path;
            this.restriction = restriction;
        }

        // A snapshot: items saved or deleted while it is walked do not disturb it
        private List<RDOMailClass> All
        {
            get { lock (RDOMailClass.Store) return Directory.GetFiles(path, "*.item").OrderBy(f => f, StringComparer.Ordinal).Select(RDOMailClass.Load).Where(i => restriction == null || Matches(restriction, i)).ToList(); }
        }

        public int Count
        {
            get { return All.Count; }
        }

        // The item is written to the folder by its first Save
        public RDOMail Add(object Type = null)
        {
            // Type must convert to a number here. A message class string, which Redemption also
            // accepts, throws FormatException, and an omitted Type converts to 0, which this stub
            // makes into a contact item.
            return RDOMailClass.Create(path, (rdoItemType)Convert.ToInt32(Type));
        }

        public IEnumerator GetEnumerator()
        {
            return All.GetEnumerator();
        }

        public RDOMail Find(string Filter)
        {
            return All.FirstOrDefault(i => Matches(Filter, i));
        }

        public RDOItems Restrict(string Filter)
        {
            return new RDOItemsClass(path, restriction == null ? Filter : "(" + restriction + ") and (" + Filter + ")");
        }

        private static readonly Regex Token = new Regex(@"\s*(\(|\)|\[[^\]]*\]|'(?:[^']|'')*'|<>|<=|>=|=|<|>|[^\s()'=<>\[\]]+)");

        internal static bool Matches(string filter, object item)
        {
            List<string> tokens = Token.Matches(filter).Cast<Match>().Select(m => m.Groups[1].Value).ToList();
            int position = 0;
            return Or(tokens, ref position, item);
        }

        private static bool Or(List<string> tokens, ref int position, object item)
        {
            bool result = And(tokens, ref position, item);
            while (position < tokens.Count && tokens[position].Equals("or", StringComparison.OrdinalIgnoreCase))
            {
                position++;
                result |= And(tokens, ref position, item);
            }
            return result;
        }

        private static bool And(List<string> tokens, ref int position, object item)
        {
            bool result = Condition(tokens, ref position, item);
            while (position < tokens.Count && tokens[position].Equals("and", StringComparison.OrdinalIgnoreCase))
            {
                position++;
                result &= Condition(tokens, ref position, item);
            }
            return result;
        }

        private static bool Condition(List<string> tokens, ref int position, object item)
        {
            if (tokens[position] == "(")
            {
                position++;
                bool result = Or(tokens, ref position, item);
                position++;
                return result;
            }

            PropertyInfo property = item.GetType().GetProperty(tokens[position++].Trim('[', ']'));
            string op = tokens[position++], literal = tokens[position++];
            object value = property == null ? null : property.GetValue(item, null);

            // null stands for no value: for dates, Outlook's "none" date
            if (literal.Equals("null", StringComparison.OrdinalIgnoreCase)) return (value == null || value.Equals(RDOMailClass.NoDate)) == (op == "=");

            literal = literal.Substring(1, literal.Length - 2).Replace("''", "'");
            int compare = value is DateTime ? ((DateTime)value).CompareTo(DateTime.Parse(literal, CultureInfo.InvariantCulture)) : string.CompareOrdinal(value as string, literal);
            switch (op)
            {
                case "=": return compare == 0;
                case "<>": return compare != 0;
                case "<": return compare < 0;
                case ">": return compare > 0;
                case "<=": return compare <= 0;
                default: return compare >= 0;
            }
        }
    }
}
