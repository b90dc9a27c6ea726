/*
 * One named, typed value that ExecuteStoredProcedure copies onto a command parameter.
 */
using System.Data;

namespace Snowflake.DataSource.models
{
    public class StoredProcedureParam
    {
        public string? ParameterName { get; set; }
        public DbType DbType { get; set; }
        public object? Value { get; set; }
    }
}
