/*
 * Shared plumbing for the per-entity SQLite operation classes. It resolves the table name from the
 * entity's TableAttribute and runs generic delete, count and last-rowid queries on the connection
 * it was given. It also supplies converters in both directions between entity values and column
 * text. The write helpers turn nulls, bools, dates, enums and URIs into storable values. The read
 * helpers parse a named reader column back, returning null for an absent or empty value, so entity
 * mappers can assign nullable properties directly. Nothing here opens or closes the connection;
 * the caller owns it.
 */
using System;
using System.Data;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Web;
using Galleto.Types.Enums;
using Galleto.Types.Interfaces;

namespace Galleto.Database
{
    using System.Data.SQLite;
    

    /// <summary>
    /// T must carry a TableAttribute, or every query that needs TableName throws.
    /// </summary>
    public class BaseEntityOperations<T> where T : IEntity
    {
        // ctor
        public BaseEntityOperations(SQLiteConnection connection)
        {
            this.Connection = connection;
        }
        
        /// <summary>
        /// Every command is created from this connection at call time, so it must already be open.
        /// </summary>
        public SQLiteConnection Connection { get; set; }
        
        public string TableName
        {
            get
            {
                // The attribute is read afresh on each access. Inherit is false, so the attribute
                // must sit on T itself, not on a base class, and the first attribute's Name is
                // used.
                var attributes = typeof(T).GetCustomAttributes(typeof(TableAttribute), false) as TableAttribute[];
                if (attributes != null && attributes.Count() > 0)
                {
                    return attributes[0].Name;
                }
                else throw new Exception($"Missing TableAttribute for entity: {typeof(T).ToString()}");
            }
        }

