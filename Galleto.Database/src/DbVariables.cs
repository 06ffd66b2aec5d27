/*
 * Holds one process-wide connection string in a static, writable field.
 */
namespace Galleto.Database
{
    public static class DbVariables
    {
        public static string ConnectionString;
    }
}

namespace Galleto.Database.Sql
{
}
