/*
 * Stores sync log rows in SQLite, each holding only an id and the start and end date of a sync
 * run. Insert writes the two dates and copies the database-assigned id back onto the entity,
 * Update rewrites both dates for a given id, and Read and ReadAll turn reader rows into entities
 * through MapReaderToEntity. ReadAll keeps its result in the ResultsList property, replacing any
 * earlier list.
 */
using Galleto.Types.Entities;
using System.Data;
using System.Data.SQLite;
using System.Text.RegularExpressions;

namespace Galleto.Database.Operations
{
    class SyncLogEntityOperations : BaseEntityOperations<SyncLogEntity>, Interfaces.IEntityOperations<SyncLogEntity>
    {
        public SyncLogEntityOperations(SQLiteConnection connection) : base(connection)
        {
        }

        public ResultsList<SyncLogEntity> ResultsList { get; set; }

        public SyncLogEntity Insert(SyncLogEntity entity)
        {

            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                // Only the two dates are written; the id is left to the database and read back
                // through GetLastInsertRowId once the command is disposed.
                command.CommandText = string.Format("INSERT INTO {0} \r\n                    (start_date, end_date) \r\n                    VALUES (@start_date, @end_date)", TableName);
                command.Parameters.AddWithValue("@start_date", GetDateTimeValue(entity.StartDate));
                command.Parameters.AddWithValue("@end_date", GetDateTimeValue(entity.EndDate));
                command.ExecuteNonQuery();
            }
            entity.Id = GetLastInsertRowId();
            return entity;
        }

        public void Update(SyncLogEntity entity)
        {
            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                // Both dates are overwritten from the entity; an Id that matches no row leaves the
                // table unchanged and this method reports nothing.
                command.CommandText = string.Format("UPDATE {0} \r\n                    SET start_date=@start_date, end_date=@end_date WHERE id=@id", TableName);
                command.Parameters.AddWithValue("@id", entity.Id);
                command.Parameters.AddWithValue("@start_date", GetDateTimeValue(entity.StartDate));
                command.Parameters.AddWithValue("@end_date", GetDateTimeValue(entity.EndDate));
                command.ExecuteNonQuery();
            }
        }

        public SyncLogEntity Read(int id)
        {
            SyncLogEntity entity = null;
            using (SQLiteCommand command = Connection.CreateCommand())
            {
                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("SELECT * FROM {0} WHERE id = @id", TableName);
                command.Parameters.AddWithValue("@id", id);

                // With no matching row the loop never runs and null is returned; with several, the
                // last one read is kept.
                using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    entity = MapReaderToEntity(reader);
                }
            }
            return entity;
        }

        public ResultsList<SyncLogEntity> ReadAll(string orderBy)
        {
            // Same filter as for item logs: "ORDER BY end_date DESC" passes, while any character
            // outside word characters, whitespace, commas and dots empties the clause.
            if (orderBy != null && !Regex.IsMatch(orderBy, @"^[\w\s,\.]*$"))
            {
                orderBy = string.Empty;
            }

            using (SQLiteCommand command = Connection.CreateCommand())
            {

                command.CommandType = CommandType.Text;
                command.CommandText = string.Format("SELECT * FROM {0} {1}", TableName, orderBy);

                // The count query runs before the SELECT, and its value is passed to the list
                // constructor.
                ResultsList = new ResultsList<SyncLogEntity>(Count(null,null));

                using (SQLiteDataReader reader = command.ExecuteReader())
                while (reader.Read())
                {
                    ResultsList.Add(MapReaderToEntity(reader));
                }
            }
            return ResultsList;
        }

        public override SyncLogEntity MapReaderToEntity(System.Data.SQLite.SQLiteDataReader reader)
        {
            SyncLogEntity entity = null;
            // Column names here must match those written by Insert and Update; a null reader
            // returns null.
            if(reader!=null)
            {
                entity = new SyncLogEntity()
                {
                    Id = GetIntReaderValue(reader, "id"),
                    StartDate = GetDateTimeReaderValue(reader, "start_date"),
                    EndDate = GetDateTimeReaderValue(reader, "end_date"),
                };
            }
            return entity;
        }
    }
}