        // get last insert row id
        public virtual int GetLastInsertRowId()
        {
            int result = 0;

            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // last_insert_rowid() is tracked per connection, so it only reports an insert made
                // on this same Connection; before any insert SQLite yields 0.
                cmd.CommandText = $"SELECT last_insert_rowid() id";

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The query returns a single row, and the value goes through a string to
                        // an int, so a rowid above int.MaxValue makes int.Parse throw
                        // OverflowException.
                        result = int.Parse(Convert.ToString(reader["id"]));
                    }
                }
            }

            return result;
        }
        
        // delete entity
        public virtual void Delete(int id)
        {
            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;
                // Only the id is bound as a parameter. The table name comes from the attribute and
                // is spliced into the text, because identifiers can't be parameters.
                cmd.CommandText = $"DELETE FROM {TableName} WHERE id = @id";
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
        }

        // count function
        public int Count(string whereClause = null, SQLiteParameterCollection queryParameters = null)
        {
            int result = 0;

            using (var cmd = Connection.CreateCommand())
            {
                cmd.CommandType = CommandType.Text;

                // A null or empty whereClause counts every row. Otherwise the text is placed
                // verbatim after WHERE; for example, "status = @s" counts matching rows once a
                // parameter named @s is passed in queryParameters.
                if (string.IsNullOrEmpty(whereClause))
                {
                    cmd.CommandText = $"SELECT COUNT(*) count FROM {TableName}";
                }
                else
                {
                    cmd.CommandText = $"SELECT COUNT(*) count FROM {TableName} WHERE {whereClause}";
                }

                if (queryParameters != null)
                {
                    foreach (SQLiteParameter param in queryParameters)
                    {
                        cmd.Parameters.Add(param);
                    }
                }

                // ExecuteScalar returns the single COUNT value, which is converted to int.
                result = Convert.ToInt32(cmd.ExecuteScalar());
            }

            return result;
        }

        // map the current row of the reader to an entity; each entity operation maps its own columns
        public virtual T MapReaderToEntity(SQLiteDataReader reader)
        {
            // For reference-type entities this is null; subclasses fill an entity from the columns
            // using the read helpers below.
            return default(T);
        }

        /* HELPER METHODS */

        #region Helper Methods for update / insert

        // get string value
        public string GetStringValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Null becomes an empty string, so the column stores '' rather than NULL;
                // GetStringReaderValue turns '' back into null.
                return string.Empty;
            }
            else return value;
        }

        // get datetime value
        public string GetDateTimeValue(DateTime? value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            else return value.Value.ToString("yyyy-MM-dd HH:mm:ss");
        }

        // get bool value
        public int? GetBoolValue(bool? value)
        {
            if (value == null)
            {
                return null;
            }
            else if (value == true)
            {
                // Booleans are stored as 1 or 0, and the bool reader treats only "1" as true.
                return 1;
            }
            else return 0;
        }

        // get int enum value
        public int? GetEnumValue(Enum value)
        {
            if (value != null)
            {
                // The stored number is the enum's GetHashCode, which for an int-backed enum is its
                // numeric value; GetEnumReaderValue reads it back as an int.
                return value.GetHashCode();
            }
            else return null;
        }

        // get Uri value
        public string GetUriValue(Uri value)
        {
            if (value == null)
            {
                return null;
            }
            // OriginalString keeps the text the Uri was built from; unescaping turns, for example,
            // "%20" into a space before storing.
            return Uri.UnescapeDataString(value.OriginalString);
        }
        #endregion

        #region Helper Methods for read

        // get string reader value
        public string GetStringReaderValue(SQLiteDataReader reader, string field)
        {
            string valueOut = null;

            if (reader.GetOrdinal(field) != -1)
            {
                // Convert.ToString of DBNull gives an empty string, so a NULL column comes back as
                // null, the same as ''.
                string value = Convert.ToString(reader[field]);
                if (!string.IsNullOrEmpty(value))
                {
                    valueOut = value;
                }
            }

            return valueOut;
        }

        // get bool reader value
        public bool? GetBoolReaderValue(SQLiteDataReader reader, string field)
        {
            bool? valueOut = null;

            if (reader.GetOrdinal(field) != -1)
            {
                string value = Convert.ToString(reader[field]);
                if (!string.IsNullOrEmpty(value))
                {
                    // Any non-empty value other than "1", such as "0" or "true", reads as false;
                    // only an empty or NULL column gives null.
                    if (value == "1")
                    {
                        valueOut = true;
                    }
                    else valueOut = false;
                }
            }

            return valueOut;
        }

        // get int reader value
        public int? GetIntReaderValue(SQLiteDataReader reader, string field)
        {
            int? valueOut = null;

            if (reader.GetOrdinal(field) != -1)
            {
                string value = Convert.ToString(reader[field]);
                int valueInt;
                // Text that isn't a whole int, such as "1.5" or "abc", gives null instead of
                // throwing.
                if (!string.IsNullOrEmpty(value) && Int32.TryParse(value, out valueInt))
                {
                    valueOut = valueInt;
                }
            }

            return valueOut;
        }

        // get datetime reader value
        public DateTime? GetDateTimeReaderValue(SQLiteDataReader reader, string field)
        {
            DateTime? valueOut = null;

            if (reader.GetOrdinal(field) != -1)
            {
                string value = Convert.ToString(reader[field]);
                if (!string.IsNullOrEmpty(value))
                {
                    DateTime valueDateTime;
                    // The exact invariant pattern written by GetDateTimeValue is tried first.
                    // Other text falls back to culture-sensitive parsing, and if both fail the
                    // result stays null.
                    if (DateTime.TryParseExact(value, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out valueDateTime))
                    {
                        valueOut = valueDateTime;
                    }
                    else if (DateTime.TryParse(value, out valueDateTime))
                    {
                        valueOut = valueDateTime;
                    }
                }
            }

            return valueOut;
        }

        // get enum reader value
        public E? GetEnumReaderValue<E>(SQLiteDataReader reader, string field) where E : struct
        {
            var dbValue = GetIntReaderValue(reader, field);
            if (dbValue == null)
            {
                return null;
            }
            // A NULL or unparsable column returns null before ParseEnum is reached; otherwise the
            // int is handed to EnumHelper.ParseEnum.
            return Types.Helpers.EnumHelper.ParseEnum<E>(dbValue.Value);
        }

        // get Uri reader value
        public Uri GetUriReaderValue(SQLiteDataReader reader, string field)
        {
            Uri valueOut = null;

            if (reader.GetOrdinal(field) != -1)
            {
                string value = Convert.ToString(reader[field]);
                if (!string.IsNullOrEmpty(value))
                {
                    // A non-empty value that isn't an absolute URI makes the Uri constructor throw
                    // UriFormatException.
                    valueOut = new Uri(value);
                }
            }

            return valueOut;
        }

        #endregion
    }
}
