/*
 * DATABASE or LOG; Database is the literal 137, not a Keyword reference.
 */
namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlDatabaseLog
    {
        Database = 137,
        Log = Keyword.Log
    }
}
